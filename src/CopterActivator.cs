/*
 * When an object tagged Player enters, calls ReadyForAction on Copter's CopterController, then
 * deactivates its own GameObject.
 */
using UnityEngine;

public class CopterActivator : MonoBehaviour {
	public GameObject Copter;

	void OnTriggerEnter (Collider collider) {
		if (collider.gameObject.tag == "Player") {
			CopterController copterController = Copter.GetComponent<CopterController> ();
			copterController.ReadyForAction ();
			gameObject.SetActive (false);
		}
	}
}
