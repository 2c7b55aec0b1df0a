using UnityEngine;

public class CoinRotator : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Random starting angle so coins placed together do not spin in sync.
		transform.Rotate(new Vector3(0, Random.Range(0f, 360f),0));
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(new Vector3(0, 50,0)*Time.deltaTime);
	}
}
