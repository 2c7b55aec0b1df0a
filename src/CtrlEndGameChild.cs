/*
 * Relays ShowCoin and ShowScore from its own object to the CtrlEndGame component on ctrlEndGame.
 * Start turns off root motion on its Animator and applies the effects volume to its AudioSource.
 */
using UnityEngine;

public class CtrlEndGameChild : MonoBehaviour
{

    public GameObject ctrlEndGame;
    public bool isPlayingAnim;

    private AudioSource sfx;
    private Animator anim;
    // Use this for initialization
    void Awake()
    {

    }
    void Start ()
    {
        anim = GetComponent<Animator>();
        anim.applyRootMotion = false;
        sfx = GetComponent<AudioSource>();
        // The AudioSource is optional; the volume is only applied when one is present.
        if (sfx) {
            GameVar.CheckSFXVol(sfx, false);
        }
    }

    // Update is called once per frame
    void Update ()
    {
    }

    public void ShowCoin()
    {
        CtrlEndGame ctrl = ctrlEndGame.GetComponent<CtrlEndGame>();
        ctrl.ShowCoin();
    }

    public void ShowScore()
    {
        CtrlEndGame ctrl = ctrlEndGame.GetComponent<CtrlEndGame>();
        ctrl.ShowScore();
    }

}
