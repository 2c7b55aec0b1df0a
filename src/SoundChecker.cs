/*
 * Passes this object's AudioSource, if it has one, to GameVar.CheckSFXVol once.
 */
using UnityEngine;

public class SoundChecker : MonoBehaviour {

	AudioSource sfx;
	// Use this for initialization
	void Start () {

		sfx = GetComponent<AudioSource>();
		if (sfx) {
			
			GameVar.CheckSFXVol(sfx,false);

		}


		
	}
}
