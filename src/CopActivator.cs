/*
 * When the player enters this trigger and Cop is set, readies the cop's controller and disables
 * itself so it fires once.
 */
using UnityEngine;

public class CopActivator : MonoBehaviour {

	public GameObject Cop;

	void OnTriggerEnter(Collider collider){
		if(collider.gameObject.tag == "Player" && Cop){
			CopController copController = Cop.GetComponent<CopController>();
			copController.ReadyForAction();
			
			gameObject.SetActive(false);
			
		}
	}

}
