/*
 * Wires the menu, HUD, pause and end-screen buttons. Start uses GameVar.firstTimeMenu to open on
 * the main menu only the first time; later loads, such as the scene reload from ClickRetry, go
 * straight to the game camera and HUD. Most handlers pass clickSND through GameVar.CheckSFXVol
 * before playing it, then toggle panels or hand off to GameVar, iADS, InApps, Everyplay or
 * Chartboost. Pause state lives in GameVar.isPaused and GameVar.gameStatus, and Update makes the
 * pause button follow gameStatus every frame.
 */
using UnityEngine;

public class ButtonsCtrl : MonoBehaviour
{
    /// <summary>
    /// Fetched from this object in Start; every handler that plays the click sound relies on it.
    /// </summary>
    private AudioSource clickSND;
    public GameObject MainMenu;
    public GameObject HUDGame;
    public GameObject Pause;
    public Camera CameraMenu;
    public Camera CameraGame;
    public GameObject PauseBt;
    public UnityEngine.UI.Text RecText;
    public UnityEngine.UI.Text RecTextPause;
    public GameObject ContainerBusted;
    public GameObject ContainerAlert;
    public GameObject VideoReward;
    public GameObject BustedMenu;

    // Use this for initialization
    void Start()
    {
        clickSND = GetComponent<AudioSource>();
        // firstTimeMenu is cleared here, so later Starts take the else branch unless it is set
        // again.
        if (GameVar.firstTimeMenu)
        {
			GameVar.LogScreen("Main Screen");
            GameVar.PlayMusicMenu();
            GameVar.firstTimeMenu = false;
            MainMenu.SetActive(true);
            HUDGame.SetActive(false);
            CameraMenu.gameObject.SetActive(true);
            CameraGame.gameObject.SetActive(false);
        }
        else
        {
			GameVar.LogScreen("Game Screen");
            MainMenu.SetActive(false);
            HUDGame.SetActive(true);
            CameraMenu.gameObject.SetActive(false);
            CameraGame.gameObject.SetActive(true);
        }
    }
   
    void Update()
    {
        // gameStatus is non-empty during the intro ("Intro", set by CameraFollow) and after a
        // loss, so the pause button shows only during play.
        if (GameVar.gameStatus != string.Empty)
        {
            PauseBt.SetActive(false);
        }
        else
        {
            PauseBt.SetActive(true);
        }
    }

    /// <summary>
    /// Declining the reward video hides its panel, sets isShowingBusted and opens the busted menu.
    /// </summary>
    public void IgnoreVideo()
    {
        GameVar.CheckSFXVol(clickSND);
        clickSND.Play();
        VideoReward.SetActive(false);
        PlayerController.isShowingBusted = true;
        BustedMenu.SetActive(true);
    }

    /// <summary>
    /// This only hides the panel and starts the video; BustedMenu is not opened here.
    /// </summary>
    public void WatchVideo() {
        Debug.Log("User will watch video");
        GameVar.CheckSFXVol(clickSND);
        clickSND.Play();
        VideoReward.SetActive(false);
        iADS.PlayVideo();

    }
	public void ClickRestore()
	{
		Debug.Log("Click Restore");
		GameVar.CheckSFXVol(clickSND);
		clickSND.Play();
		InApps.RestorePurchase();
	}

	public void ClickMoreGames() {
		Debug.Log("Click More Games");
		GameVar.CheckSFXVol(clickSND);
		clickSND.Play();
		ChartboostSDK.Chartboost.showMoreApps(ChartboostSDK.CBLocation.Default);
	}
    public void ClickAlert()
    {
        GameVar.CheckSFXVol(clickSND);
        clickSND.Play();
        ContainerAlert.SetActive(false);
        ContainerBusted.SetActive(true);
    }
    /// <summary>
    /// Unlike most handlers, this one plays no click sound before opening the Everyplay sharing
    /// dialog.
    /// </summary>
    public void ClickReplay()
    {
        Everyplay.ShowSharingModal();       
    }

    public void ClickRemoveAds()
    {
        InApps.BuyRemoveAds();
    }

