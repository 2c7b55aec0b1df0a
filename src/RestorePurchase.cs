using UnityEngine;

public class RestorePurchase : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// This object is kept only on the first clean run.
		if (!GameVar.firstTimeCleanExec) {
			Destroy(gameObject);		
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
