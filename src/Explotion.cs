using UnityEngine;

public class Explotion : MonoBehaviour
{
	private float duration = 1.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Each explosion removes itself after 1 second of game time.
		duration -= Time.deltaTime;
		if (duration <= 0) {
			Destroy(this.gameObject);
		}
	}
}