    public void ClickEscapeFast()
    {
        Application.OpenURL("market://details?id=com.prilara.escapefast");
    }
    public void ShareFacebook()
    {
        GameVar.CheckSFXVol(clickSND);
        clickSND.Play();
        GameVar.PostFacebook();
    }
    public void ShareTwitter()
    {
        GameVar.CheckSFXVol(clickSND);
        clickSND.Play();
        GameVar.PostTwitter();
    }
    public void FollowFacebook()
    {
        GameVar.CheckSFXVol(clickSND);
        clickSND.Play();
        // Opens the app link first, then the web page when no more than one second of real time
        // has passed.
        float t = Time.realtimeSinceStartup;
        Application.OpenURL("fb://page/100000000000000");
        if (Time.realtimeSinceStartup - t <= 1f)
        {
            Application.OpenURL("https://facebook.com/PrilaraStudios");
        }
    }
    /// <summary>
    /// Uses the same app-link-then-web fallback as FollowFacebook.
    /// </summary>
    public void FollowTwitter()
    {
        GameVar.CheckSFXVol(clickSND);
        clickSND.Play();
        float t = Time.realtimeSinceStartup;
        Application.OpenURL("twitter:///user?screen_name=roshkastudios");
        if(Time.realtimeSinceStartup - t <= 1f)
        {
            Application.OpenURL("http://twitter.com/PrilaraStudios");
        }
    }
    public void ClickAchievements()
    {
        GameVar.CheckSFXVol(clickSND);
        clickSND.Play();
        GameVar.ShowAchievements();
    }

    public void ClickLeaderboards()
    {
        GameVar.CheckSFXVol(clickSND);
        clickSND.Play();
        GameVar.ShowLeaderboards();
    }

    public void ClickPlay()
    {
        GameVar.CheckSFXVol(clickSND);
        clickSND.Play();
        // Reset clears the run state before the HUD and game camera are switched on in this scene.
        // replayCont is counted and saved here and in ClickRetry, and the end screen uses it for
        // achievement 8.
        GameVar.Reset();
        GameVar.isPaused = false;
        GameVar.isRetry = false;
        MainMenu.SetActive(false);
        HUDGame.SetActive(true);
        CameraMenu.gameObject.SetActive(false);
        CameraGame.gameObject.SetActive(true);
        GameVar.replayCont++;
        GameVar.Save();
		GameVar.LogScreen("Game Screen");
    }
    /// <summary>
    /// Retry reloads the minicity scene instead of switching panels. Because firstTimeMenu is
    /// already false, Start then opens straight on the game. isRetry is set true here and false in
    /// ClickPlay.
    /// </summary>
    public void ClickRetry()
    {
        GameVar.CheckSFXVol(clickSND);
        clickSND.Play();
        GameVar.Reset();
        GameVar.isPaused = false;
        GameVar.isRetry = true;
        // The ad is reloaded only while iADS reports ads are showing.
        if (iADS.isShowingAds)
        {
            iADS.ReloadAD();
        }
        GameVar.replayCont++;
        GameVar.Save();
        Application.LoadLevel("minicity");
    }

    public void ClickRecord()
    {
        GameVar.CheckSFXVol(clickSND);
        clickSND.Play();
        // Turning recording on also swaps the busted panel for ContainerAlert, which ClickAlert
        // swaps back; turning it off shows no alert. Recording itself starts in CameraFollow.Start
        // on the next run.
        if (GameVar.recordingEnabled)
        {
            GameVar.recordingEnabled = false;
            RecText.text = "RECORDING OFF";
        }
        else
        {
            GameVar.recordingEnabled = true;
            RecText.text = "RECORDING ON";
			ContainerAlert.SetActive(true);
			ContainerBusted.SetActive(false);
        }
    }

    /// <summary>
    /// Same toggle, but it updates the pause panel's label and shows no alert.
    /// </summary>
    public void ClickRecordPause()
    {
        GameVar.CheckSFXVol(clickSND);
        clickSND.Play();
        if (GameVar.recordingEnabled)
        {
            GameVar.recordingEnabled = false;
            RecTextPause.text = "RECORDING OFF";
        }
        else
        {
            GameVar.recordingEnabled = true;
            RecTextPause.text = "RECORDING ON";
        }
    }

    public void ClickContinue()
    {
		GameVar.LogScreen("Game Screen");
        GameVar.CheckSFXVol(clickSND);
        clickSND.Play();
        GameVar.isPaused = false;
        HUDGame.SetActive(true);
        Pause.SetActive(false);
        Everyplay.ResumeRecording();
        // After a loss the time scale may be below 1; continuing then restores normal speed and
        // music pitch.
        if (GameVar.gameStatus == GameVar.LOSEGAME && Time.timeScale < 1f)
        {
            Time.timeScale = 1f;
            GameVar.musicLoop.pitch = 1f;
        }
        GameVar.Save();
    }

    public void ClickPause()
    {
        // Pausing is allowed only while gameStatus is empty, matching when Update shows the
        // button. The Everyplay recording paused here is resumed in ClickContinue.
        if (GameVar.gameStatus == string.Empty)
        {
			GameVar.LogScreen("Pause Screen");
            Everyplay.PauseRecording();
            GameVar.CheckSFXVol(clickSND);
            clickSND.Play();
            GameVar.isPaused = true;
            HUDGame.SetActive(false);
            Pause.SetActive(true);
        }
    }
}
