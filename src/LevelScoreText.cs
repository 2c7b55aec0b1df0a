/*
 * Counts the shown score up to GameVar.scoreTotal once ActivateThis runs. incremento equals
 * scoreTotal, so incAnim rises by scoreTotal*deltaTime per frame and reaches the total in about
 * one second. For example, 500 at 60 fps adds about 8.33 per frame. An overshoot is clamped back
 * to the total, and the sound stops.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelScoreText : MonoBehaviour {

	public Text scoreText;

	private bool isInitialized = false;
	private int animScore = 0;
	private float incremento = 0f;
	private float incAnim = 0f;
	private AudioSource scoreSND;

	// Use this for initialization
	void Start () {
		scoreSND = this.GetComponent<AudioSource>();
		incremento = GameVar.scoreTotal;
	}
	
	// Update is called once per frame
	void Update () {
		scoreText.text = animScore + " / " + GameVar.scoreTotalMax;
		
		if(isInitialized == true){
			if(incAnim != GameVar.scoreTotal){			
				if(incAnim < GameVar.scoreTotal){
					incAnim += incremento * Time.deltaTime;
					animScore = Mathf.FloorToInt(incAnim);
				}else if(incAnim > GameVar.scoreTotal){
					scoreSND.Stop();
					incAnim = GameVar.scoreTotal;
					animScore = Mathf.FloorToInt(incAnim);
				}
			}
		}
	}

	public void ActivateThis(){

		// Starts only once, and only for a positive total, so a zero score never plays the sound.
		if(GameVar.scoreTotal > 0 && isInitialized == false){
			GameVar.CheckSFXVol(scoreSND);
			scoreSND.Play();
			isInitialized = true;
		}


	}
}
