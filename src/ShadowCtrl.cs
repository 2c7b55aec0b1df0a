/*
 * Keeps a shadow under the player by copying the player's x, z and rotation at a fixed height of
 * 0.02 each frame. The shadow is hidden while the player is below 0.1. Otherwise, every 0.3
 * seconds, a downward raycast from the shadow's position decides whether it is shown: it shows
 * only when something lies within 10 units below.
 */
using UnityEngine;

public class ShadowCtrl : MonoBehaviour {
	public GameObject player;
	public GameObject shadow;
	public int contFloor;

	Vector3 pos;

	float controlT = .3f;
	// Use this for initialization
	void Start () {

		pos = player.transform.position;
		Vector3 ang = player.transform.localEulerAngles;
		pos.y=.02f;
		transform.position = pos;	
		transform.localEulerAngles = ang;
	}
	
	// Update is called once per frame
	void Update () {
		
		pos = player.transform.position;
		pos.y=.02f;
		transform.position = pos;	
		transform.localEulerAngles = player.transform.localEulerAngles;

		if (player.transform.position.y<.1f) {
			shadow.SetActive(false);	
		}
		else {
			controlT-=Time.deltaTime;
			if (controlT<0) {
				
				if (Physics.Raycast(pos,Vector3.down, 10)) {
					shadow.SetActive(true);
				}
				else {
					shadow.SetActive(false);

				}
				
				controlT = .3f;
			
			}

		}


	}

	void FixedUpdate(){

	}

	void OnTriggerEnter(Collider collider){

	}

	void OnTriggerExit(Collider collider){
	}
}
