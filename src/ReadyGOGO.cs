/*
 * Runs the pre-race countdown. Once isReadyAnim is set, it shows the HUD, waits half a second,
 * then plays the ready sound and animation. StartGOGOGO does the same for the go cue. StartGame
 * sets GameVar.canGO, which is what ThiefController waits for in loop mode.
 */
using UnityEngine;

public class ReadyGOGO : MonoBehaviour {

	public GameObject HUDGame;
	
	public Animator gogogoAnimator;
	public Animator readyAnimator;

	public AudioSource sfxGo;
	public AudioSource sfxReady;

	public bool isReadyAnim;

	// Use this for initialization
	void Start () {
		GameVar.PlayMusicInGame();
		Animator anim = GetComponent<Animator>();
		anim.applyRootMotion = false;	
		
	}
	
	bool isHUDshow;
	float delayStart = .5f;
	// Update is called once per frame
	void Update () {

		if (isReadyAnim) {
			if (!isHUDshow){
				isHUDshow = true;
				HUDGame.SetActive(true);	
			}
			// This block only runs while delayStart is positive, so StartReady fires exactly once.
			if (delayStart > 0) {
				delayStart -= Time.deltaTime;
				if (delayStart <= 0) {
						StartReady ();	
				}
					
			}

		}
		
		
	}

	public void StartReady(){	
		GameVar.CheckSFXVol( sfxReady,false);
		sfxReady.Play();
		readyAnimator.SetBool ("showReady", true);	
	}

	public void StartGOGOGO(){	
		GameVar.CheckSFXVol( sfxGo,false);
		sfxGo.Play();
		gogogoAnimator.SetBool ("showGOGOGO", true);	
	}

	public void StartGame(){
		GameVar.canGO= true;
	}

}
