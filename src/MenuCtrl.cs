/*
 * Runs the main menu. The first Start plays the intro movie and then calls LoadMenu, and later
 * visits call LoadMenu directly. Panels are shown and hidden through each Animator's "shouldHide"
 * bool. delayClick works as a 0.5 s guard: Update counts it down to exactly 0, and the buttons act
 * only at 0. clickSNDStatic is only set in LoadMenu, so the static ClickSound used by Levels
 * relies on LoadMenu having run.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MenuCtrl : MonoBehaviour {

	public Animator mainMenuAnimator;
	public Animator creditsMenuAnimator;
	public Animator levelsMenuAnimator;
	private AudioSource clickSND;
	private static AudioSource clickSNDStatic;

	//Level rows
	public RectTransform lvlGroup1;
	public RectTransform lvlGroup2;
	
	public float delayClick = 0f;
	
	// Use this for initialization
	void Start () {	
		if(GameVar.introShow == false){
			GameVar.introShow = true;
			StartCoroutine(CoroutinePlayMovie());
		}else{
			LoadMenu();
		}
	}

	void LoadMenu(){
		GameVar.ConnectGC();
		
		GameVar.PlayMusicMenu();
		clickSND = this.GetComponent<AudioSource>();
		clickSNDStatic = clickSND;
		
		if(GameVar.isComingFromGame){
			GameVar.isComingFromGame = false;
			
			mainMenuAnimator.SetBool("shouldHide", true);
			levelsMenuAnimator.SetBool("shouldHide", false);
			
			// After a level above 10, the second row of levels is shown on return.
			if(GameVar.currentLevel > 10){
				//Cambiamos las filas	
				lvlGroup1.gameObject.SetActive(false);
				lvlGroup2.gameObject.SetActive(true);		
			}
		}
	}
	
	protected System.Collections.IEnumerator CoroutinePlayMovie()
	{
		Handheld.PlayFullScreenMovie("vid intro.mp4",Color.black,FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
		yield return new WaitForSeconds(0.1f);
		
		LoadMenu();
	}
	
	// Update is called once per frame
	void Update () {
		if(delayClick > 0f){
			delayClick -= Time.deltaTime;
			// Clamped to exactly 0 because the click handlers compare delayClick with == 0.
			if(delayClick < 0f){
				delayClick = 0f;
			}
		}
	}
	
	// CLICKS
	
	//Twitter
	public void ClickTwitter(){
		clickSND.Play();
		Application.OpenURL("twitter:///user?screen_name=roshkastudios");
	}
	
	//Facebook
	public void ClickFacebook(){
		clickSND.Play();
		Application.OpenURL("fb://profile/100000000000001");
	}
	
	public static void ClickSound(){
		GameVar.CheckSFXVol(clickSNDStatic);
		clickSNDStatic.Play();
	}
	
	public void ClickRowLevel(){
		
		
		GameVar.CheckSFXVol(clickSND);
		clickSND.Play();
		
		// Toggles between the two level rows.
		if(lvlGroup1.gameObject.activeInHierarchy){
			lvlGroup1.gameObject.SetActive(false);
			lvlGroup2.gameObject.SetActive(true);
		}else{
			lvlGroup1.gameObject.SetActive(true);
			lvlGroup2.gameObject.SetActive(false);
			
		}
	}
	
	//JUGAR
	public void ClickPlay(){
		if(delayClick == 0f){
			delayClick = 0.5f;
			mainMenuAnimator.SetBool("shouldHide", true);		
			levelsMenuAnimator.SetBool("shouldHide", false);
			GameVar.CheckSFXVol(clickSND);
			clickSND.Play();
		}
		
	}
	
	
	//LEADERBOARDS
	public void ClickLeaderboards(){
		if(delayClick == 0f){
			delayClick = 0.5f;
			GameVar.CheckSFXVol(clickSND);
			clickSND.Play();
			GameVar.ShowLeaderboards();
		}
		
	}
	
	//ACHIEVEMENTS
	public void ClickAchievements(){
		if(delayClick == 0f){
			delayClick = 0.5f;
			GameVar.CheckSFXVol(clickSND);
			clickSND.Play();
			GameVar.ShowAchievements();
		}
		
	}
	
	//CREDITS
	public void ClickCredits(){
		if(delayClick == 0f){
			delayClick = 0.5f;
			mainMenuAnimator.SetBool("shouldHide", true);		
			creditsMenuAnimator.SetBool("shouldHide", false);
			GameVar.CheckSFXVol(clickSND);
			clickSND.Play();
		}
		
	}
	
	//Back from credits
	public void ClickBackFromCredits(){
		if(delayClick == 0f){
			delayClick = 0.5f;
			mainMenuAnimator.SetBool("shouldHide", false);		
			creditsMenuAnimator.SetBool("shouldHide", true);
			clickSND.Play();
		}
		
	}
	
	//Back from levels
	public void ClickBackFromLevels(){
		if(delayClick == 0f){
			delayClick = 0.5f;
			mainMenuAnimator.SetBool("shouldHide", false);		
			levelsMenuAnimator.SetBool("shouldHide", true);
			GameVar.CheckSFXVol(clickSND);
			clickSND.Play();
		}
		
	}
	
}
