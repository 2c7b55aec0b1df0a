using UnityEngine;

public class ControlsCtrl : MonoBehaviour {
	public GameObject VirtualButtons;

	// Use this for initialization
	void Start () {
		// Buttons are the default control scheme at scene start.
		VirtualButtons.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
