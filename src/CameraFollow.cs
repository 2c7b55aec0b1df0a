/*
 * Drives the camera rig through a timed intro while GameVar.gameStatus is "Intro", then switches
 * to following a target. Start marks the intro, stores the starting height, hides the buttons
 * instantly and starts Everyplay recording when enabled. During the intro, Update uses the running
 * timer. At 1 second it swaps the bank for its exploded version and fades the buttons in; at 2
 * seconds it enables the player and in-game music. At 3 seconds it clears gameStatus to begin
 * play. In play, the height rises with PlayerController.spPercent and the rig eases toward the
 * target.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform target;
    public Vector3 camPos;
    private float initSize;
    public GameObject Player;
    public GameObject Explotion;
    public GameObject Bank;
    public GameObject Bank_exploted;
    public float timer = 0f;
    public UnityEngine.UI.Graphic ButtonA;
    public UnityEngine.UI.Graphic ButtonB;
    public UnityEngine.UI.Graphic Pause;
    /// <summary>
    /// Intro step 0, 1 or 2; each step waits on timer and then advances once.
    /// </summary>
    private int introStatus = 0;
    private bool removeBt;

    private Vector3 targ;
    private Vector3 diff;
    private float maxSize = 4f;
    public float difX = -5f;
    public float difZ = -5f;
    // Use this for initialization
    void Start()
    {
        GameVar.gameStatus = "Intro";
        // Base height for the speed zoom; camera is the Camera on this object.
        initSize = camera.transform.position.y;
        ButtonA.CrossFadeAlpha(0f, 0f, true);
        ButtonB.CrossFadeAlpha(0f, 0f, true);
        Pause.CrossFadeAlpha(0f, 0f, true);
        if (GameVar.recordingEnabled) Everyplay.StartRecording();
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // At 9 seconds the two buttons, which fade out over 2 seconds from the 3-second mark, are
        // deactivated once.
        if (!removeBt && timer > 9f)
        {
            removeBt = true;
            ButtonA.gameObject.SetActive(false);
            ButtonB.gameObject.SetActive(false);
        }
        if (GameVar.gameStatus != "Intro")
        {
            camPos = camera.transform.position;
            // Height eases toward initSize + 4 * spPercent; for example, spPercent 0.5 gives
            // initSize + 2.
            camPos.y = Mathf.Lerp(camPos.y, initSize + maxSize * PlayerController.spPercent, Time.deltaTime);
            camera.transform.position = camPos;

            // Keeps the current height so only x and z follow the target, offset by (difX, difZ).
            // The 15 multiplier makes this ease much faster than the height ease.
            targ = new Vector3(target.position.x, transform.position.y, target.position.z);
            diff = new Vector3(difX, 0f, difZ);
            transform.position = Vector3.Lerp(transform.position, targ + diff, Time.deltaTime * 15f);

        }
        else
        {
            if (introStatus == 0)
            {
                if (timer > 1f)
                {
                    introStatus = 1;
                    Bank.SetActive(false);
                    Bank_exploted.SetActive(true);
                    Explotion.SetActive(true);
                    this.ButtonA.gameObject.SetActive(true);
                    this.ButtonB.gameObject.SetActive(true);
                    this.ButtonA.CrossFadeAlpha(1f, 1f, true);
                    this.ButtonB.CrossFadeAlpha(1f, 1f, true);
                }
            }
            else if (introStatus == 1)
            {
                if (timer > 2f)
                {
                    introStatus = 2;
                    Player.SetActive(true);
                    GameVar.PlayMusicInGame();
                }
            }
            else if (introStatus == 2)
            {
                if (timer > 3f)
                {

                    // Clearing gameStatus ends the intro, so this step runs once; it also lets
                    // ButtonsCtrl show the pause button.
                    GameVar.gameStatus = string.Empty;
                    this.Pause.CrossFadeAlpha(1f, 1f, true);
                    this.ButtonA.CrossFadeAlpha(0f, 2f, true);
                    this.ButtonB.CrossFadeAlpha(0f, 2f, true);
                }
            }
        }
    }
    /// <summary>
    /// Later frames follow the new transform.
    /// </summary>
    public void ChangeTarget(Transform newTarget)
    {
        target = newTarget;
    }
}
