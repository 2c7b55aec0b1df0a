/*
 * Button handlers for the pause screen. Pause and continue set GameVar.isPaused together with the
 * screen's visibility. Retry and quit reset GameVar state, clear the pause, set a flag and load a
 * scene.
 */
using UnityEngine;

public class PauseCtrl : MonoBehaviour {
	
	public GameObject pauseScreen;
	public GameObject VirtualPad;
	public GameObject VirtualButtons;

	void Start () {
	}

	void Update () {
	
	}

	public void ClickFacebook(){
		GameVar.PostFacebook();
	}

	public void ClickTwitter(){
		GameVar.PostTwitter();
	}

	public void ClickRetry(){
		GameVar.Reset();
		GameVar.isPaused=false;
		GameVar.isRetry=true;
		Application.LoadLevel(Application.loadedLevelName);
	}

	public void ClickContinue(){
		GameVar.isPaused=false;
		pauseScreen.SetActive(false);
	}

	public void ClickPause(){
		GameVar.isPaused=true;
		pauseScreen.SetActive(true);
	}

	public void ClickQuit(){
		GameVar.Reset();
		GameVar.isPaused=false;
		GameVar.isComingFromGame=true;
		Application.LoadLevel("MenuMain");
	}
}
