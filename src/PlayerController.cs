/*
 * Drives the player vehicle each frame: Update sets the motor sound for the pause state and calls
 * UpdateMiniEscape, which advances the race timer, unlocks time achievements, applies
 * acceleration, steering, gravity and the turbo from TurboController, and moves the
 * CharacterController. Trigger hits, controller hits and ApplyDamage share lives, livesContAux and
 * speed. When lives is 0 they set GameVar.gameStatus to LOSEGAME, after which UpdateMiniEscape
 * slows time and music and CheckGameOver counts down GameVar.timeToGameOver to open the video
 * reward offer or the Busted screen. WaitEndGame polls iADS.videoStatus each frame and calls Reset
 * when a video completes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class PlayerController : MonoBehaviour {

/// <summary>
/// Signed speed along heading auxAng; capped at speedMax+turboSpeed while racing, and set to -6 by
/// a wall hit so the car drives backwards.
/// </summary>
private float speed=0;
private float turboSpeed=0;
/// <summary>
/// Seconds of turbo left; TurboController counts it to exactly 0, which OnTriggerEnter tests to
/// decide whether the turbo combo goes on.
/// </summary>
private float turboTime=0;

/// <summary>
/// Degrees added to ang on every unpaused frame; it grows by steeringAcel per second up to plus or
/// minus steeringMax while a direction is held.
/// </summary>
private float steering = 0;

public GameObject turbo;
public GameObject crash;
public GameObject dummyLeft;
public GameObject dummyRight;
public GameObject playerObject3D;
public GameObject endGame;

public GameObject characterBlow;
public GameObject characterDrive;
public GameObject pow;
public GameObject Busted;

public GameObject VideoReward;

public Sprite[] chatList;
public bool initChat=false;
public int initChatID=0;

public GameObject bulletHit;

/// <summary>
/// ang is the target heading in degrees, applied to the transform when grounded; auxAng is the
/// heading used for motion and chases ang by a fixed step each frame.
/// </summary>
private float ang=0;
private float auxAng=0;
/// <summary>
/// Speed as a fraction of speedMax+turboSpeedMax, e.g. 8.75 of 17.5 gives 0.5.
/// </summary>
public static float spPercent=0;
private float turboCreate=0;
private float turboCreateDelay=0.1f;

private bool isFalling=false;

	public AudioSource sfxCaida;
	public AudioSource sfxMotor;
	public AudioSource sfxDerrape;
	public AudioSource sfxTurbo;
	public AudioSource sfxLevelFailed;
	public AudioSource sfxDamage;
	public AudioSource sfxChat;
	/// <summary>
	/// Side whose skid sound is playing (1 right, 2 left, 0 none), so sfxDerrape starts once per
	/// held turn rather than every frame.
	/// </summary>
	int sfxDerrapeFlag=0;

private float percentSpeed=0;
/// <summary>
/// Seconds the current turn has been held; skid sound and lean begin after 0.5.
/// </summary>
private float contTurnLeft=0;
private float contTurnRight=0;

private CharacterController controller;
              
private Vector3 moveDirection = Vector3.zero;
private float groundFriction=0.95f;
private float speedMax=12.5f;
private float turboSpeedMax=5f;
  /// <summary>
  /// Seconds since a life was last lost; with lives left, a hit costs a life only once this reaches
  /// 1.
  /// </summary>
  float livesContAux = 1f;
  public float jumpSpeed = 8.0f;

private float gravity = 8.0f;
  public float steeringMax = 4;
  public float steeringAcel = 5;

public float driftDelay = 21;

bool isJumping = false;

/// <summary>
/// Delay before GameVar.TakeShot after a loss; 0 means none is pending.
/// </summary>
public float takeShotTime=0;
public bool isShotTaked=false;

string s_secs=string.Empty;
string s_min=string.Empty;
string s_mil="0";
public Text timerGUI;

public GameObject playerPrefab;

public Quaternion initRotation;

/// <summary>
/// Per-run guards so each achievement unlock is requested at most once.
/// </summary>
bool ac_testdrive;
bool ac_15s;
bool ac_30s;
bool ac_60s;
bool ac_unstoppable;
bool ac_onfire;
bool ac_flymode;

Vector3 mPos;

/// <summary>
/// Set once an end screen, the video offer or Busted, is up, so CheckGameOver opens no second one.
/// </summary>
public static bool isShowingBusted;
/// <summary>
/// Reset leaves this set, so after one offer the next game over in this scene goes straight to
/// Busted.
/// </summary>
public bool adsServed;
int turboCombo=0;
int flyCombo=0;
/// <summary>
/// Counts down from 0.5 after landing a jump; a jump pad hit while it is positive extends the fly
/// combo.
/// </summary>
float auxFly=0;
float delayTurbo=0;
		
		/// <summary>
		/// Spare hits before a hit ends the run; Start and Reset set it to 0.
		/// </summary>
		public static int lives=3;
		
		public static GameObject CurrentPlayer;
		
		/// <summary>
		/// Awake runs before any Start, so CurrentPlayer is set by the time other scripts start.
		/// </summary>
		void Awake() {
			CurrentPlayer=gameObject;
		}
		
void Start () {
	isShowingBusted=false;
	lives=0;
	ang = auxAng=transform.eulerAngles.y;
	VirtualMove.SetAngulo(ang);
	GameVar.Reset();
	Application.targetFrameRate=30;
	controller = GetComponent<CharacterController>();	
	GameVar.CheckSFXVol(sfxMotor,true);
	sfxMotor.Play();
	VirtualButtons.HORIZONTAL=0;
	spPercent=0;
	// Kept so Reset can restore the starting orientation.
	initRotation = transform.rotation;	

	GameVar.CheckSFXVol(sfxTurbo,true);
	sfxTurbo.Play();
	// The run opens as a turbo jump: 2 s of full turbo, airborne with upward speed 4 at half top
	// speed and the model pitched back 45 degrees; isJumping makes the first landing level the
	// model again.
	turboTime=2;
	turboSpeed=turboSpeedMax;
	isJumping=true;
			moveDirection.y=4;
			speed=speedMax/2;
			
			Vector3 modelAngles = playerObject3D.transform.localEulerAngles;
			modelAngles.x=-45;
			playerObject3D.transform.localEulerAngles=modelAngles;	
}

/// <summary>
/// Continues the run after a completed reward video: it clears the loss state and time scale,
/// restores handling values, with steeringMax 9 and steeringAcel 10 from here on, moves the player
/// to a fixed start point, points the camera back at it, shows the driver and replays the opening
/// turbo jump.
/// </summary>
void Reset () {
	Debug.Log("reset");
	GameVar.canGO=true;
	GameVar.gameStatus=string.Empty;	
	GameVar.timeToGameOver=1.3f;
	Time.timeScale=1;
	GameVar.musicLoop.pitch=Time.timeScale;
	sfxDerrapeFlag=0;
	percentSpeed=0;
	contTurnLeft=0;
	contTurnRight=0;
	moveDirection = Vector3.zero;
	 ang=0;
	 auxAng=0;
	 spPercent=0;
	 turboCreate=0;
	turboCreateDelay=0.1f;
	 isFalling=false;
	livesContAux = 1f;
	groundFriction=0.95f;
	speedMax=12.5f;
	speed=0;
	turboSpeed=0;
	turboSpeedMax=5f;
	turboTime=0;
	jumpSpeed = 8.0f;
	gravity = 8.0f;
	steering=0;
	jumpSpeed = 8.0f;
	steeringMax = 9;
	steeringAcel = 10;
	driftDelay = 21;
	
	transform.position = new Vector3(-12.1f,2.52f,-0.23f);
	transform.rotation=initRotation;
	
	ang = auxAng=transform.eulerAngles.y;
	VirtualMove.SetAngulo(ang);
	
	spPercent=0;
	lives=0;
	jumpSpeed = 8.0f;
	steeringMax = 9;
	
	GameObject go = Camera.main.gameObject; 
	CameraFollow camScript = go.GetComponent<CameraFollow>();
	camScript.ChangeTarget(transform);		
	
	characterDrive.SetActive(true);
	turboTime=2;
	turboSpeed=turboSpeedMax;
	isJumping=true;
			moveDirection.y=4;
			speed=speedMax/2;	
			
			Vector3 modelAngles = playerObject3D.transform.localEulerAngles;
			modelAngles.x=-45;
			playerObject3D.transform.localEulerAngles=modelAngles;	
	
	Debug.Log("reset");
	sfxMotor.Play();
	GameVar.PlayMusicInGame();
}

void UpdateMiniEscape () {
	livesContAux+=Time.deltaTime;
	// canGO is forced on every frame, so the racing branch below is gated in practice by
	// gameStatus being empty.
	GameVar.canGO=true;

	// E.g. speed 8.75 with speedMax 12.5 and turboSpeedMax 5 gives 0.5, so the motor pitch is 0.9.
	percentSpeed = Mathf.Abs(speed*100/(speedMax+turboSpeedMax))/100;
	  spPercent = speed*100/(speedMax+turboSpeedMax)/100;
	  sfxMotor.pitch=percentSpeed+0.4f;
	
	TurboController();
	
	if(!GameVar.isPaused){	
		// Moves by the direction built at the end of the previous call.
		controller.Move(moveDirection * Time.deltaTime);
		
		if(GameVar.canGO && GameVar.gameStatus==string.Empty){
			// After a pause, time scale climbs back at 6 per second, capped at 1, with music pitch
			// following.
			if(Time.timeScale < 1 ){
				Time.timeScale+=Time.deltaTime*6;
				if(Time.timeScale>1){
					Time.timeScale=1;
				}
				GameVar.musicLoop.pitch=Time.timeScale;
			}
			
			// Adds whole hundredths, floored: at the 30 fps target, 0.0333 s adds 3. Past 99 the
			// count drops to 0 and a second is added, so 99+3 becomes 0, not 2.
			GameVar.mili_int += Mathf.FloorToInt(Time.deltaTime*100);
			
			if(GameVar.mili_int >99){
				GameVar.mili_int=0;
				GameVar.secs_int++;
				if(GameVar.secs_int > 59){
					GameVar.secs_int=0;
					GameVar.minutes_int++;
				}
			}
			
			// Seconds and minutes get one leading zero below 10, hundredths two zeros below 10 and
			// one otherwise: 1 min 5 s 7 shows 01:05:007.
			if(GameVar.secs_int < 10){
				s_secs="0";
			}else{
				s_secs=string.Empty;
			}
	
			if(GameVar.minutes_int < 10){
				s_min="0";
			}else{
				s_min=string.Empty;
			}		
			
				if(GameVar.mili_int < 10){
					s_mil="00";
				}else{
					s_mil="0";
				}
				
			timerGUI.text = s_min+GameVar.minutes_int.ToString()+":"+s_secs+GameVar.secs_int.ToString()+":"+s_mil+GameVar.mili_int.ToString();
			
			// The 5, 15 and 30 s achievements need minute 0; the 60 s and 2 min ones fire anywhere
			// in minute 1 or 2.
			if(!GameVar.achievements[0] && GameVar.secs_int>=5 && GameVar.minutes_int==0 && !ac_testdrive){
				GameVar.UnlockAchievement(GameVar.listAchievements[0]);
				ac_testdrive=true;
			}
		
			if(!GameVar.achievements[1] && GameVar.secs_int>=15 && GameVar.minutes_int==0 && !ac_15s){
				GameVar.UnlockAchievement(GameVar.listAchievements[1]);
				ac_15s=true;
			}
			
			if(!GameVar.achievements[2] && GameVar.secs_int>=30 && GameVar.minutes_int==0 && !ac_30s){
				GameVar.UnlockAchievement(GameVar.listAchievements[2]);
				ac_30s=true;
			}
			
			if(!GameVar.achievements[3] && GameVar.secs_int>=0 && GameVar.minutes_int==1 && !ac_60s){
				GameVar.UnlockAchievement(GameVar.listAchievements[3]);
				ac_60s=true;
			}
			
			if(!GameVar.achievements[4] && GameVar.secs_int>=0 && GameVar.minutes_int==2 && !ac_unstoppable){
				GameVar.UnlockAchievement(GameVar.listAchievements[4]);
				ac_unstoppable=true;
			}
			
			
			// Accelerates 8 per second, only on the ground; from 6.25 it reaches 12.5 in about
			// 0.78 s without turbo.
			if(speed < speedMax+turboSpeed && controller.isGrounded){
				speed+=8*Time.deltaTime;
				if(speed>speedMax+turboSpeed){
					speed=speedMax+turboSpeed;
				}
			}
			
			// Catches the cap dropping as turboSpeed decays, in the air too.
			if(speed>speedMax+turboSpeed){
				speed=speedMax+turboSpeed;
			}
					
			// Positive HORIZONTAL steers right; leftward steering is dropped first so reversing is
			// immediate.
			if( VirtualButtons.HORIZONTAL > 0 ){
				if(steering<0){
					steering=0;
				}
				contTurnLeft=0;
				contTurnRight+=Time.deltaTime;
				steering+=steeringAcel*Time.deltaTime;
				// After 0.5 s held, the skid sound starts once and the model leans toward 15
				// degrees on z.
				if(contTurnRight>0.5f){
					if(sfxDerrapeFlag!=1){
						sfxDerrapeFlag=1;
						GameVar.CheckSFXVol(sfxDerrape,true);
						sfxDerrape.Play();
					}
					float angZ = Mathf.LerpAngle(playerObject3D.transform.localEulerAngles.z, 15, Time.deltaTime*10);
					float angX = playerObject3D.transform.localEulerAngles.x;
					playerObject3D.transform.localEulerAngles = new Vector3(angX,0,angZ);
				}			
				if(steering > steeringMax){
					steering=steeringMax;
				}
					
			}else if( VirtualButtons.HORIZONTAL < 0 ) {
				// Mirrors the right turn, leaning toward -15 degrees.
				if(steering>0){
					steering=0;
				}
				contTurnRight=0;
				contTurnLeft+=Time.deltaTime;
				if(contTurnLeft>0.5f){
					if(sfxDerrapeFlag!=2){
						sfxDerrapeFlag=2;
						GameVar.CheckSFXVol(sfxDerrape,true);
						sfxDerrape.Play();
					}
					float angZ = Mathf.LerpAngle(playerObject3D.transform.localEulerAngles.z, -15, Time.deltaTime*10);
					float angX = playerObject3D.transform.localEulerAngles.x;
					playerObject3D.transform.localEulerAngles = new Vector3(angX,0,angZ);
				}				
				steering-=steeringAcel*Time.deltaTime;
				if(steering < -steeringMax ){
					steering= -steeringMax;
				}
			}else if( VirtualButtons.HORIZONTAL==0){
				// Releasing input resets skid flag and counters and levels the model's lean.
				sfxDerrapeFlag=0;
				contTurnRight=0;
				contTurnLeft=0;
				float angX = playerObject3D.transform.localEulerAngles.x;
				playerObject3D.transform.localEulerAngles = new Vector3(angX,0,0);					
				// Steering loses 8% per frame whatever the frame time; 9 becomes 8.28.
				steering = steering * 0.92f;
			}
			
			// The step is steeringMax*speedMax/19 per frame, not scaled by deltaTime: 9 and 12.5
			// give about 5.9 degrees. A gap over 300 degrees adds 50 per second more.
			if(auxAng<ang){
				if ( Mathf.Abs(ang-auxAng) > 300 ) {
					auxAng+=50*Time.deltaTime;
				}				
				auxAng += steeringMax*speedMax/19;
				if(auxAng>ang){
					auxAng=ang;
				}
			}else if(auxAng>ang){
				if ( Mathf.Abs(ang-auxAng) > 300 ) {
					auxAng-=50*Time.deltaTime;
				}
				auxAng -= steeringMax*speedMax/19;
				if(auxAng<ang){
					auxAng=ang;
				}
			}
			
			spPercent = speed * 100 / (speedMax+turboSpeedMax) / 100;
			
		}else if(GameVar.gameStatus==GameVar.LOSEGAME){
			
			// The falling path runs its own shot timer, so this one runs only when not falling.
			if(!isFalling && takeShotTime>0){
					takeShotTime -=Time.deltaTime;
					if(takeShotTime<0){
						takeShotTime=0;
						GameVar.TakeShot();
					}			
			}
			
			// While pitch is still 1, time runs at half speed; once pitch falls below 0.5, it runs
			// at 1.2. Pitch drops by 1/1.5 per scaled second.
			if(GameVar.musicLoop.pitch==1){
				Time.timeScale=0.5f;
			}
			if(GameVar.musicLoop.pitch<0.5f && Time.timeScale==0.5f){
				Time.timeScale=1.2f;
			}
			if(GameVar.musicLoop.pitch>0){
				GameVar.musicLoop.pitch-=Time.deltaTime/1.5f;
				if(GameVar.musicLoop.pitch<0){
					GameVar.musicLoop.pitch=0;
				}
			}
			
			// Multiplies by 0.945 per frame: 12.5 falls under 1 after about 45 frames.
			speed*=groundFriction-0.005f;
			
			steering = 0;
			
			sfxMotor.Stop();
			CheckGameOver();
		}

		// At auxAng 90 all speed goes to +x, at 0 to +z; vertical speed carries over.
		float inX = Mathf.Sin(auxAng*Mathf.PI/180)*speed;
		float inZ = Mathf.Cos(auxAng*Mathf.PI/180)*speed;
			
			
		moveDirection = new Vector3(inX, moveDirection.y, inZ);
		auxFly-=Time.deltaTime;
		if (controller.isGrounded) {
			
		    transform.eulerAngles = new Vector3(0,ang,0);	
			// On the ground, yaw snaps to ang and a small constant downward speed holds the
			// controller down.
			moveDirection.y =-0.5398992f;
			if(Input.GetButton("Jump")){
				moveDirection.y = jumpSpeed;
			}
			// First grounded frame after a jump: opens the 0.5 s fly combo window and levels the
			// model's pitch.
			if(isJumping){
				auxFly=0.5f;
				isJumping=false;
				
				Vector3 modelAngles = playerObject3D.transform.eulerAngles;
				modelAngles.x=0;
				playerObject3D.transform.eulerAngles=modelAngles;
			}
		}else{
			moveDirection.y -= gravity * Time.deltaTime;
			if(GameVar.gameStatus==string.Empty){
				// Off an edge without a jump: dropping below y 0.1 starts the fall once, schedules
				// a shot 0.1 to 0.8 s later and plays the fall sound; speed loses 3% per frame and
				// the body tumbles at 180 degrees per second.
				if(!isJumping){
					if(!isFalling){
						if(gameObject.transform.position.y < 0.1f ){
							takeShotTime=Random.Range(0.1f,0.8f);
							isFalling=true;
							GameVar.loseReason=GameVar.LOSE_FALL;
							GameVar.CheckSFXVol(sfxCaida,true);
							sfxCaida.Play();
						}
					}
					
					speed*=0.97f;
			
					if(isFalling){
						transform.Rotate(new Vector3(180*Time.deltaTime,0,0));
						if(takeShotTime>0){
							takeShotTime -=Time.deltaTime;
							if(takeShotTime<0){
								takeShotTime=0;
								GameVar.TakeShot();
							}
						}
					}
					
					// Below y -18 the run is lost with only 0.1 s before CheckGameOver acts.
					if(transform.position.y < -18 && GameVar.gameStatus==string.Empty){
						GameVar.gameStatus=GameVar.LOSEGAME;
						GameVar.timeToGameOver=0.1f;
					}
				
				}else{
					
					
					// During a jump, yaw stays on ang; dropping below 0.1 clears isJumping so
					// later frames take the tumbling branch above.
					transform.eulerAngles = new Vector3(0,ang,0);	
					if(!isFalling){
						if(gameObject.transform.position.y < 0.1f ){
							takeShotTime=Random.Range(0.1f,0.8f);
							isFalling=true;
							GameVar.loseReason=GameVar.LOSE_FALL;
							auxFly=0.5f;
							isJumping=false;							
							GameVar.CheckSFXVol(sfxCaida,true);
							sfxCaida.Play();
						}
					}
				}
			}
		}	
		
		
		// Per frame: at 30 fps a full steering of 9 turns the target heading 270 degrees per
		// second.
		ang+=steering;
	}else{
		// While paused, time slows at 3 per second to 0.001, not 0, with music pitch following.
		if(Time.timeScale>0.001f){
			Time.timeScale-=Time.deltaTime*3;
			if(Time.timeScale<0.001f){
				Time.timeScale=0.001f;
			}
			GameVar.musicLoop.pitch=Time.timeScale;
		}	
	}
	
	// Counts to exactly 0, which OnTriggerEnter tests before counting another combo hit.
	if(delayTurbo>0){
		delayTurbo-=Time.deltaTime;
		if(delayTurbo<0){
			delayTurbo=0;
		}
	}
		WaitEndGame();	
}

/// <summary>
/// A completed video clears the loss and calls Reset; a failed one shows Busted and zeroes the
/// countdown. Both clear the status so each result is handled once.
/// </summary>
void WaitEndGame(){
		if( iADS.videoStatus == "completed" ){
			Debug.Log("is alive!");
			GameVar.gameStatus = string.Empty;
			iADS.videoStatus = "";
			Reset();
		}else if( iADS.videoStatus == "fail" ){
			Debug.Log("not showed");
			iADS.videoStatus = "";
			GameVar.timeToGameOver = 0;
			isShowingBusted=true;
			Busted.SetActive(true);		
		}
}

/// <summary>
/// Runs on each losing frame. When the countdown crosses 0, it offers the reward video if none was
/// offered in this scene, the run lasted at least 4 s and a video is ready; any other case shows
/// Busted. Time scale is then set to 1.
/// </summary>
void CheckGameOver(){
	
		// Only a positive countdown is decremented; every path leaves it at 0 or -1, so this fires
		// once.
		if(GameVar.timeToGameOver>0){
			GameVar.timeToGameOver -= Time.deltaTime;
			if(GameVar.timeToGameOver<0){
				
				if(!isShowingBusted){
					if(!adsServed){
					if( (GameVar.minutes_int*60+GameVar.secs_int) >= 4 ){
					if ( Advertisement.isReady() || iADS.ChartboostVideoAvailable() ){
					if(!isShowingBusted){
					adsServed=true;
					Debug.Log("Showing Video Reward screen");
					GameVar.timeToGameOver = -1;
					isShowingBusted=true;
					// This status matches neither branch of UpdateMiniEscape, so steering,
					// acceleration and this countdown stop while the offer shows.
					GameVar.gameStatus = "adsmode";
					VideoReward.SetActive(true);
					
					}
					
					}else{
						Debug.Log("end game 2.1 "+Advertisement.isReady()+","+iADS.ChartboostVideoAvailable());
						iADS.videoStatus = "";
						GameVar.timeToGameOver = 0;
						isShowingBusted=true;
						Busted.SetActive(true);
					}
					
					}else{	
					
							Debug.Log("end game 2.2 "+Advertisement.isReady()+","+iADS.ChartboostVideoAvailable());
						
							iADS.videoStatus = "";
							GameVar.timeToGameOver = 0;
							isShowingBusted=true;
							Busted.SetActive(true);
				
						}
					}else{	
					
						Debug.Log("end game 2.3 "+Advertisement.isReady()+","+iADS.ChartboostVideoAvailable());
						
							iADS.videoStatus = "";
							GameVar.timeToGameOver = 0;
							isShowingBusted=true;
							Busted.SetActive(true);

					}
					Time.timeScale=1;	
				}else{

	
					Debug.Log("end game 2.4");
						iADS.videoStatus = "";
						GameVar.timeToGameOver = 0;
						isShowingBusted=true;
						Busted.SetActive(true);
					
				}
				Time.timeScale=1;	
			}
		}
}

/// <summary>
/// Turbo refills 2 s of turbo and tracks the turbo combo; TurboJump launches a turbo jump unless
/// one is underway and tracks the fly combo; Cop ends the run when no lives remain.
/// </summary>
void OnTriggerEnter (Collider collider) {
	if(collider.gameObject.tag=="Turbo"){
		GameVar.CheckSFXVol(sfxTurbo,true);
		sfxTurbo.Play();
				// A pad hit while the turbo still runs extends the combo; after it ran out, it starts over.
				if(turboTime==0){
					turboCombo=0;
				}else{
					// Hits within 0.75 s of a counted one don't count: pads at 0, 1 and 1.5 s give
					// a combo of 1.
					if(delayTurbo==0){
						turboCombo++;
						delayTurbo=0.75f;

					}
					if(turboCombo==2){
						if(!GameVar.achievements[5] && !ac_onfire){
							GameVar.UnlockAchievement(GameVar.listAchievements[5]);
							ac_onfire=true;
						}
					}
				}		
		turboTime=2;
		turboSpeed=turboSpeedMax;
	}
	if(collider.gameObject.tag=="TurboJump"){
		if(!isJumping){
			GameVar.CheckSFXVol(sfxTurbo,true);
			sfxTurbo.Play();
			turboTime=2;
			turboSpeed=turboSpeedMax;
			isJumping=true;
			moveDirection.y=jumpSpeed;
			
			Vector3 modelAngles = playerObject3D.transform.localEulerAngles;
			modelAngles.x=-45;
			playerObject3D.transform.localEulerAngles=modelAngles;
			
			// Positive auxFly means this pad came within 0.5 s of landing the last jump; two
			// chained jumps unlock the achievement.
			if(auxFly<=0){
				flyCombo=0;
			}else{
				flyCombo++;
				
				if(flyCombo==2){
					if(!GameVar.achievements[6] && !ac_flymode){
						GameVar.UnlockAchievement(GameVar.listAchievements[6]);
						ac_flymode=true;
					}
				}				
	
			}
		}
	}
	if(collider.gameObject.tag=="Cop" && lives==0){
		// Time scale left below 1 by a slowdown is restored with music pitch.
		if(Time.timeScale<1){
			Time.timeScale=1;
			GameVar.musicLoop.pitch=1;
		}
		Instantiate(crash,new Vector3(transform.position.x,0,transform.position.z),Quaternion.identity);
		Instantiate(pow,new Vector3(transform.position.x,2,transform.position.z),Quaternion.identity);
		// lives becomes -1, which matches no later check in this class, so further hits and cops
		// are ignored.
		lives--;
		GameVar.canGO=false;
		GameVar.gameStatus=GameVar.LOSEGAME;
		
		Quaternion auxRot = characterDrive.transform.rotation;
		Vector3 auxPos = characterDrive.transform.position;
		auxPos.y=2;
		characterDrive.SetActive(false);
		Instantiate(characterBlow,auxPos,auxRot);
		
		GameVar.CheckSFXVol(sfxCaida,true);
		sfxCaida.Play();
		GameVar.loseReason=GameVar.LOSE_COP;
		// The crash shot is taken 0.1 to 1.2 s later by the losing branch.
		takeShotTime=Random.Range(0.1f,1.2f);
	}	
	
}

	/// <summary>
	/// With no lives, it ends the run with a bullet-hit effect and LOSE_CRASH. With lives left, it
	/// costs a life only after the 1 s grace, but speed drops 20% on every hit.
	/// </summary>
	public void ApplyDamage(){	
		if(lives==0){
			if(Time.timeScale<1){
				Time.timeScale=1;
				GameVar.musicLoop.pitch=1;
			}
			GameVar.CheckSFXVol(sfxDamage,true);
			sfxDamage.Play();
			Instantiate(bulletHit,new Vector3(transform.position.x,0,transform.position.z),Quaternion.identity);
			Instantiate(crash,new Vector3(transform.position.x,0,transform.position.z),Quaternion.identity);
			Instantiate(pow,new Vector3(transform.position.x,2,transform.position.z),Quaternion.identity);
			lives--;
			GameVar.canGO=false;
			GameVar.gameStatus=GameVar.LOSEGAME;
			

		Quaternion auxRot = characterDrive.transform.rotation;
		Vector3 auxPos = characterDrive.transform.position;
		auxPos.y=2;
		characterDrive.SetActive(false);
		Instantiate(characterBlow,auxPos,auxRot);						
			
			GameVar.CheckSFXVol(sfxCaida,true);
			sfxCaida.Play();
			GameVar.loseReason=GameVar.LOSE_CRASH;
			takeShotTime=Random.Range(0.1f,1.2f);
		}else if(lives>=1){

			if(livesContAux>=1){
			GameVar.CheckSFXVol(sfxDamage,true);
			sfxDamage.Play();
			Instantiate(bulletHit,new Vector3(transform.position.x,0,transform.position.z),Quaternion.identity);
			lives--;
			if(lives<0){
				lives=0;
			}
			livesContAux=0;

			}
			speed=speed*0.8f;
			
		}		
	}

/// <summary>
/// Contact with anything but Floor or CopHead is a crash: with no lives, it ends the run; with
/// lives left, it may cost a life under the same 1 s grace and sets speed to -6, which ground
/// acceleration brings back to 0 in 0.75 s.
/// </summary>
void OnControllerColliderHit(ControllerColliderHit hit) {
if(hit.gameObject.tag !="Floor" && hit.gameObject.tag !="CopHead"){
		if(lives==0){
			if(Time.timeScale<1){
				Time.timeScale=1;
				GameVar.musicLoop.pitch=1;
			}
			Instantiate(crash,new Vector3(transform.position.x,0,transform.position.z),Quaternion.identity);
			Instantiate(pow,new Vector3(transform.position.x,2,transform.position.z),Quaternion.identity);
			lives--;
			GameVar.canGO=false;
			GameVar.gameStatus=GameVar.LOSEGAME;
			
		Quaternion auxRot = characterDrive.transform.rotation;
		Vector3 auxPos = characterDrive.transform.position;
		auxPos.y=2;
		characterDrive.SetActive(false);
		Instantiate(characterBlow,auxPos,auxRot);			
	
			GameVar.CheckSFXVol(sfxCaida,true);
			sfxCaida.Play();
			GameVar.loseReason=GameVar.LOSE_CRASH;
			takeShotTime=Random.Range(0.1f,1.2f);
		}else if(lives>=1){
			
			if(livesContAux>=1){
			lives--;
			if(lives<0){
				lives=0;
			}
			livesContAux=0;
			Instantiate(crash,new Vector3(transform.position.x,0,transform.position.z),Quaternion.identity);
			}
			speed=-6;
		}
}
}


	/// <summary>
	/// While turboTime runs, spawns an effect under each of dummyLeft and dummyRight every
	/// turboCreateDelay (0.1 s) and counts turboTime to exactly 0. Then turboSpeed decays 10 per
	/// second, so a full 5 fades in 0.5 s.
	/// </summary>
	void TurboController(){
		if(turboTime>0){
			if(turboCreate<=0){
				// Airborne without a jump, nothing spawns but the spawn timer keeps counting down.
				if(controller.isGrounded || isJumping){
					turboCreate= turboCreateDelay;
					Instantiate(turbo,new Vector3(dummyLeft.transform.position.x,transform.position.y-0.25f,dummyLeft.transform.position.z),Quaternion.identity);
					Instantiate(turbo,new Vector3(dummyRight.transform.position.x,transform.position.y-0.25f,dummyRight.transform.position.z),Quaternion.identity);
				}else{
					turboCreate-=Time.deltaTime;
				}
			}else{
				turboCreate-=Time.deltaTime;
			}
			turboTime-=Time.deltaTime;
			if(turboTime<0){
				turboTime=0;
				// Cleared so the next turbo spawns effects on its first frame.
				turboCreate=0;
			}
		}
		
		if(turboTime==0 && turboSpeed>0){
			turboSpeed-=Time.deltaTime*10;
			if(turboSpeed<0){
				turboSpeed=0;
			}
		}
	}
	
	/// <summary>
	/// Mutes the motor while paused, otherwise passes it to GameVar.CheckSFXVol, then runs the game
	/// step.
	/// </summary>
	void Update () {
		if(GameVar.isPaused){
			sfxMotor.volume=0;
		}else{
			GameVar.CheckSFXVol(sfxMotor,true);
		}
			UpdateMiniEscape();	
	}
}
