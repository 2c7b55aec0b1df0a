using UnityEngine;

public class Turbo : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	float initScale=.1f;
	// Update is called once per frame
	void Update () {

		// initScale starts at 0.1, so the object is destroyed after about 1.9 s.
		initScale += Time.deltaTime;
		if (initScale > 2f) {
			Destroy(this.gameObject);
		}

		
	}
}
