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
		return Mathf.Sqrt((a.x - b.x) * (a.x - b.x) + (a.z - b.z) * (a.z - b.z));
	}

	// Whether the mover came nearer the target (where it is now) after the events than it was.
	static bool Nears(string mover, string target, string events) {
		return Nears(mover, () => Position(target), events);
	}

	static bool Nears(string mover, System.Func<Vector3> target, string events) {
		Vector3 before = Position(mover);
		Fresh.Play(events);
		Vector3 goal = target();
		return Distance(Position(mover), goal) < Distance(before, goal) - 1;
	}

	[Fact]
	public void Job1_LaunchLoadsMinicityAndKeepsOneCopyOfWhatLivesAcrossLoads() {
		Fresh.Run(() => {
			Host.Start();
			Engine.Run(2.9f);
			Assert.Equal("splash", Application.loadedLevelName);
			Engine.Run(0.2f);
			Assert.Equal("minicity", Application.loadedLevelName);
			GameVar gameVar = Object.FindObjectsOfType<GameVar>().Single();
			Fresh.Play("call ButtonsCtrl ClickRetry\nwait 0.2");
			Assert.Same(gameVar, Object.FindObjectsOfType<GameVar>().Single());
			Assert.Single(Object.FindObjectsOfType<Languages>());
			Assert.Single(Object.FindObjectsOfType<InApps>());
			Assert.Single(Object.FindObjectsOfType<GoogleAnalyticsV3>());
		});
	}

	[Fact]
	public void Job3_MainMenuPlaysCountsAndSavesAndItsButtonsAnswer() {
		Fresh.Run(() => {
			Host.Start();
			Engine.Run(3.2f);
			Assert.True(GameObject.Find("MainMenu"));
			Assert.True(GameObject.Find("CameraMenu"));
			Assert.False(GameObject.Find("MainCamera"));
			string said = Fresh.Output("call ButtonsCtrl ClickAchievements\ncall ButtonsCtrl ClickLeaderboards\ncall ButtonsCtrl ClickMoreGames\n"
				+ "call ButtonsCtrl FollowFacebook\ncall ButtonsCtrl FollowTwitter\ncall ButtonsCtrl ClickEscapeFast");
			Assert.Contains("achievements shown", said);
			Assert.Contains("leaderboards shown", said);
			Assert.Contains("more apps shown", said);
			Assert.Contains("https://facebook.com/PrilaraStudios", said);
			Assert.Contains("http://twitter.com/PrilaraStudios", said);
			Assert.Contains("market://details?id=com.prilara.escapefast", said);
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
	public void Job4_IntroRunsOnItsTimerAndTheCameraFollows() {
		Fresh.Run(() => {
			Host.Start();
			Fresh.Play("wait 3.2\ncall ButtonsCtrl ClickPlay\nwait 0.9");
			Assert.True(GameObject.Find("Bank"));
			Assert.Equal(0f, Fresh.Get<Image>("ButtonA").alpha);
			Fresh.Play("wait 0.2");
			Assert.False(GameObject.Find("Bank"));
			Assert.True(GameObject.Find("BankExploded"));
			Assert.True(GameObject.Find("Explosion"));
			Assert.Equal(1f, Fresh.Get<Image>("ButtonA").alpha);
			Assert.False(GameObject.Find("Player"));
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
			Assert.Equal(car.x - 5, camera.x, 1.5f);
			Assert.Equal(car.z - 5, camera.z, 1.5f);
			Assert.True(camera.y > height + 1);
		});
	}

	[Fact]
	public void Job5_DrivingLaunchesSteersJumpsAndFallsOff() {
		Fresh.Run(() => {
			Host.Start();
			Fresh.Play("wait 3.2\ncall ButtonsCtrl ClickPlay\nwait 2.1");
			Assert.True(Position("Player").y > CharacterController.RestHeight);
			Fresh.Play("wait 2");
			Assert.Equal(CharacterController.RestHeight, Position("Player").y);
			float heading = GameObject.Find("Player").transform.eulerAngles.y;
			Fresh.Play("touch 600 240\nwait 0.3");
			Assert.Equal(1, VirtualButtons.HORIZONTAL);
			Assert.True(Mathf.Repeat(GameObject.Find("Player").transform.eulerAngles.y - heading, 360) is > 1 and < 180);
			heading = GameObject.Find("Player").transform.eulerAngles.y;
			Fresh.Play("touch 100 240\nwait 0.3");
			Assert.True(Mathf.Repeat(heading - GameObject.Find("Player").transform.eulerAngles.y, 360) is > 1 and < 180);
			Fresh.Play("release\nwait 0.1");
			Assert.Equal(0, VirtualButtons.HORIZONTAL);
			Assert.Matches(@"^00:0\d:0\d\d$", Fresh.Get<Text>("Timer").text);
			Fresh.Play("jump\nwait 0.1");
			Assert.True(Position("Player").y > CharacterController.RestHeight);
			Fresh.Play("wait 2\nground off\nwait 0.5");
			Assert.Equal(GameVar.LOSE_FALL, GameVar.loseReason);
			Fresh.Play("wait 3");
			Assert.NotEqual("", GameVar.gameStatus);
		});
	}

	[Fact]
	public void Job6_PadsAndSurvivalUnlockAchievements() {
		Fresh.Run(() => {
			Fresh.InPlay();
			Fresh.Play("wait 1.5\ncontact Player TurboPad\nwait 1\ncontact Player TurboPad\nwait 3.5");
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
	public void Job7_CopsWakeChaseAreKnockedBackThenExplodeAndRespawn() {
		Fresh.Run(() => {
			Fresh.InPlay();
			Vector3 start = Position("Cop1");
			Fresh.Play("wait 1");
			Assert.Equal(start, Position("Cop1"));
			Assert.True(Nears("Cop1", "Player", "contact CopActivator1 Player\nwait 1"));
			Assert.False(GameObject.Find("CopActivator1"));
			Assert.True(Fresh.Get<AudioSource>("Cop1").isPlaying);
			CopController cop = Fresh.Get<CopController>("Cop1");
			Fresh.Play("hit Cop1 Wall");
			Assert.Equal(0, cop.lives);
			Assert.False(GameObject.Find("CopThrown(Clone)"));
			Fresh.Play("hit Cop1 Wall\nwait 0.1");
			Assert.Equal(-1, cop.lives);
			Assert.False(cop.characterDrive.activeSelf);
			Assert.True(GameObject.Find("CopThrown(Clone)"));
			Fresh.Play("wait 6");
			Assert.Equal(start, Position("Cop1"));
			Assert.Equal(1, cop.lives);
			Assert.True(cop.characterDrive.activeSelf);
			Assert.True(GameObject.Find("CopActivator1"));
			Assert.False(Social.progress.ContainsKey(GameVar.listAchievements[7]));
			Fresh.Play("hit Cop1 Cop2");
			Assert.True(Social.progress.ContainsKey(GameVar.listAchievements[7]));
		});
	}

	[Fact]
	public void Job8_TrafficFollowsItsFlagsInOrderAndLoopsAndLeavesWhenItFallsOff() {
		Fresh.Run(() => {
			Fresh.InPlay();
			CarHuman car = Fresh.Get<CarHuman>("Car1");
			// A flag out of order changes nothing.
			Assert.True(Nears("Car1", "CarFlag0", "contact Car1 CarFlag1\nwait 1"));
			Assert.Equal(0, Fresh.Field(car, "currentNode"));
			Fresh.Play("contact Car1 CarFlag0");
			Assert.Equal(1, Fresh.Field(car, "currentNode"));
			Assert.True(Nears("Car1", "CarFlag1", "wait 5"));
			Fresh.Play("contact Car1 CarFlag1");
			Assert.Equal(0, Fresh.Field(car, "currentNode"));
			Fresh.Play("ground off\nwait 3");
			Assert.False(GameObject.Find("Car1"));
		});
	}

	[Fact]
	public void Job9_CoptersComeInOnTimeClimbChaseShootAndFlyHome() {
		Fresh.Run(() => {
			Fresh.InPlay();
			Fresh.Play("wait 6.5");
			Assert.False(GameObject.Find("Copter2"));
			Fresh.Play("wait 0.5");
			Assert.True(GameObject.Find("Copter1"));
			Fresh.Play("contact CopterActivator1 Player\nwait 3");
			Assert.Equal(4.7f, Position("Copter1").y, 0.01f);
			Assert.True(GameObject.Find("Bullet(Clone)"));
			Assert.True(Nears("Copter1", "Player", "wait 2"));
			Fresh.Play("wait 3");
			Assert.True(Nears("Copter1", () => new Vector3(-20, 0, 40), "wait 3"));
			Assert.Equal("", GameVar.gameStatus);
			// Out of fuel it shoots no more; a shot that reaches the player is fatal.
			Assert.False(GameObject.Find("Bullet(Clone)"));
			Object.Instantiate(Fresh.Get<CopterController>("Copter1").bulletPrefab, Position("Copter1"), Quaternion.identity);
			Fresh.Play("contact Bullet(Clone) Player");
			Assert.Equal(GameVar.LOSEGAME, GameVar.gameStatus);
			Assert.Equal(GameVar.LOSE_CRASH, GameVar.loseReason);
			Assert.True(GameObject.Find("BulletHit(Clone)"));
		});
	}
}
