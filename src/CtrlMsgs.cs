/*
 * Controls one intro dialog box. Start turns off root motion on its Animator. ReadyToEnd clears
 * the box's text writer and has the CtrlInitMsg on InitMsg advance to the next dialog.
 */
using UnityEngine;

public class CtrlMsgs : MonoBehaviour
{
    public GameObject InitMsg;
    public GameObject TapContainer;
    
    // Use this for initialization
    void Start ()
    {
        Animator anim = GetComponent<Animator>();
        anim.applyRootMotion = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void ReadyToEnd()
    {
        TextWriter texWriter = this.GetComponentInChildren<TextWriter>();
        texWriter.Reset();
        CtrlInitMsg ctrl = InitMsg.GetComponent<CtrlInitMsg>();
        ctrl.PlayNext();
    }
}
