/*
 * Builds the end-of-run screen. On Start it sets up the recording and share buttons from Everyplay
 * support and picks a random heading and share message. It also updates the best time when the run
 * beats it, then submits the score and saves. Update stops the Everyplay recording after one
 * second and redraws the times. It also shows a flagged banner ad once its delay runs out and
 * steps the pos counter through Message. TextTime turns the GameVar minute, second and hundredth
 * counters into padded text for both the run and the record.
 */
using UnityEngine;
using UnityEngine.UI;

public class BustedCtrl : MonoBehaviour
{
    public GameObject HUDGame;
    public Text TimeText;
    public Text RecordText;
    public Text TextDied;
    public Text Busted;
    public GameObject BtReplay;
    public RectTransform BtFacebook;
    public RectTransform BtTwitter;
    public GameObject BtRecording;
    public Text RecText;
    /// <summary>
    /// Run and record times flattened into hundredths of a second, so the two can be compared as
    /// single numbers.
    /// </summary>
    private float currentTimeMil;
    private float currentRecordMil;
    /// <summary>
    /// Seconds before pos starts advancing; after that it is reused as the 0.02 second gap between
    /// steps.
    /// </summary>
    private float secDelay = 0.4f;
    /// <summary>
    /// Number of Message characters stepped through so far; it stops at Message.Length.
    /// </summary>
    private int pos;
    /// <summary>
    /// Seconds the end screen waits before showing a banner that showAd has flagged.
    /// </summary>
    private float delayAd = 0.75f;
    public string Message;
    private string s_secs = string.Empty;
    private string s_min = string.Empty;
    private string s_mil = string.Empty;

    private string r_s_min = string.Empty;
    private string r_s_mil = string.Empty;
    private string r_s_secs = string.Empty;

    private bool showAd = false;

    public string[] TxtBusted;
    public string[] TxtDoomed;
    public string[] TxtFailed;
    public string[] TxtUnderArrest;

    // Use this for initialization
    void Start ()
    {
        GameVar.LogScreen("End Screen");
        // Without Everyplay recording support, the replay and recording buttons are hidden and the
        // two share buttons are moved to either side of centre on one row.
        if (!Everyplay.IsSupported() || !Everyplay.IsRecordingSupported())
        {
            BtReplay.SetActive(false);
            BtRecording.SetActive(false);
            BtFacebook.anchoredPosition = new Vector2(-40f, -211f);
            BtTwitter.anchoredPosition = new Vector2(40f, -211f);
        }
        else
        {
            if (GameVar.recordingEnabled)
            {
                BtRecording.SetActive(false);
            }
            else {
                BtRecording.SetActive(true);
                if (GameVar.recordingEnabled) 
                    RecText.text = "RECORDING ON";
                else
                    RecText.text = "RECORDING OFF";

                BtReplay.SetActive(false);
            }
        }

        // The int overload of Random.Range excludes its upper bound, so val is 0 to 4, and two of
        // those five values pick TxtBusted. Each array is indexed by Languages.current, so each
        // needs an entry per language.
        int val = Random.Range(0, 5);
        if (val == 0)
            Busted.text = TxtBusted[Languages.current];
        if (val == 1)
            Busted.text = TxtBusted[Languages.current];
        if (val == 2)
            Busted.text = TxtDoomed[Languages.current];
		if (val == 3)
            Busted.text = TxtFailed[Languages.current];
		if (val == 4)
            Busted.text = TxtUnderArrest[Languages.current];
		if (val == 5)
            Busted.text = TxtUnderArrest[Languages.current];

		// replayCont rises once per ClickPlay or ClickRetry in ButtonsCtrl; from the hundredth run
		// on, achievement 8 is unlocked while it is still unset.
		if(GameVar.replayCont >= 100 && !GameVar.achievements[8])
			GameVar.UnlockAchievement(GameVar.listAchievements[8]);

        // bannerCont counts end screens. When a banner is ready and the count has reached
        // nextAdShow, the count restarts and Update shows the ad once delayAd runs out.
        iADS.bannerCont++;
        if (iADS.bannerReady && iADS.bannerCont >= iADS.nextAdShow) {
            iADS.bannerCont = 0;
            showAd = true;
        }
        // A banner ready now goes by the count alone.
        lateBanner = iADS.bannerReady;
        HUDGame.SetActive(false);
        // This draws the times before the record check, so RecordText first shows the old best;
        // the TextTime call in Update redraws it after one second.
        TextTime();
        // Example: 1 minute, 5 seconds and 42 hundredths gives 42 + 500 + 6000 = 6542.
        currentTimeMil = GameVar.mili_int + GameVar.secs_int * 100 + GameVar.minutes_int * 60 * 100;
        currentRecordMil = GameVar.r_mili_int + GameVar.r_secs_int * 100 + GameVar.r_minutes_int * 60 * 100;

        // A tie keeps the stored record. Both the text fields and the integer counters are copied
        // so they stay in step.
        if (currentTimeMil > currentRecordMil)
        {
            GameVar.r_mili = GameVar.mili;
            GameVar.r_secs = GameVar.secs;
            GameVar.r_minutes = GameVar.minutes;

            GameVar.r_mili_int = GameVar.mili_int;
            GameVar.r_secs_int = GameVar.secs_int;
            GameVar.r_minutes_int = GameVar.minutes_int;
        }

        // Score is in milliseconds: 1:05:42 gives (60 + 5) * 1000 + 42 * 10 = 65420, the same
        // value sent to Everyplay as metadata.
        long score = (GameVar.minutes_int * 60 + GameVar.secs_int)*1000 + GameVar.mili_int*10;
        GameVar.UpdateScore(score);       
        // With these int arguments, rVal is 0 to 7.
        int rVal = Random.Range(0, 8);
        if (rVal == 0)
        {
            Message = "YOU LOSE AND WE'RE SAD. BUT IT WAS COOL HOW YOU LOSE. YOU SHOULD SHARE THAT!";
        }
        if (rVal == 1)
        {
            Message = "WE TOOK A PIC JUST AFTER YOU CRASHED AND FLEW AWAY, SHARE THAT MOMENT!";
        }
        if (rVal == 2)
        {
            Message = "IT'S TIME TO DRIVE BETTER, MEANWHILE SHARE YOUR SHAME";
        }
        if (rVal == 3)
        {
            Message = "THIS IS JUST SAD, YOU'VE DIED ): AT LEAST TELL THE WORLD ABOUT THAT";
        }
        if (rVal == 4)
        {
            Message = "CRAAASSHHHHTACULAR! AND WE TOOK A PIC OF THAT! SHARE NOW!" ;
        }
        if (rVal == 5)
        {
            Message = "SHARE YOUR SUPER TIME!";
        }
        if (rVal == 6)
        {
            Message = "YOUR FRIENDS WON'T BEAT YOU! CHALLENGE THEM!";
        }
        if (rVal == 7)
        {
            Message = "WE TOOK A PIC JUST AFTER YOU CRASHED AND FLEW AWAY, SHARE THAT MOMENT!";
        }
        if (rVal == 8)
        {
            Message = "THIS IS JUST SAD, YOU'VE DIED ): AT LEAST TELL THE WORLD ABOUT THAT";
        }
		Everyplay.SetMetadata("time", score);
        // Saving after the record copy makes the new best persist.
        GameVar.Save();
    }

