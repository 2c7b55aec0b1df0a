/*
 * Runs the level intro: a chain of dialog boxes, then an optional tutorial message, then the
 * ready-go display. Start skips everything on a retry or when the next level is already unlocked.
 * Otherwise it shows ready-go, starts the dialogs, or shows the tutorial, depending on showDialogs
 * and showMsg. A tap finishes the current dialog's text or, if the text is complete, tells its
 * Animator to hide. CtrlMsgs.ReadyToEnd then calls PlayNext to advance. The first time ready-go is
 * reached, the controls chooser is shown instead, and the chosen input mode is stored in
 * GameVar.isVirtualMove.
 */
using UnityEngine;

public class CtrlInitMsg : MonoBehaviour
{
    public bool showMsg;
    public bool showDialogs;

    public GameObject GameReadyGO;
    public GameObject[] gameMsgs;
    //0: texp
    //1: texp
    //2: tuto


    public GameObject ProtaMsg;
    public GameObject EnemMsg;
    public GameObject TapMsg;
    public GameObject MessageTutorial;
    public GameObject Controls;

    public string[] textMsg;
    public int[] charFrame;

    /// <summary>
    /// Index into gameMsgs of the dialog on screen; -1 means none has started.
    /// </summary>
    private int current = -1;

    // Use this for initialization
    void Start ()
    {
        // If the next level is already unlocked, the intro is handled as a retry and the dialogs
        // are skipped. The guard keeps currentLevel + 1 from going past the last level.
        if (GameVar.currentLevel + 1 < GameVar.levels.Length) {
            if (GameVar.levels [GameVar.currentLevel + 1]) {
                GameVar.isRetry = true;
            }
        }

        if (GameVar.isRetry)
        {
            GameVar.isRetry = false;
            ProtaMsg.SetActive(false);
            EnemMsg.SetActive(false);
            TapMsg.SetActive(false);

            MessageTutorial.SetActive(false);
            ShowReadyGo();
        }
        else
        {
            if (!showDialogs && !showMsg)
            {
                ShowReadyGo();
            }
            else if (showDialogs)
            {
                PlayNext();
            }
            else {
                MessageTutorial.SetActive(true);
            }
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
	    if (Input.GetMouseButtonDown (0))
	    {
            // Taps are ignored before the first dialog and after the last.
            if (current >= 0 && current < gameMsgs.Length)
			{			
				TextWriter texWriter = gameMsgs[current].GetComponentInChildren<TextWriter>();
				// The first tap on a half-written message completes it; a second tap hides the
				// box.
				if (texWriter.isTextReady) {
					texWriter.showTap = false;
                    CtrlMsgs ctrlMsg = gameMsgs [current].GetComponent<CtrlMsgs> ();
                    Animator anim = gameMsgs[current].GetComponent<Animator>();
                    anim.SetBool("shouldHide", true);
					ctrlMsg.TapContainer.SetActive (false);          
				} else {
					texWriter.ShowFullText();
				}
			} 
	    }
	}

    public void PlayNext()
    {
        // The previous box's writer is reset only when the index is 1 or more.
        if (current != 0 && current > -1)
        {
            TextWriter texWriter = gameMsgs [current].GetComponentInChildren<TextWriter>();
            texWriter.Reset ();
        }

        current++;
        // textMsg and charFrame are indexed the same way as gameMsgs, so each needs at least as
        // many entries.
        if (current != gameMsgs.Length)
        {
            TextWriter texWriter = gameMsgs[current].GetComponentInChildren<TextWriter>();
            MsgSprites msgFrame = gameMsgs[current].GetComponentInChildren<MsgSprites>();

            msgFrame.ChangeSprite(charFrame[current]);

            texWriter.Message = textMsg[current];
            texWriter.isComponentActive = true;
            Animator anim = gameMsgs[current].GetComponent<Animator>();
            anim.SetBool("shouldHide", false);
        }
        else
        {
            // After the last dialog, the tutorial message comes next if showMsg is set; otherwise
            // play goes straight to ready-go.
            if (showMsg)
            {
                ProtaMsg.SetActive(false);
                EnemMsg.SetActive(false);
                TapMsg.SetActive(false);
                MessageTutorial.SetActive(true);
            }
            else
            {
                ShowReadyGo();
            }
        }
    }

    public void ClickTutorial() {
        Animator anim = MessageTutorial.GetComponentInChildren<Animator>();
        anim.SetBool("shouldHide", true);
    }

    public void ShowReadyGo()
    {

        // On the first time through, only the controls chooser appears and the flag is cleared.
        // Ready-go is activated only when firstTimeController is already false.
        if (!GameVar.firstTimeController) {
            MessageTutorial.SetActive(false);
            Controls.SetActive(false);
            GameReadyGO.SetActive(true);
            // Deactivating this object stops Update from handling further taps.
            this.gameObject.SetActive(false);
        } else {
            GameVar.firstTimeController = false;
            MessageTutorial.SetActive(false);
            Controls.SetActive(true);
        }
    }

    public void ClickButtons()
    {
        // Selects button controls and hides the chooser; ClickVirtualPad does the same for the
        // virtual pad.
        GameVar.isVirtualMove = false;
        Animator anim = Controls.GetComponentInChildren<Animator>();
        anim.SetBool("shouldHide", true);
    }

    public void ClickVirtualPad()
    {
        GameVar.isVirtualMove = true;
        Animator anim = Controls.GetComponentInChildren<Animator>();
        anim.SetBool("shouldHide", true);
    }

}
