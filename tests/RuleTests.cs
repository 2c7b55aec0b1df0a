/*
 * Checks the game's core rules by driving a running game. Each test starts it with Fresh.Run and
 * Fresh.InPlay and seeds static GameVar, PlayerController or iADS state. It then advances time
 * with Engine.Frame, Engine.Run or scripted Fresh.Play lines and reads the results back from those
 * statics and the scene.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules that play rests on, each through the running game.</summary>
public class RuleTests {

	/// <summary>
	/// Looks the controller up through the static CurrentPlayer on every call instead of keeping a
	/// reference.
	/// </summary>
	static PlayerController Player() {
		return PlayerController.CurrentPlayer.GetComponent<PlayerController>();
	}

	[Fact]
	public void TimerCarriesAtAHundredthsAndSixtySecondsAndPads() {
		Fresh.Run(() => {
			Fresh.InPlay();
			GameVar.minutes_int = 9;
			GameVar.secs_int = 59;
			GameVar.mili_int = 98;
			// At 30 fps one frame adds 3 to mili_int: 98 + 3 passes 100 and carries into 60
			// seconds, which in turn carries into 10 minutes.
			Engine.Frame();
			Assert.Equal("10:00:000", Player().timerGUI.text);
			GameVar.minutes_int = 0;
			GameVar.secs_int = 7;
			GameVar.mili_int = 2;
			Engine.Frame();
			// Between 2 and 5 is the same single frame of 3, and the value is padded to three
			// digits.
			Assert.Equal("00:07:005", Player().timerGUI.text);
			// Fourteen more frames add 14 × 3 = 42, so 5 becomes 47.
			Engine.Run(14 / 30f);
			Assert.Equal("00:07:047", Player().timerGUI.text);
		});
	}

	[Fact]
	public void WithLivesLeftHitsCostALifeAtMostOncePerSecondAndFloorIsNoHit() {
		Fresh.Run(() => {
			Fresh.InPlay();
			PlayerController.lives = 3;
			Fresh.Play("hit Player Floor");
			Assert.Equal(3, PlayerController.lives);
			// Two direct ApplyDamage calls and a wall hit at the same moment together cost only
			// one life.
			Player().ApplyDamage();
			Player().ApplyDamage();
			Fresh.Play("hit Player Wall");
			Assert.Equal(2, PlayerController.lives);
			Fresh.Play("wait 1\nhit Player Wall");
			Assert.Equal(1, PlayerController.lives);
			Assert.Equal("", GameVar.gameStatus);
			// At 0 the next hit is fatal.
			Fresh.Play("wait 1\nhit Player Wall\nhit Player Wall");
			Assert.Equal(GameVar.LOSEGAME, GameVar.gameStatus);
			// A fatal crash is followed by no other: lives is -1.
			Player().ApplyDamage();
			Assert.Equal(-1, PlayerController.lives);
			Assert.Equal(GameVar.LOSE_CRASH, GameVar.loseReason);
		});
	}

	[Fact]
	public void TheVideoIsOfferedOnlyAfterFourSecondsAndWhenOneIsReady() {
		Fresh.Run(() => {
			Fresh.InPlay();
			// This run crashes at 3 s, before the offer's four seconds, so it ends on Busted.
			Fresh.Play("wait 3\nhit Player Wall\nwait 6");
			Assert.True(GameObject.Find("Busted"));
			// The second run lasts 5 s but, with nofill on, no video is ready to offer.
			Fresh.Play("call ButtonsCtrl ClickRetry\nwait 3.2\nnofill on\nwait 5\nhit Player Wall\nwait 6");
			Assert.True(GameObject.Find("Busted"));
			Assert.False(GameObject.Find("VideoReward"));
		});
	}

	[Fact]
	public void AShorterRunKeepsTheRecord() {
		Fresh.Run(() => {
			Fresh.InPlay();
			GameVar.r_minutes_int = 1;
			// The 4.5 s run passes four seconds, so the video offer must be declined with
			// IgnoreVideo before the record screen is read.
			Fresh.Play("wait 4.5\nhit Player Wall\nwait 4\ncall ButtonsCtrl IgnoreVideo\nwait 1.1");
			Assert.Equal("01:00:000", Fresh.Get<UnityEngine.UI.Text>("Record").text);
			Assert.Equal(0, GameVar.r_secs_int);
		});
	}

	[Fact]
	public void InterstitialsFollowTheTwoToFourLoadsSchedule() {
		Fresh.Run(() => {
			Fresh.InPlay();
			Assert.Equal(2, iADS.nextAdShow);
			Assert.True(iADS.bannerReady);
			iADS.ShowAD();
			Assert.Equal(1, ChartboostSDK.Chartboost.interstitialsShown);
			Assert.InRange(iADS.nextAdShow, 2, 4);
			Assert.Equal(0, iADS.bannerCont);
			iADS.ReloadAD();
			// Pinning the random draw to 4 makes the next cache point known.
			iADS.nextAdShow = 4;
			// Two loads later the count is 2: 2 + 1 is short of 4, so nothing is cached yet.
			Fresh.Play("call ButtonsCtrl ClickRetry\nwait 0.1\ncall ButtonsCtrl ClickRetry\nwait 0.1");
			Assert.Equal(2, iADS.bannerCont);
			Assert.False(iADS.bannerReady);
			Fresh.Play("call ButtonsCtrl ClickRetry\nwait 0.1");
			Assert.True(iADS.bannerReady);
			GameVar.NO_ADS = true;
			iADS.ShowAD();
			Assert.Equal(1, ChartboostSDK.Chartboost.interstitialsShown);
		});
	}
}
