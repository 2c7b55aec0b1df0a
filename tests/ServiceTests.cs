/*
 * Checks the game through its normal start with Host.Start: persisted settings, record and
 * achievements, volumes, banner and interstitial ads, purchases, language and small scene effects.
 * Several tests call Fresh.Run two or three times over one temporary folder, so each later start
 * reads what the earlier one saved. The scripts wait 3.2 s after Host.Start or a retry before
 * checking anything.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServiceTests {

	[Fact]
	public void SettingsRecordAndAchievementsSurviveARestartThroughTheStart() {
		string folder = Directory.CreateTempSubdirectory("minichase").FullName;
		Fresh.Run(() => {
			// Turns sound and music off and recording on before play starts.
			Fresh.InPlay("call Sound ClickSound\ncall Sound ClickMusic\ncall ButtonsCtrl ClickRecord");
			// A 6 s run, a crash, the 4 s until the video offer, then declining it, so the record
			// and achievement 0 exist before the next start.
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
			// The menu buttons follow the restored settings: the sound-on button is hidden and the
			// music-off one shown.
			Assert.False(GameObject.Find("BtSoundOn"));
			Assert.True(GameObject.Find("BtMusicOff"));
			// A corrupt save is refused, and the game starts with its defaults.
			File.WriteAllText(Application.persistentDataPath + "/minichase.dat", "not a save");
		}, folder);
		Fresh.Run(() => {
			Host.Start();
			Engine.Run(3.2f);
			// Exactly one error is expected, the refusal of the text file.
			Assert.IsAssignableFrom<System.Runtime.Serialization.SerializationException>(Assert.Single(Engine.errors));
			Assert.True(GameVar.SndActive);
			Assert.True(GameObject.Find("MainMenu"));
			Assert.True(Screen.autorotateToLandscapeLeft);
			// The refused file is closed, so Play's save replaces it.
			Engine.errors.Clear();
			Fresh.Play("call ButtonsCtrl ClickPlay");
		}, folder);
	}

	[Fact]
	public void SoundAndMusicTogglesSetTheVolumes() {
		Fresh.Run(() => {
			Host.Start();
			Fresh.Play("wait 3.2\ncall Sound ClickMusic");
			// Each ClickMusic toggles the loop between volume 0 and 0.7.
			Assert.Equal(0f, GameVar.musicLoop.volume);
			Fresh.Play("call Sound ClickMusic");
			Assert.Equal(0.7f, GameVar.musicLoop.volume);
			Fresh.Play("call Sound ClickSound\ncall ButtonsCtrl ClickPlay\nwait 3.1");
			PlayerController player = PlayerController.CurrentPlayer.GetComponent<PlayerController>();
			Assert.Equal(0f, player.sfxMotor.volume);
			// SoundChecker sets a volume once, at start.
			Assert.Equal(0.5f, Fresh.Get<AudioSource>("Car1").volume);
			Fresh.Play("call ButtonsCtrl ClickRetry\nwait 3.2");
			// After the retry the Car1 volume is set again and now follows the sound-off setting.
			Assert.Equal(0f, Fresh.Get<AudioSource>("Car1").volume);
			player = PlayerController.CurrentPlayer.GetComponent<PlayerController>();
			Fresh.Play("call ButtonsCtrl ClickPause");
			Assert.Equal(0f, Fresh.Get<AudioSource>("ButtonsCtrl").volume);
		});
	}

	[Fact]
	public void AdsCacheShowOnScheduleHideInPlayAndGoWithNoAds() {
		Fresh.Run(() => {
			Host.Start();
			Fresh.Play("wait 3.2");
			iADSBanner banner = Fresh.Get<iADSBanner>("Banner");
			GoogleMobileAds.Api.BannerView view = (GoogleMobileAds.Api.BannerView)Fresh.Field(banner, "bannerView");
			// The banner is shown in the menu and is already cached at start.
			Assert.True(view.isShown);
			Assert.True(iADS.bannerReady);
			Fresh.Play("call ButtonsCtrl ClickPlay\nwait 3.1");
			// It hides during play, returns after the crash and hides again once the video offer
			// appears 4 s later.
			Assert.False(view.isShown);
			Fresh.Play("wait 4.5\nhit Player Wall\nwait 0.1");
			Assert.True(view.isShown);
			Fresh.Play("wait 4");
			Assert.True(GameObject.Find("VideoReward"));
			Assert.False(view.isShown);
			// The next run crashes before the offer's 4 s: the Busted screen with the banner and the interstitial.
			Fresh.Play("call ButtonsCtrl ClickRetry\nwait 3.2\nwait 1\nhit Player Wall\nwait 5");
			// The retry built a new Banner, so its view is read again.
			view = (GoogleMobileAds.Api.BannerView)Fresh.Field(Fresh.Get<iADSBanner>("Banner"), "bannerView");
			Assert.True(GameObject.Find("Busted"));
			Assert.True(view.isShown);
			Assert.Equal(1, ChartboostSDK.Chartboost.interstitialsShown);
			GameVar.NO_ADS = true;
			// Within 0.1 s of NO_ADS being set, the Ads object is gone and the banner view
			// destroyed; a retry does not bring them back.
			Fresh.Play("wait 0.1");
			Assert.False(GameObject.Find("Ads"));
			Assert.True(view.destroyed);
			Fresh.Play("call ButtonsCtrl ClickRetry\nwait 0.1");
			Assert.False(GameObject.Find("Ads"));
			Assert.False(GameObject.Find("Banner"));
		});
	}

	[Fact]
	public void PurchasesAnswerUnpaidAndOnlyATestPays() {
		string folder = Directory.CreateTempSubdirectory("minichase").FullName;
		Fresh.Run(() => {
			Host.Start();
			Fresh.Play("wait 3.2");
			Assert.True(GameObject.Find("BtRestore"));
			Fresh.Play("call ButtonsCtrl ClickRemoveAds");
			// Both Restore and Remove Ads answer with an Unpaid message in the output, and no
			// PleaseWait screen is left open.
			Assert.Contains("Unpaid", Fresh.Output("call ButtonsCtrl ClickRestore\ncall ButtonsCtrl ClickRemoveAds"));
			Assert.False(GameObject.Find("PleaseWait"));
			Assert.False(GameVar.NO_ADS);
			// After a reload the purchase still reaches the buttons of the scene now loaded.
			Fresh.Play("call ButtonsCtrl ClickRetry\nwait 0.1");
			Assert.True(InApps.instance2.BtRemoveADS.activeSelf);
			// Owning the first SKU is what pays: NO_ADS turns on, the reloaded scene's remove-ads
			// button hides and PurchaseCompleted shows.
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
			// After a restart NO_ADS is still on, and the remove-ads, ads and restore objects are
			// absent.
			Assert.True(GameVar.NO_ADS);
			Assert.False(GameObject.Find("BtRemoveAds"));
			Assert.False(GameObject.Find("Ads"));
			Assert.False(GameObject.Find("BtRestore"));
		}, folder);
	}

	[Fact]
	public void TextsTakeThePlayersLanguage() {
		// LANG is saved here and restored in finally so that later tests keep their language.
		string lang = Environment.GetEnvironmentVariable("LANG");
		try {
			Environment.SetEnvironmentVariable("LANG", "es_ES.UTF-8");
			Fresh.Run(() => {
				Fresh.InPlay();
				// es_ES maps to index 4, which picks the headline from each BustedCtrl list and
				// the Spanish share openings.
				Assert.Equal(4, Languages.current);
				Fresh.Play("wait 1\nhit Player Wall\nwait 5");
				BustedCtrl busted = Fresh.Get<BustedCtrl>("Busted");
				Assert.Contains(Fresh.Get<Text>("Headline").text, new[] { busted.TxtBusted[4], busted.TxtDoomed[4], busted.TxtFailed[4], busted.TxtUnderArrest[4] });
				Fresh.Play("call ButtonsCtrl ShareTwitter");
				Assert.Contains(new[] { "Escapé", "Mi huida", "Atrapado", "Nuevo" }, start => SPShareUtility.sharedText.StartsWith(start));
			});
			Environment.SetEnvironmentVariable("LANG", "zh_CN.UTF-8");
			Fresh.Run(() => {
				Host.Start();
				Fresh.Play("wait 3.2");
				Text title = Fresh.Get<Text>("Title");
				// zh_CN takes index 12 for the title text, the simhei font at size 12 and the logo
				// 12 sprite.
				Assert.Equal(Fresh.Get<LangTXT>("Title").txtList[12], title.text);
				Assert.Equal("simhei", title.font.name);
				Assert.Equal(12, title.fontSize);
				Assert.Equal("logo 12", Fresh.Get<Image>("Logo").sprite.name);
			});
			Environment.SetEnvironmentVariable("LANG", "ja_JP.UTF-8");
			Fresh.Run(() => {
				Host.Start();
				Fresh.Play("wait 3.2");
				Assert.Equal(0, Languages.current);
				Assert.Equal("MINI CHASE", Fresh.Get<Text>("Title").text);
			});
		} finally {
			Environment.SetEnvironmentVariable("LANG", lang);
		}
	}

	[Fact]
	public void SmallPartsDoWhatTheySay() {
		Fresh.Run(() => {
			Fresh.InPlay();
			Fresh.Play("wait 0.5");
			Vector3 car = PlayerController.CurrentPlayer.transform.position;
			Transform shadow = GameObject.Find("Shadow").transform;
			// The shadow stays at the car's z, at height 0.02.
			Assert.Equal(car.z, shadow.position.z, 0.01f);
			Assert.Equal(0.02f, shadow.position.y, 0.001f);
			Transform lives = GameObject.Find("Lives").transform;
			Assert.Equal(2.3f, lives.position.y, 0.01f);
			Assert.Equal(car.z, lives.position.z, 1f);
			Assert.Equal("Score: 0", Fresh.Get<Text>("Score").text);
			Scoring.score = 12;
			// With frames of 1/30 s the counter reads 30.00.
			Assert.Equal("30.00 FPS", Fresh.Get<Text>("FPS").text);
			float coin = GameObject.Find("Coin").transform.eulerAngles.y;
			float oil = GameObject.Find("Oil").transform.eulerAngles.z;
			float diamond = GameObject.Find("Diamond").transform.eulerAngles.z;
			Fresh.Play("wait 1\njump\nwait 0.4");
			Assert.Equal("Score: 12", Fresh.Get<Text>("Score").text);
			// Over 43 frames of 1/30 s the coin turns 50 × 43 / 30 ≈ 71.7°; Repeat wraps each
			// difference into 0 to 360, and the +180/−180 shift keeps the oil's −70°/s turn of
			// about −100.3° negative.
			Assert.Equal(50 * 43 / 30f, Mathf.Repeat(GameObject.Find("Coin").transform.eulerAngles.y - coin, 360), 1f);
			Assert.Equal(-70 * 43 / 30f, Mathf.Repeat(GameObject.Find("Oil").transform.eulerAngles.z - oil + 180, 360) - 180, 1f);
			Assert.Equal(50 * 43 / 30f, Mathf.Repeat(GameObject.Find("Diamond").transform.eulerAngles.z - diamond, 360), 1f);
			Assert.True(GameObject.Find("ShadowSprite"));
			Fresh.Play("wait 3");
			// The bank's explosion is switched off by KillGO after its 2 s; exhaust and crash effects remove themselves.
			Assert.False(GameObject.Find("Explosion"));
			Fresh.Play("contact Player TurboPad\nwait 0.1");
			// A turbo pad contact spawns a Turbo clone that is gone within 4 s; a wall hit spawns
			// a Pow clone gone within 2 s.
			Assert.True(GameObject.Find("Turbo(Clone)"));
			Fresh.Play("wait 4");
			Assert.False(GameObject.Find("Turbo(Clone)"));
			Fresh.Play("hit Player Wall\nwait 0.1");
			Assert.True(GameObject.Find("Pow(Clone)"));
			Fresh.Play("wait 2");
			Assert.False(GameObject.Find("Pow(Clone)"));
			// The shadow shows while there is ground below the car.
			Assert.True(GameObject.Find("ShadowSprite"));
			Fresh.Play("call ButtonsCtrl ClickRetry\nwait 4\nground off\nwait 0.5");
			// With the ground switched off under the car, the shadow sprite is hidden.
			Assert.False(GameObject.Find("ShadowSprite"));
		});
	}
}
