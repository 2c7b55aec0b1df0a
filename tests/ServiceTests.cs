using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServiceTests {

	[Fact]
	public void Job2_SettingsRecordAndAchievementsSurviveARestartThroughTheStart() {
		string folder = Directory.CreateTempSubdirectory("minichase").FullName;
		Fresh.Run(() => {
			Fresh.InPlay("call Sound ClickSound\ncall Sound ClickMusic\ncall ButtonsCtrl ClickRecord");
			Fresh.Play("wait 6\nhit Player Wall\nwait 4\ncall ButtonsCtrl IgnoreVideo\nwait 0.1");
			Assert.True(GameVar.achievements[0]);
		}, folder);
		Fresh.Run(() => {
			Host.Start();
			Fresh.Play("wait 3.2");
			Assert.False(GameVar.SndActive);
			Assert.False(GameVar.MusicActive);
			Assert.True(GameVar.recordingEnabled);
			Assert.Equal(1, GameVar.replayCont);
			Assert.True(GameVar.r_secs_int >= 5);
			Assert.True(GameVar.achievements[0]);
			Assert.False(GameObject.Find("BtSoundOn"));
			Assert.True(GameObject.Find("BtMusicOff"));
			// A corrupt save is refused, and the game starts with its defaults.
			File.WriteAllText(Application.persistentDataPath + "/minichase.dat", "not a save");
		}, folder);
		Fresh.Run(() => {
			Host.Start();
			Engine.Run(3.2f);
			Assert.IsAssignableFrom<System.Runtime.Serialization.SerializationException>(Assert.Single(Engine.errors));
			Assert.True(GameVar.SndActive);
			Assert.True(GameObject.Find("MainMenu"));
		}, folder);
	}

	[Fact]
	public void Job14_SoundAndMusicTogglesSetTheVolumes() {
		Fresh.Run(() => {
			Host.Start();
			Fresh.Play("wait 3.2\ncall Sound ClickMusic");
			Assert.Equal(0f, GameVar.musicLoop.volume);
			Fresh.Play("call Sound ClickMusic");
			Assert.Equal(0.7f, GameVar.musicLoop.volume);
			Fresh.Play("call Sound ClickSound\ncall ButtonsCtrl ClickPlay\nwait 3.1");
			PlayerController player = PlayerController.CurrentPlayer.GetComponent<PlayerController>();
			Assert.Equal(0f, player.sfxMotor.volume);
			// SoundChecker sets a volume once, at start.
			Assert.Equal(0.5f, Fresh.Get<AudioSource>("Car1").volume);
			Fresh.Play("call ButtonsCtrl ClickRetry\nwait 3.2");
			Assert.Equal(0f, Fresh.Get<AudioSource>("Car1").volume);
			player = PlayerController.CurrentPlayer.GetComponent<PlayerController>();
			Fresh.Play("call ButtonsCtrl ClickPause");
			Assert.Equal(0f, Fresh.Get<AudioSource>("ButtonsCtrl").volume);
		});
	}

	[Fact]
	public void Job15_AdsCacheShowOnScheduleHideInPlayAndGoWithNoAds() {
		Fresh.Run(() => {
			Host.Start();
			Fresh.Play("wait 3.2");
			iADSBanner banner = Fresh.Get<iADSBanner>("Banner");
			GoogleMobileAds.Api.BannerView view = (GoogleMobileAds.Api.BannerView)Fresh.Field(banner, "bannerView");
			Assert.True(view.isShown);
			Assert.True(iADS.bannerReady);
			Fresh.Play("call ButtonsCtrl ClickPlay\nwait 3.1");
			Assert.False(view.isShown);
			Fresh.Play("wait 4.5\nhit Player Wall\nwait 0.1");
			Assert.True(view.isShown);
			Fresh.Play("wait 4");
			Assert.True(GameObject.Find("VideoReward"));
			Assert.False(view.isShown);
			// The next run crashes before the offer's 4 s: the Busted screen with the banner and the interstitial.
			Fresh.Play("call ButtonsCtrl ClickRetry\nwait 3.2\nwait 1\nhit Player Wall\nwait 5");
			view = (GoogleMobileAds.Api.BannerView)Fresh.Field(Fresh.Get<iADSBanner>("Banner"), "bannerView");
			Assert.True(GameObject.Find("Busted"));
			Assert.True(view.isShown);
			Assert.Equal(1, ChartboostSDK.Chartboost.interstitialsShown);
			GameVar.NO_ADS = true;
			Fresh.Play("wait 0.1");
			Assert.False(GameObject.Find("Ads"));
			Assert.True(view.destroyed);
			Fresh.Play("call ButtonsCtrl ClickRetry\nwait 0.1");
			Assert.False(GameObject.Find("Ads"));
			Assert.False(GameObject.Find("Banner"));
		});
	}

	[Fact]
	public void Job16_PurchasesAnswerUnpaidAndOnlyATestPays() {
		string folder = Directory.CreateTempSubdirectory("minichase").FullName;
		Fresh.Run(() => {
			Host.Start();
			Fresh.Play("wait 3.2");
			Assert.True(GameObject.Find("BtRestore"));
			Fresh.Play("call ButtonsCtrl ClickRemoveAds");
			Assert.Contains("Unpaid", Fresh.Output("call ButtonsCtrl ClickRestore\ncall ButtonsCtrl ClickRemoveAds"));
			Assert.False(GameObject.Find("PleaseWait"));
			Assert.False(GameVar.NO_ADS);
			// After a reload the purchase still reaches the buttons of the scene now loaded.
			Fresh.Play("call ButtonsCtrl ClickRetry\nwait 0.1");
			Assert.True(InApps.instance2.BtRemoveADS.activeSelf);
			GoogleIAB.Own(InApps.instance.ListSkus[0]);
			Assert.Empty(Engine.errors);
			Assert.True(GameVar.NO_ADS);
			Assert.False(InApps.instance2.BtRemoveADS.activeSelf);
			Assert.True(GameObject.Find("PurchaseCompleted"));
			Assert.False(GameObject.Find("PleaseWait"));
		}, folder);
		Fresh.Run(() => {
			Host.Start();
			Fresh.Play("wait 3.2");
			Assert.True(GameVar.NO_ADS);
			Assert.False(GameObject.Find("BtRemoveAds"));
			Assert.False(GameObject.Find("Ads"));
			Assert.False(GameObject.Find("BtRestore"));
		}, folder);
	}
}
