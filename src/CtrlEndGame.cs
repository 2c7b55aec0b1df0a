/*
 * Runs the level-end screen. ShowLevelClear hides the HUD and starts the level-clear animation.
 * ShowCoin and ShowScore reveal the later parts and are reached through CtrlEndGameChild. The
 * buttons retry the current level, open leaderboards, or continue. Continue plays a final movie
 * and unlocks an achievement the first time a level of 23 or above is finished; otherwise it
 * returns to the main menu.
 */
using UnityEngine;
using System.Collections;

public class CtrlEndGame : MonoBehaviour
{
    public Animator levelClearAnimator;
    public Animator coinAnimator;
    public GameObject hudCanvas;

    public GameObject scoreContainer;
    public GameObject coinAndLight;
    public GameObject socialContainer;
    
    // Use this for initialization
    void Start ()
    {

    }

    // Update is called once per frame
    void Update ()
    {

    }

    public void ShowLevelClear()
    {
        hudCanvas.SetActive(false);
        levelClearAnimator.SetBool("showLevelClear", true);
        
    }

    public void ShowCoin()
    {
        coinAndLight.SetActive(true);
        coinAnimator.SetBool("showCoin", true);
    }

    public void ShowScore()
    {
        scoreContainer.SetActive(true);
        socialContainer.SetActive(true);
    }

    public void ClickContinue()
    {
        // alreadyWin is set before the coroutine starts, so the movie plays at most once. For
        // example, at level 23 a first win plays the movie, and later wins go straight to the
        // menu.
        if (GameVar.currentLevel >= 23 && !GameVar.alreadyWin)
        {
            GameVar.alreadyWin = true;
            StartCoroutine(CoroutinePlayMovie());
        }
        else
        {
            LoadMenu();
        }                
    }

    public void ClickRetry()
    {
        GameVar.Reset();
        GameVar.isPaused = false;
        GameVar.isRetry = true;

        // Reloads the scene named "level" plus the number, for example "level5" for currentLevel
        // 5.
        Application.LoadLevel("level" + GameVar.currentLevel);
    }


    public void ClickLeaderboards()
    {
        GameVar.ShowLeaderboards();
    }


    public void LoadMenu()
    {
        GameVar.Reset();
        // Progress is saved after the reset, and isComingFromGame is set before the menu scene
        // loads.
        GameVar.Save();
        GameVar.isComingFromGame = true;
        Application.LoadLevel("MenuMain");
    }

    protected IEnumerator CoroutinePlayMovie()
    {
        Handheld.PlayFullScreenMovie("vid final.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
        // The achievement unlock and the menu load follow a 0.1 second wait after the movie
        // starts.
        yield return new WaitForSeconds(0.1f);

        GameVar.UnlockAchievement(GameVar.listAchievements[24]);
        LoadMenu();
    }

}