    void TextTime()
    {
        // Each prefix pads its value for display: 5 seconds becomes "05", and hundredths below 10
        // get "00", so 7 shows as "007" and 42 as "042".
        if (GameVar.secs_int < 10)
            s_secs = "0";
        else
            s_secs = string.Empty;

        if (GameVar.minutes_int < 10)
            s_min = "0";
        else
            s_min = string.Empty;

        if (GameVar.mili_int < 10)
            s_mil = "00";
        else
            s_mil = "0";

        if (GameVar.r_secs_int < 10)
            r_s_secs = "0";
        else
            r_s_secs = string.Empty;
        if (GameVar.r_minutes_int < 10)
            r_s_min = "0";
        else
            r_s_min = string.Empty;

        if (GameVar.r_mili_int < 10)
            r_s_mil = "00";
        else
            r_s_mil = "0";

        TimeText.text = s_min + GameVar.minutes_int + ":" + s_secs + GameVar.secs_int + ":" + s_mil + GameVar.mili_int;

        RecordText.text = r_s_min + GameVar.r_minutes_int + ":" + r_s_secs + GameVar.r_secs_int + ":" + r_s_mil + GameVar.r_mili_int;
    }
    private float delayStop = 1f;
    // Update is called once per frame
    void Update()
    {

        // Recording runs through the first second of this screen. Only the frame where delayStop
        // crosses zero stops it and redraws the times.
        if (delayStop > 0f)
        {
            delayStop -= Time.deltaTime;
            if (delayStop < 0f)
            {
                TextTime();
                Everyplay.StopRecording();
            }
        }

        delayAd -= Time.deltaTime;
        if(delayAd < 0f && showAd)
        {
            // showAd is cleared before the call, so the ad is requested once.
            showAd = false;
             iADS.ShowAD();
        }

        // This covers a banner that was not ready during Start. On the first frame it becomes
        // ready, the count resets and the ad is flagged; lateBanner stops this from firing again.
        if (!showAd && !lateBanner && iADS.bannerReady) {
            iADS.bannerCont = 0;
            showAd = true;
            lateBanner = true;
        }

        secDelay -= Time.deltaTime;

        // After the first 0.4 seconds, pos gains at most one step per frame, every 0.02 seconds,
        // until it reaches Message.Length. For example, a 40-character message takes about 0.8
        // seconds more.
        if (pos < Message.Length && secDelay < 0f)
        {
            secDelay = 0.02f;
            pos += 1;
        }
    }

    private bool lateBanner = false;
    
}
