/*
 * When this object enters an Oil-tagged trigger, it plays a pickup sound, adds that object's
 * OilRotator increment to the level fuel, caps fuel at the current level's maximum and hides the
 * pickup.
 */
using UnityEngine;

public class OilPickup : MonoBehaviour {

	public AudioClip SNDOil;

	void Start () {
	}

	void Update () {
	
	}

	void OnTriggerEnter (Collider collider) {
		if(collider.gameObject.tag=="Oil"){
			GameVar.CheckSFXVol(audio,false);
			audio.PlayOneShot(SNDOil);
			OilRotator oilRotator = collider.gameObject.GetComponent<OilRotator>();
			GameVar.levelFuel+=oilRotator.oilIncrement;
			if(GameVar.levelFuel > GameVar.levelFuelMax[GameVar.currentLevel]){
				GameVar.levelFuel=GameVar.levelFuelMax[GameVar.currentLevel];
			}
			collider.gameObject.SetActive(false);
		}
	}
}
