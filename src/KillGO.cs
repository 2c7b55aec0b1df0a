/*
 * Hides its object after killDelay seconds and restores the timer, so the object hides again the
 * same delay after it is reactivated.
 */
using UnityEngine;

public class KillGO : MonoBehaviour {

	public float killDelay = 2f;
	
	private float originalDelay = 2f;
	void Start () {
		originalDelay = killDelay;
	}

	void Update () {
		killDelay -= Time.deltaTime;
		if(killDelay < 0){
			killDelay = originalDelay;
			this.gameObject.SetActive(false);
		}
	}

}
