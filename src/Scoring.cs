using UnityEngine;
using UnityEngine.UI;

public class Scoring : MonoBehaviour {

	public static int score = 0;

	Text text;

	void Awake ()
	{
		// Awake resets the shared static score each time this object loads.
		score = 0;
		text = GetComponent<Text>();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The text is rebuilt every frame.
		text.text = "Score: " + score;
	
	}
}
