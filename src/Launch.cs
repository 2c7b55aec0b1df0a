/*
 * Counts down three seconds, then loads the "minicity" scene.
 */
using UnityEngine;

public class Launch : MonoBehaviour {

	float counter = 3f;

	void Start () {
	
	}

	void Update () {
		counter -= Time.deltaTime;
		if(counter < 0f){
			Application.LoadLevel("minicity");
		}
	}
}
