/*
 * Turns off root motion on its Animator. HideCompleted finds the CtrlInitMsg under Controller and
 * calls ShowReadyGo on it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageCtrl : MonoBehaviour {

	public GameObject Controller;

	void Start () {	
		Animator animator = this.GetComponent<Animator>();
		animator.applyRootMotion = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void HideCompleted(){
		CtrlInitMsg msgCtrl = Controller.GetComponentInChildren<CtrlInitMsg>();
		msgCtrl.ShowReadyGo();
	}

}
