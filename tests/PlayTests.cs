/*
 * Runs the whole game from Host.Start through scripted play. The tests check scene loading, the
 * main menu, the intro, driving, pads and achievements, cops, traffic, copters, crashes, video
 * revival, the Busted screen and pausing. Fresh.InPlay begins a test already in play, and the
 * Nears helpers tell whether something closed in on a target across the ground. Assertions read
 * shared static state such as GameVar, Social, Time.timeScale and the ad and share helpers, and
 * each test runs inside Fresh.Run.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests {

	static Vector3 Position(string name) {
		return GameObject.Find(name).transform.position;
	}

	static float Distance(Vector3 a, Vector3 b) {
		// Only x and z count, so jumps and flying height don't change the distance.
		return Mathf.Sqrt((a.x - b.x) * (a.x - b.x) + (a.z - b.z) * (a.z - b.z));
	}

	// Whether the mover came nearer the target (where it is now) after the events than it was.
	static bool Nears(string mover, string target, string events) {
		return Nears(mover, () => Position(target), events);
	}

	/// <summary>
	/// The target is read after the events, so a moving target is measured where it ended up. The
	/// mover must close in by more than 1 unit.
	/// </summary>
	static bool Nears(string mover, System.Func<Vector3> target, string events) {
		Vector3 before = Position(mover);
		Fresh.Play(events);
		Vector3 goal = target();
		return Distance(Position(mover), goal) < Distance(before, goal) - 1;
	}

	[Fact]
	public void LaunchLoadsMinicityAndKeepsOneCopyOfWhatLivesAcrossLoads() {
		Fresh.Run(() => {
			Host.Start();
			// At 2.9 s the splash scene is still loaded, and by 3.1 s minicity is.
			Engine.Run(2.9f);
			Assert.Equal("splash", Application.loadedLevelName);
			Engine.Run(0.2f);
			Assert.Equal("minicity", Application.loadedLevelName);
			GameVar gameVar = Object.FindObjectsOfType<GameVar>().Single();
			// After a retry reloads the scene, the same GameVar is still there and there is still
			// exactly one Languages, one InApps and one analytics object.
			Fresh.Play("call ButtonsCtrl ClickRetry\nwait 0.2");
			Assert.Same(gameVar, Object.FindObjectsOfType<GameVar>().Single());
			Assert.Single(Object.FindObjectsOfType<Languages>());
			Assert.Single(Object.FindObjectsOfType<InApps>());
			Assert.Single(Object.FindObjectsOfType<GoogleAnalyticsV3>());
		});
	}

	[Fact]
	public void MainMenuPlaysCountsAndSavesAndItsButtonsAnswer() {
		Fresh.Run(() => {
			Host.Start();
			// By 3.2 s the main menu shows through the menu camera, not the main camera.
			Engine.Run(3.2f);
			Assert.True(GameObject.Find("MainMenu"));
			Assert.True(GameObject.Find("CameraMenu"));
			Assert.False(GameObject.Find("MainCamera"));
			// Each menu button prints what it opens, and the joined output is checked for all six.
			string said = Fresh.Output("call ButtonsCtrl ClickAchievements\ncall ButtonsCtrl ClickLeaderboards\ncall ButtonsCtrl ClickMoreGames\n"
				+ "call ButtonsCtrl FollowFacebook\ncall ButtonsCtrl FollowTwitter\ncall ButtonsCtrl ClickEscapeFast");
			Assert.Contains("achievements shown", said);
			Assert.Contains("leaderboards shown", said);
			Assert.Contains("more apps shown", said);
			Assert.Contains("https://facebook.com/PrilaraStudios", said);
			Assert.Contains("http://twitter.com/PrilaraStudios", said);
			Assert.Contains("market://details?id=com.prilara.escapefast", said);
			// Play swaps the menu for the HUD and the main camera, counts one replay and writes
			// the save file.
			Fresh.Play("call ButtonsCtrl ClickPlay\nwait 0.1");
			Assert.False(GameObject.Find("MainMenu"));
			Assert.True(GameObject.Find("HUD"));
			Assert.True(GameObject.Find("MainCamera"));
			Assert.False(GameObject.Find("CameraMenu"));
			Assert.Equal(1, GameVar.replayCont);
			Assert.True(File.Exists(Application.persistentDataPath + "/minichase.dat"));
		});
	}

	[Fact]
	public void IntroRunsOnItsTimerAndTheCameraFollows() {
		Fresh.Run(() => {
			Host.Start();
			// 0.9 s after Play the bank still stands and ButtonA is fully transparent. By 1.1 s
			// the bank has exploded and the button is opaque.
			Fresh.Play("wait 3.2\ncall ButtonsCtrl ClickPlay\nwait 0.9");
			Assert.True(GameObject.Find("Bank"));
			Assert.Equal(0f, Fresh.Get<Image>("ButtonA").alpha);
			Fresh.Play("wait 0.2");
			Assert.False(GameObject.Find("Bank"));
			Assert.True(GameObject.Find("BankExploded"));
			Assert.True(GameObject.Find("Explosion"));
			Assert.Equal(1f, Fresh.Get<Image>("ButtonA").alpha);
			Assert.False(GameObject.Find("Player"));
			// The player appears a second later, along with the in-game music and status Intro.
			// One more second clears the status.
			Fresh.Play("wait 1");
			Assert.True(GameObject.Find("Player"));
			Assert.True(GameVar.musicLoop.isPlaying);
			Assert.Equal("ingame music", GameVar.musicLoop.clip.name);
			Assert.Equal("Intro", GameVar.gameStatus);
			Fresh.Play("wait 1");
			Assert.Equal("", GameVar.gameStatus);
			float height = Position("MainCamera").y;
			Fresh.Play("wait 4");
			Vector3 car = Position("Player");
			Vector3 camera = Position("MainCamera");
			// After 4 s of driving, the camera sits about 5 lower than the car on both x and z,
			// within 1.5, and higher than it was.
			Assert.Equal(car.x - 5, camera.x, 1.5f);
			Assert.Equal(car.z - 5, camera.z, 1.5f);
			Assert.True(camera.y > height + 1);
		});
	}

	[Fact]
	public void DrivingLaunchesSteersJumpsAndFallsOff() {
		Fresh.Run(() => {
			Host.Start();
			Fresh.Play("wait 3.2\ncall ButtonsCtrl ClickPlay\nwait 2.1");
			// Play launches the car: 2.1 s after Play it is above RestHeight, and 2 s later it is
			// back on it.
			Assert.True(Position("Player").y > CharacterController.RestHeight);
			Fresh.Play("wait 2");
			Assert.Equal(CharacterController.RestHeight, Position("Player").y);
			float heading = GameObject.Find("Player").transform.eulerAngles.y;
			// A touch at x 600 sets HORIZONTAL to 1 and raises the heading. Mathf.Repeat wraps the
			// change, so going from 359 to 5 counts as 6.
			Fresh.Play("touch 600 240\nwait 0.3");
			Assert.Equal(1, VirtualButtons.HORIZONTAL);
			Assert.True(Mathf.Repeat(GameObject.Find("Player").transform.eulerAngles.y - heading, 360) is > 1 and < 180);
			heading = GameObject.Find("Player").transform.eulerAngles.y;
			// A touch at x 100 lowers the heading by the same measure.
			Fresh.Play("touch 100 240\nwait 0.3");
			Assert.True(Mathf.Repeat(heading - GameObject.Find("Player").transform.eulerAngles.y, 360) is > 1 and < 180);
			Fresh.Play("release\nwait 0.1");
			Assert.Equal(0, VirtualButtons.HORIZONTAL);
			// The timer text matches 00:0d:0dd, so under ten seconds have passed.
			Assert.Matches(@"^00:0\d:0\d\d$", Fresh.Get<Text>("Timer").text);
			Fresh.Play("jump\nwait 0.1");
			Assert.True(Position("Player").y > CharacterController.RestHeight);
			// With the ground off the car falls, the lose reason becomes LOSE_FALL, and 3 s later
			// the status has left play.
			Fresh.Play("wait 2\nground off\nwait 0.5");
			Assert.Equal(GameVar.LOSE_FALL, GameVar.loseReason);
			Fresh.Play("wait 3");
			Assert.NotEqual("", GameVar.gameStatus);
		});
	}

	[Fact]
	public void PadsAndSurvivalUnlockAchievements() {
		Fresh.Run(() => {
			Fresh.InPlay();
			// Three turbo pads a second apart unlock achievements 5 and 0 but not 6.
			Fresh.Play("wait 1.5\ncontact Player TurboPad\nwait 1\ncontact Player TurboPad\nwait 1\ncontact Player TurboPad\nwait 2.5");
			Assert.True(GameObject.Find("Turbo(Clone)"));
			Assert.True(Social.progress.ContainsKey(GameVar.listAchievements[5]));
			Assert.True(Social.progress.ContainsKey(GameVar.listAchievements[0]));
			Assert.False(Social.progress.ContainsKey(GameVar.listAchievements[6]));
			// A jump pad within half a second of each landing extends the fly combo.
			Fresh.Play("contact Player JumpPad\nwait 2.1\ncontact Player JumpPad\nwait 2.1\ncontact Player JumpPad\nwait 0.1");
			Assert.True(Social.progress.ContainsKey(GameVar.listAchievements[6]));
		});
	}

	[Fact]
	public void CopsWakeChaseAreKnockedBackThenExplodeAndRespawn() {
		Fresh.Run(() => {
			Fresh.InPlay();
			Vector3 start = Position("Cop1");
			Fresh.Play("wait 1");
			// Cop1 stays where it is until its activator touches the player. The activator is then
			// removed and the cop's sound plays.
			Assert.Equal(start, Position("Cop1"));
			Assert.True(Nears("Cop1", "Player", "contact CopActivator1 Player\nwait 1"));
			Assert.False(GameObject.Find("CopActivator1"));
			Assert.True(Fresh.Get<AudioSource>("Cop1").isPlaying);
			CopController cop = Fresh.Get<CopController>("Cop1");
			// The first wall hit takes lives from 1 to 0 without throwing the cop. The second
			// takes it to -1, turns off the driving object and spawns CopThrown.
			Fresh.Play("hit Cop1 Wall");
			Assert.Equal(0, cop.lives);
			Assert.False(GameObject.Find("CopThrown(Clone)"));
			Fresh.Play("hit Cop1 Wall\nwait 0.1");
			Assert.Equal(-1, cop.lives);
			Assert.False(cop.characterDrive.activeSelf);
			Assert.True(GameObject.Find("CopThrown(Clone)"));
			// Six seconds later the cop is back at its start with 1 life, driving, and its
			// activator is restored.
			Fresh.Play("wait 6");
			Assert.Equal(start, Position("Cop1"));
			Assert.Equal(1, cop.lives);
			Assert.True(cop.characterDrive.activeSelf);
			Assert.True(GameObject.Find("CopActivator1"));
			Assert.False(Social.progress.ContainsKey(GameVar.listAchievements[7]));
			// Only a cop hitting another cop unlocks achievement 7.
			Fresh.Play("hit Cop1 Cop2");
			Assert.True(Social.progress.ContainsKey(GameVar.listAchievements[7]));
		});
	}

	[Fact]
	public void TrafficFollowsItsFlagsInOrderAndLoopsAndLeavesWhenItFallsOff() {
		Fresh.Run(() => {
			Fresh.InPlay();
			CarHuman car = Fresh.Get<CarHuman>("Car1");
			// A flag out of order changes nothing.
			Assert.True(Nears("Car1", "CarFlag0", "contact Car1 CarFlag1\nwait 1"));
			// CarFlag1 out of order leaves currentNode at 0. CarFlag0 moves it to 1, and CarFlag1
			// then wraps it back to 0.
			Assert.Equal(0, Fresh.Field(car, "currentNode"));
			Fresh.Play("contact Car1 CarFlag0");
			Assert.Equal(1, Fresh.Field(car, "currentNode"));
			Assert.True(Nears("Car1", "CarFlag1", "wait 5"));
			Fresh.Play("contact Car1 CarFlag1");
			Assert.Equal(0, Fresh.Field(car, "currentNode"));
			// Off the ground, the car is gone within 3 s.
			Fresh.Play("ground off\nwait 3");
			Assert.False(GameObject.Find("Car1"));
		});
	}

	[Fact]
	public void CoptersComeInOnTimeClimbChaseShootAndFlyHome() {
		Fresh.Run(() => {
			Fresh.InPlay();
			// Copter2 is still absent at 6.5 s, and Copter1 is present at 7 s.
			Fresh.Play("wait 6.5");
			Assert.False(GameObject.Find("Copter2"));
			Fresh.Play("wait 0.5");
			Assert.True(GameObject.Find("Copter1"));
			// Once its activator touches the player, Copter1 climbs to 4.7, shoots and closes in.
			// Later it heads for (-20, 0, 40) while play goes on.
			Fresh.Play("contact CopterActivator1 Player\nwait 3");
			Assert.Equal(4.7f, Position("Copter1").y, 0.01f);
			Assert.True(GameObject.Find("Bullet(Clone)"));
			Assert.True(Nears("Copter1", "Player", "wait 2"));
			Fresh.Play("wait 3");
			Assert.True(Nears("Copter1", () => new Vector3(-20, 0, 40), "wait 3"));
			Assert.Equal("", GameVar.gameStatus);
			// Out of fuel it shoots no more; a shot that reaches the player is fatal.
			Assert.False(GameObject.Find("Bullet(Clone)"));
			// A bullet cloned by hand beside the copter still ends the game on contact, with
			// LOSEGAME, LOSE_CRASH and a hit effect.
			Object.Instantiate(Fresh.Get<CopterController>("Copter1").bulletPrefab, Position("Copter1"), Quaternion.identity);
			Fresh.Play("contact Bullet(Clone) Player");
			Assert.Equal(GameVar.LOSEGAME, GameVar.gameStatus);
			Assert.Equal(GameVar.LOSE_CRASH, GameVar.loseReason);
			Assert.True(GameObject.Find("BulletHit(Clone)"));
		});
	}

	[Fact]
	public void ACrashSlowsTimeThrowsTheDriverTakesAShotThenOffersTheVideo() {
		Fresh.Run(() => {
			Fresh.InPlay();
			// The cop's trigger is a crash at the start value of lives, 0, which ends at -1.
			Fresh.Play("wait 4.5\ncontact Player Cop1\nwait 0.1");
			// Contact with Cop1 ends the game with LOSE_COP, halves the time scale and lowers the
			// music's pitch.
			Assert.Equal(GameVar.LOSEGAME, GameVar.gameStatus);
			Assert.Equal(GameVar.LOSE_COP, GameVar.loseReason);
			Assert.Equal(-1, PlayerController.lives);
			Assert.Equal(0.5f, Time.timeScale);
			Assert.True(GameVar.musicLoop.pitch < 1);
			// The thrown driver becomes the camera's target and gets a push, and the car's driving
			// object is turned off.
			GameObject driver = GameObject.Find("ProtaThrown(Clone)");
			Assert.Same(driver.transform, Fresh.Get<CameraFollow>("MainCamera").target);
			Assert.True(driver.GetComponent<Rigidbody>().pushForce > 0);
			Assert.False(PlayerController.CurrentPlayer.GetComponent<PlayerController>().characterDrive.activeSelf);
			// After the driver hits the floor and 1.5 s pass, the screenshot is taken and time
			// runs at 1.2. The video offer comes 4 s later, before Busted.
			Fresh.Play("collide ProtaThrown(Clone) Floor\nwait 1.5");
			Assert.True(GameVar.imageShot.pictureTaken);
			Assert.Equal(1.2f, Time.timeScale);
			Assert.False(GameObject.Find("VideoReward"));
			Fresh.Play("wait 4");
			Assert.True(GameObject.Find("VideoReward"));
			Assert.False(GameObject.Find("Busted"));
		});
	}

	[Fact]
	public void TheVideoRevivesWithUnityAdsThenChartboostAndWithoutAdsItIsBusted() {
		Fresh.Run(() => {
			Fresh.InPlay();
			// The crash script runs 4.5 s into play, hits a wall, then waits 4 s for the video
			// offer. Each later run repeats it after a retry.
			string crash = "wait 4.5\nhit Player Wall\nwait 4\n";
			Fresh.Play(crash);
			// The first video goes through UnityAds and revives the player: the status clears and
			// the car drives again near x -12.1.
			Assert.Contains("Showing UnityAds", Fresh.Output("call ButtonsCtrl WatchVideo\nwait 0.1"));
			Assert.Equal("", GameVar.gameStatus);
			Assert.Equal(-12.1f, Position("Player").x, 0.5f);
			Assert.True(PlayerController.CurrentPlayer.GetComponent<PlayerController>().characterDrive.activeSelf);
			Assert.False(GameObject.Find("VideoReward"));
			Fresh.Play("call ButtonsCtrl ClickRetry\nwait 3.2\n" + crash);
			// After a retry the next video goes through the second provider and also revives.
			Assert.Contains("Showing Charboost", Fresh.Output("call ButtonsCtrl WatchVideo\nwait 0.1"));
			Assert.Equal("", GameVar.gameStatus);
			// A skipped video revives nothing: the Busted screen.
			Fresh.Play("call ButtonsCtrl ClickRetry\nwait 3.2\n" + crash);
			// With skip set, the next video counts as skipped.
			UnityEngine.Advertisements.Advertisement.skip = true;
			Assert.Contains("Showing UnityAds", Fresh.Output("call ButtonsCtrl WatchVideo\nwait 0.1"));
			Assert.True(GameObject.Find("Busted"));
			Assert.NotEqual("", GameVar.gameStatus);
			// A video that can't be shown after all leads to the Busted screen.
			Fresh.Play("call ButtonsCtrl ClickRetry\nwait 3.2\n" + crash + "nofill on");
			// With nofill on no video can be shown, so the output says so and Busted appears.
			Assert.Contains("not showed", Fresh.Output("call ButtonsCtrl WatchVideo\nwait 0.1"));
			Assert.True(GameObject.Find("Busted"));
			Assert.NotEqual("", GameVar.gameStatus);
		});
	}

	[Fact]
	public void BustedShowsTimesKeepsTheRecordReportsAdsRecordsAndShares() {
		Fresh.Run(() => {
			Fresh.InPlay();
			GameVar.replayCont = 100;
			// Ignoring the video brings up Busted 0.6 s later.
			Fresh.Play("wait 4.5\nhit Player Wall\nwait 4\ncall ButtonsCtrl IgnoreVideo\nwait 0.6");
			string time = PlayerController.CurrentPlayer.GetComponent<PlayerController>().timerGUI.text;
			BustedCtrl busted = Fresh.Get<BustedCtrl>("Busted");
			// The headline comes from one of the four text lists.
			Assert.Contains(Fresh.Get<Text>("Headline").text, busted.TxtBusted.Concat(busted.TxtDoomed).Concat(busted.TxtFailed).Concat(busted.TxtUnderArrest));
			Assert.Equal(time, Fresh.Get<Text>("Time").text);
			Assert.False(GameObject.Find("HUD"));
			// The leaderboard score is secs_int × 1000 + mili_int × 10. For example, 12 and 34
			// give 12340.
			Assert.Equal((GameVar.secs_int * 1000 + GameVar.mili_int * 10), Social.scores["YOUR_LEADERBOARD_ID"]);
			Assert.True(Social.progress.ContainsKey(GameVar.listAchievements[8]));
			// The interstitial comes 0.2 s after Busted, not at once.
			Assert.Equal(0, ChartboostSDK.Chartboost.interstitialsShown);
			Fresh.Play("wait 0.2");
			Assert.Equal(1, ChartboostSDK.Chartboost.interstitialsShown);
			Fresh.Play("wait 0.3");
			// By then recording has stopped, and the run's time is shown, stored and saved as the
			// record.
			Assert.False(Everyplay.isRecording);
			Assert.Equal(time, Fresh.Get<Text>("Record").text);
			Assert.Equal(GameVar.secs_int, GameVar.r_secs_int);
			Assert.True(File.Exists(Application.persistentDataPath + "/minichase.dat"));
			// Both shares carry the time text, and the screenshot is shared too.
			Fresh.Play("call ButtonsCtrl ShareFacebook");
			Assert.Contains(time, SPShareUtility.sharedText);
			Assert.Same(GameVar.imageShot, SPShareUtility.sharedImage);
			Fresh.Play("call ButtonsCtrl ShareTwitter");
			Assert.Contains(time, SPShareUtility.sharedText);
			Assert.Contains("sharing the replay", Fresh.Output("call ButtonsCtrl ClickReplay"));
			// Record turns recording on and shows an alert in place of the Busted container.
			// ClickAlert brings the container back.
			Fresh.Play("call ButtonsCtrl ClickRecord");
			Assert.True(GameVar.recordingEnabled);
			Assert.Equal("RECORDING ON", busted.RecText.text);
			Assert.True(GameObject.Find("Alert"));
			Assert.False(GameObject.Find("BustedContainer"));
			Fresh.Play("call ButtonsCtrl ClickAlert");
			Assert.True(GameObject.Find("BustedContainer"));
			// An interstitial ready when the count falls short is not shown.
			iADS.nextAdShow = 2;
			Fresh.Play("call ButtonsCtrl ClickRetry\nwait 0.1");
			// With nextAdShow raised to 4 after the retry, the next Busted adds no interstitial,
			// so the count stays at 1.
			iADS.nextAdShow = 4;
			Fresh.Play("wait 4.1\nhit Player Wall\nwait 5");
			Assert.True(GameObject.Find("Busted"));
			Assert.Equal(1, ChartboostSDK.Chartboost.interstitialsShown);
		});
	}

	[Fact]
	public void PauseStopsPlayAndContinueResumes() {
		Fresh.Run(() => {
			Host.Start();
			// Pause pressed 0.5 s after Play does nothing and the button is hidden. It returns 3 s
			// later.
			Fresh.Play("wait 3.2\ncall ButtonsCtrl ClickPlay\nwait 0.5\ncall ButtonsCtrl ClickPause\nwait 0.1");
			Assert.False(GameObject.Find("BtPause"));
			Assert.False(GameVar.isPaused);
			Fresh.Play("wait 3");
			Assert.True(GameObject.Find("BtPause"));
			Fresh.Play("call ButtonsCtrl ClickPause\nwait 3");
			// While paused, the pause screen replaces the HUD, the time scale is 0.001 and
			// recording pauses.
			Assert.True(GameVar.isPaused);
			Assert.True(GameObject.Find("Pause"));
			Assert.False(GameObject.Find("HUD"));
			Assert.Equal(0.001f, Time.timeScale);
			Assert.True(Everyplay.isPaused);
			string time = PlayerController.CurrentPlayer.GetComponent<PlayerController>().timerGUI.text;
			// The timer holds while paused, and the record toggle updates the pause screen's text.
			Fresh.Play("wait 1\ncall ButtonsCtrl ClickRecordPause");
			Assert.Equal(time, PlayerController.CurrentPlayer.GetComponent<PlayerController>().timerGUI.text);
			Assert.Equal("RECORDING ON", Fresh.Get<Text>("RecTextPause").text);
			// Continue restores the HUD and a time scale of 1, and the timer moves again.
			Fresh.Play("call ButtonsCtrl ClickContinue\nwait 1.5");
			Assert.False(GameVar.isPaused);
			Assert.True(GameObject.Find("HUD"));
			Assert.False(GameObject.Find("Pause"));
			Assert.Equal(1f, Time.timeScale);
			Assert.NotEqual(time, Fresh.Get<Text>("Timer").text);
		});
	}

	[Fact]
	public void PauseCtrlPausesContinuesSharesRetriesAndQuits() {
		Fresh.Run(() => {
			Fresh.InPlay();
			GameObject screen = new GameObject("PauseScreen");
			PauseCtrl pause = null;
			// PauseCtrl is built after play has started and given a plain object as its screen.
			Engine.Build(() => pause = new GameObject("PauseCtrl").AddComponent<PauseCtrl>());
			pause.pauseScreen = screen;
			Fresh.Play("call PauseCtrl ClickPause");
			Assert.True(GameVar.isPaused);
			Assert.True(screen.activeSelf);
			Fresh.Play("call PauseCtrl ClickFacebook");
			Assert.Contains(Fresh.Get<Text>("Timer").text, SPShareUtility.sharedText);
			Fresh.Play("call PauseCtrl ClickContinue");
			Assert.False(GameVar.isPaused);
			Assert.False(screen.activeSelf);
			// Quit asks for MenuMain, resets currentLevel to 0 and sets isComingFromGame.
			Assert.Contains("'MenuMain' couldn't be loaded", Fresh.Output("call PauseCtrl ClickQuit\nwait 0.1"));
			Assert.Equal(0, GameVar.currentLevel);
			Assert.True(GameVar.isComingFromGame);
			// Retry outside a level reloads, sets isRetry and leaves the status at Intro.
			Fresh.Play("call PauseCtrl ClickRetry\nwait 0.1");
			Assert.False(GameObject.Find("PauseCtrl"));
			Assert.True(GameVar.isRetry);
			Assert.Equal("Intro", GameVar.gameStatus);
			// In a level, Retry restarts that level.
			Engine.RegisterScene("level3", () => new GameObject("PauseCtrl").AddComponent<PauseCtrl>());
			Engine.Load("level3");
			Fresh.Play("call PauseCtrl ClickRetry\nwait 0.1");
			Assert.Equal("level3", Application.loadedLevelName);
		});
	}
}
