/*
 * Holds the game's shared state in static fields and wraps the audio, sharing, social and
 * save-file services that other scripts call. A single GameVar object survives scene loads. Awake
 * keeps the first one and destroys later copies. It also fills the achievement ids and restores
 * saved settings from a binary file, which Save rewrites. Static helpers reach the surviving
 * object through the private instance field to start coroutines, read inspector-set strings and
 * clips, and play music, so Awake must have run before they are called. Social calls check
 * isGameCenter first, and that flag is only set by a successful sign-in.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class GameVar : MonoBehaviour {

    public static int currentLevel = 0;
	/// <summary>
	/// Sized for one level here. Levels and LevelCoinSmall index these arrays with their own level
	/// field.
	/// </summary>
	public static bool[] levels = new bool[1];
	public static int[] scoreLevel = new int[1];				// Best global score for a level
	public static int[] scoreMax = new int[1];					// Max points of the level
	public static int[] levelCoinMax = new int[1];			// Coins avaliable to get
	public static int levelCoin = 0;
	public static int score = 0;
	public static int scoreTotal = 0;
	public static int scoreTotalMax = 0;
	public static bool isPaused = false;
	public static bool canGO = false;
	/// <summary>
	/// Awake sets slot 0 to 200, and Reset copies that slot into levelFuel.
	/// </summary>
	public static float[] levelFuelMax = new float[1];
	public static float levelFuel = 0f;
	public static bool isComingFromGame = false;

	public AudioClip inGameMusic;

	public Texture2D[] medals;

	public Texture2D banner;

	public static bool SndActive = true;
	public static bool MusicActive = true;

	public static string gameStatus = "Intro";
	public static string WINGAME = "WinGame";
	public static string LOSEGAME = "LoseGame";
	public static float timeToGameOver = 1.3f;	// Periodo de delay a la muerte para festejo o llanto x_X

	public static bool introShow = false;
	public static bool isVirtualMove = true;
	public static bool firstTimeController = true;

	public static bool alreadyWin = false;
	public static bool isGameCenter = false;
	/// <summary>
	/// Parallel to achievements: the id at index i belongs to the flag at index i, and
	/// UnlockAchievement finds the slot with Array.IndexOf.
	/// </summary>
	public static string[] listAchievements = new string[9];
	public static bool[] achievements = new bool[9];

	public static string LOSE_CRASH = "CRASH";
	public static string LOSE_COP = "COP";
	public static string LOSE_FALL = "FALL";
	public static string LOSE_FUEL = "FUEL";
	
	public static string loseReason = string.Empty;

	// Tiempos
	public static float minutes = 0f;
	public static float secs = 0f;
	public static float mili = 0f;

	public static int minutes_int = 0;
	public static int secs_int = 0;
	public static int mili_int = 0;

	/// <summary>
	/// Persisted by Save, and set by InApps after a purchase or restore.
	/// </summary>
	public static bool NO_ADS = false;

	public static bool firstTimeMenu = true;	// La primera vez del menu paramos la cancion de la intro
	public static bool firstTimeCleanExec = true;
	public static bool recordingEnabled = false;
	
	public GoogleAnalyticsV3 googleAnalytics;
	public static Texture2D imageShot;

	public string[] share01A;
	public string[] share01B;
	public string[] share02A;
	public string[] share02B;
	public string[] share03A;
	public string[] share03B;
	public string[] share04A;
	public string[] share04B;

	public static bool isRetry = false;
	/// <summary>
	/// The r_ timers and replayCont go to the save file through Save and come back in Awake.
	/// </summary>
	public static float r_minutes = 0f;
	public static float r_secs = 0f;
	public static float r_mili = 0f;

	public static int r_minutes_int = 0;
	public static int r_secs_int = 0;
	public static int r_mili_int = 0;

	public static int replayCont = 0;
	
	/// <summary>
	/// Puts per-run state back to its start values, including fuel from levelFuelMax[0], and sets
	/// Time.timeScale to 1 so any slowdown or pause made through it during a run is undone.
	/// </summary>
	public static void Reset() {
		canGO = false;
		isPaused = false;
		levelFuel = levelFuelMax[0];
		levelCoin = 0;
		score = 0;
		gameStatus = "Intro";
		timeToGameOver = 1.3f;
		Time.timeScale = 1f;
		minutes = 0f;
		secs = 0f;
		mili = 0f;
		minutes_int = 0;
		secs_int = 0;
		mili_int = 0;
	}

	/// <summary>
	/// Activates Play Games as the Social platform before ConnectGC, so the sign-in goes through
	/// it. It also allocates the screen-sized RGB24 texture, without mipmaps, that the screenshot
	/// coroutine fills.
	/// </summary>
	void Start () {
		GooglePlayGames.PlayGamesPlatform.Activate();
		ConnectGC();

		imageShot = new Texture2D(Screen.width,Screen.height,TextureFormat.RGB24,false);
	}

   /// <summary>
   /// Looks up the object tagged "GA". LogScreen uses whatever googleAnalytics holds, so this
   /// lookup must succeed first if the field was not set in the inspector.
   /// </summary>
   public static void FindGAv3(){
	   instance.googleAnalytics = GameObject.FindGameObjectWithTag("GA").GetComponent<GoogleAnalyticsV3>();
	}
	
	public static void LogScreen(string str){
		instance.googleAnalytics.LogScreen(str);
	}

	//Aplicacion
	public static void RateAPP()
	{		
	}

	// Takes a screenshot for social Stuff
	public static System.Collections.IEnumerator CoroutineTakeShot ()
	{
		// Waiting for the end of the frame lets rendering finish before ReadPixels copies the
		// screen. Apply then uploads the pixels so the texture can be shared.
		yield return new WaitForEndOfFrame();
		imageShot.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0, false);
		imageShot.Apply ();
	}
	
	// Takes a screenshot for social Stuff
	public static void TakeShot ()
	{
		// Static methods cannot start coroutines, so the surviving instance runs it.
		instance.StartCoroutine (CoroutineTakeShot ());
	}
	
	//Post en Twitter
	public static void PostTwitter()
	{
		// Builds "mm:ss:ms". For example, 1 min, 5 s and 42 ms gives "01:05:042", and 7 ms gives
		// "007".
		string plsZeroSecs = string.Empty;
		if(secs_int < 10){
			plsZeroSecs = "0";
		}

		string plsZeroMin = string.Empty;
		if(minutes_int < 10){
			plsZeroMin = "0";
		}

		string plsZeroMili = "0";
		if(mili_int < 10){
			plsZeroMili = "00";
		}
		
		string sendData = plsZeroMin + minutes_int.ToString() + ":" + plsZeroSecs +secs_int.ToString() + ":" + plsZeroMili + mili_int.ToString();
		// The int overload of Random.Range excludes its upper bound, so rand is 0 to 3 and exactly
		// one branch runs. Each share array is indexed by Languages.current, so it needs an entry
		// for every language index.
		int rand = UnityEngine.Random.Range(0, 4);
		
		if(rand == 0){
			SPShareUtility.TwitterShare(instance.share01A[Languages.current] + sendData + instance.share01B[Languages.current], imageShot);
		}
		
		if(rand == 1){
			SPShareUtility.TwitterShare(instance.share02A[Languages.current] + sendData + instance.share02B[Languages.current], imageShot);
		}
		
		if(rand == 2){
			SPShareUtility.TwitterShare(instance.share03A[Languages.current] + sendData + instance.share03B[Languages.current], imageShot);
		}
		
		if(rand == 3){
			SPShareUtility.TwitterShare(instance.share04A[Languages.current] + sendData + instance.share04B[Languages.current], imageShot);
		}
		
	}
	
	//Post en facebook
	public static void PostFacebook()
	{
		string plsZeroSecs = string.Empty;
		if(secs_int < 10){
			plsZeroSecs = "0";
		}
		
		string plsZeroMin = string.Empty;
		if(minutes_int < 10){
			plsZeroMin = "0";
		}
		
		string plsZeroMili = "0";
		if(mili_int < 10){
			plsZeroMili = "00";
		}
		
		string sendData = plsZeroMin + minutes_int.ToString() + ":" + plsZeroSecs +secs_int.ToString() + ":" + plsZeroMili + mili_int.ToString();		
		// Same random pick of one of four message pairs as PostTwitter, sent through
		// FacebookShare.
		int rand = UnityEngine.Random.Range(0, 4);
		
		if(rand == 0){
			SPShareUtility.FacebookShare(instance.share01A[Languages.current] + sendData + instance.share01B[Languages.current], imageShot);
		}
		
		if(rand == 1){
			SPShareUtility.FacebookShare(instance.share02A[Languages.current] + sendData + instance.share02B[Languages.current], imageShot);
		}
		
		if(rand == 2){
			SPShareUtility.FacebookShare(instance.share03A[Languages.current] + sendData + instance.share03B[Languages.current], imageShot);
		}
		
		if(rand == 3){
			SPShareUtility.FacebookShare(instance.share04A[Languages.current] + sendData + instance.share04B[Languages.current], imageShot);
		}
	}

	//Achievements
	public static void ConnectGC()
	{
		// Starts sign-in only when not signed in. The result arrives later in
		// ProcessAuthentication.
		if(!GameVar.isGameCenter)
			Social.localUser.Authenticate(ProcessAuthentication);
	}

	/// <summary>
	/// Success sets the flag that gates every social call. On failure the flag stays false, so the
	/// next leaderboard or achievements tap tries to sign in again.
	/// </summary>
	public static void ProcessAuthentication(bool success)
	{
		if(success){
			GameVar.isGameCenter = true;
		}else{
			Debug.Log("Failed to authenticate gamecenter");
		}
	}

	public static void ShowLeaderboards()
	{
		// When not signed in, a tap starts sign-in instead of opening the UI, and the user has to
		// tap again once sign-in succeeds.
		if(GameVar.isGameCenter){
			Social.ShowLeaderboardUI();
		}else{
			ConnectGC();
		}
	}

	public static void ShowAchievements()
	{
		if(GameVar.isGameCenter){
			Social.ShowAchievementsUI();
		}else{
			ConnectGC();
		}
	}

	/// <summary>
	/// Reports only when signed in. Otherwise the score is dropped and never retried, and the
	/// callback only logs the result.
	/// </summary>
	public static void UpdateScore(long newScore)
	{
		string leaderboard = "YOUR_LEADERBOARD_ID";

		if(GameVar.isGameCenter){
			Social.ReportScore (newScore, leaderboard, (bool result) => {
				if (result) {
					Debug.Log ("Success score");
				} else {
					Debug.Log ("Failed to report score");
				}
			});
		}
	}

	public static void UnlockAchievement(string idAchievement)
	{
		Debug.Log("Achievement " + idAchievement);

		if(GameVar.isGameCenter){
			// Progress 100.0 marks the achievement complete. On success the local flag is set at
			// the id's slot, but it reaches the file only when Save runs next.
			Social.ReportProgress (idAchievement, 100.0, (bool result) => {
				if (result) {
					Debug.Log ("Success achievement");
					achievements[Array.IndexOf(listAchievements, idAchievement)] = true;
				} else {
					Debug.Log ("Failed to report achievement");
				}
			});
		}
	}

	// Sonido on/off
	public static void CheckSFXVol(AudioSource audio, bool isPlayer = false){
		// The player source gets 0.8, other sources 0.5, and muted sources 0. Muting keeps the
		// source playing silently.
		if(SndActive){
			if(isPlayer == false){
				audio.volume = 0.5f;
			}else{
				audio.volume = 0.8f;
			}
		}else{
			audio.volume = 0f;
		}
	}
	
	// Musica on/off
	public static void CheckMusicVol(){
		// Uses musicLoop, which is assigned in Awake or PlayMusicInGame.
		if(MusicActive){
			musicLoop.volume = 0.7f;
		}else{
			musicLoop.volume = 0f;
		}
	}

	/// <summary>
	/// Fetches the instance's AudioSource again, applies the music volume, resets pitch to 1 so
	/// earlier pitch changes are cleared, and loops the in-game clip.
	/// </summary>
	public static void PlayMusicInGame(){
		musicLoop = instance.GetComponent<AudioSource>();

		if(MusicActive){
			musicLoop.volume = 0.7f;
		}else{
			musicLoop.volume = 0f;
		}

		musicLoop.pitch = 1f;
		musicLoop.clip = instance.inGameMusic;
		musicLoop.loop = true;
		musicLoop.Play();
	}
	public static void PlayMusicMenu(){
	}

	/// <summary>
	/// The first GameVar to awake. Every later copy destroys itself.
	/// </summary>
	private static GameVar instance;
	public static AudioSource musicLoop;

	void Awake () {

		levelFuel = levelFuelMax[0];
		
		if(instance)
		{
			// There is no return after Destroy, so a duplicate still runs the orientation settings
			// at the end of Awake.
			Destroy( gameObject );
		}
		else
		{
			instance = this;
			DontDestroyOnLoad( gameObject );
			musicLoop = GetComponent<AudioSource>();

			// Everyplay is configured once, only by the surviving instance.
			Everyplay.SetDisableSingleCoreDevices(true);
			Everyplay.SetLowMemoryDevice(true);

			//Nivel monedas
			levelCoinMax[0] = 0;

			levelFuelMax[0] = 200f;


			listAchievements[0] = "YOUR_ACHIEVEMENT_ID_0"; //test drive
			listAchievements[1] = "YOUR_ACHIEVEMENT_ID_1"; // 15s
			listAchievements[2] = "YOUR_ACHIEVEMENT_ID_2"; // 30s
			listAchievements[3] = "YOUR_ACHIEVEMENT_ID_3"; // 60s
			listAchievements[4] = "YOUR_ACHIEVEMENT_ID_4"; // Unstoppable!
			listAchievements[5] = "YOUR_ACHIEVEMENT_ID_5"; // On fire
			listAchievements[6] = "YOUR_ACHIEVEMENT_ID_6"; // Fly Mode
			listAchievements[7] = "YOUR_ACHIEVEMENT_ID_7"; // Fearless
			listAchievements[8] = "YOUR_ACHIEVEMENT_ID_8"; // Addicted

			
			//Achievements
			for(int i = 0; i < achievements.Length; i++){
				achievements[i] = false;
			}

			// The same path that Save writes.
			if(File.Exists(Application.persistentDataPath + "/minichase.dat"))
			{
				BinaryFormatter bf = new BinaryFormatter();
				// The binder limits which types the file may contain. See PlayerDataBinder.
				bf.Binder = new PlayerDataBinder();
				FileStream file = File.Open(Application.persistentDataPath + "/minichase.dat", FileMode.Open);
				try
				{
					PlayerData data = (PlayerData)bf.Deserialize(file);
				
					// Global for all projects
					// Not touchable in here
					r_minutes = data.r_min;
					r_secs = data.r_secs;
					r_mili = data.r_mili;
					r_minutes_int = data.r_min_int;
					r_secs_int = data.r_secs_int;
					r_mili_int = data.r_mili_int;
					replayCont = data.replayCont;
					SndActive = data.SndActive;
					MusicActive = data.MusicActive;
					NO_ADS = data.NO_ADS; // Remove ADS Inapp
					firstTimeCleanExec = data.firstTimeCleanExec;
					recordingEnabled = data.recordingEnabled;

					//Achievements
					for(int i = 0; i < achievements.Length; i++){
						achievements[i] = data.achievements[i];
					}
				}
				catch (SerializationException e)
				{
					// A corrupt save, or one holding another type, is refused and the defaults stay.
					Debug.LogException(e);
				}
				finally
				{
					// Closes the file whether deserialization succeeds or throws.
					file.Close();
				}
			}
		}

		//Solo horizontal
		Screen.autorotateToPortrait= false;
		// Only the landscape orientations may auto-rotate, so the game stays horizontal.
		Screen.autorotateToPortraitUpsideDown=false;
		Screen.autorotateToLandscapeLeft=true;
		Screen.autorotateToLandscapeRight=true;
		Screen.orientation = ScreenOrientation.AutoRotation;
		
	}

	
	//Guarda los datos del usuario
	public static void Save()
	{
		// File.Create replaces any earlier file, so every persisted field has to be written on
		// each save.
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create(Application.persistentDataPath + "/minichase.dat");
		PlayerData data = new PlayerData();
		
		data.r_min = r_minutes;
		data.r_secs = r_secs;
		data.r_mili = r_mili;		
		data.r_min_int = r_minutes_int;
		data.r_secs_int = r_secs_int;
		data.r_mili_int = r_mili_int;
		data.SndActive = SndActive;
		data.MusicActive = MusicActive;
		data.replayCont = replayCont;
		data.NO_ADS = NO_ADS;
		data.firstTimeCleanExec = false; // Runs after this one are not clean
		data.recordingEnabled = recordingEnabled;
		
		//Achievements
		for(int i = 0; i < achievements.Length; i++){
			data.achievements[i] = achievements[i];
		}
		
		
		bf.Serialize(file, data);
		file.Close();
	}

	// Only lets the save file hold the player data types
	sealed class PlayerDataBinder : SerializationBinder {
		/// <summary>
		/// Matches only the full type name and ignores the assembly name. Any type other than
		/// PlayerData or bool[] throws, and Awake catches that and keeps the defaults.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName) {
			if(typeName == typeof(PlayerData).FullName){
				return typeof(PlayerData);
			}
			if(typeName == typeof(bool[]).FullName){
				return typeof(bool[]);
			}
			throw new SerializationException("Unexpected type in save data: " + typeName);
		}
	}
}
