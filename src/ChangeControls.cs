using UnityEngine;

public class ChangeControls : MonoBehaviour {
	
	public GameObject VirtualButtons;
	public GameObject VirtualPad;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Toggles between pad and buttons; the flag tells other scripts which scheme is live.
	/// </summary>
	public void ClickVirtualPad(){
		VirtualPad.SetActive(false);
		VirtualButtons.SetActive(true);
		GameVar.isVirtualMove = false;
	}
	
	public void ClickVirtualButton(){
		VirtualPad.SetActive(true);
		VirtualButtons.SetActive(false);
		GameVar.isVirtualMove = true;
	}
}
