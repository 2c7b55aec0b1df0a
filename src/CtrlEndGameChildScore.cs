/*
 * Computes the level score from coins and lives and keeps it as the level best if it is higher. It
 * unlocks the level achievement when the new best equals the maximum. It then counts the displayed
 * score up from zero while a sound plays, stopping the sound when the count overshoots.
 */
using UnityEngine;
using UnityEngine.UI;

public class CtrlEndGameChildScore : MonoBehaviour
{
    public Text scoreText;
    private bool isInitialized;
    private int animScore;

    private float incremento;
    private float incAnim;
    private AudioSource scoreSND;

    // Use this for initialization
    void Start ()
    {
        GameVar.LogScreen("End Screen");

        if (GameVar.score == 0) {
            GameVar.score = 10;
        }

        // For example, 7 coins and 2 lives give 7 * 10 + 2 * 50 = 170.
        GameVar.score = GameVar.levelCoin * 10 + PlayerController.lives * 50;

        // The best is only replaced on a strictly higher score, and the achievement is only
        // checked then.
        if (GameVar.score > GameVar.scoreLevel[GameVar.currentLevel]) {
            GameVar.scoreLevel[GameVar.currentLevel] = GameVar.score;
            if(GameVar.score == (GameVar.scoreMax[GameVar.currentLevel])){
                GameVar.UnlockAchievement(GameVar.listAchievements[GameVar.currentLevel]);
            }
        }

        scoreSND = GetComponent<AudioSource>();
        // The count rises by the full score each second, so it finishes in about one second
        // whatever the score.
        incremento = GameVar.score;
		GameVar.CheckSFXVol(scoreSND, false);
        scoreSND.Play();

        isInitialized = true;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Shows the animated value against the level maximum, for example "85/200".
        scoreText.text = animScore + "/" + GameVar.scoreMax[GameVar.currentLevel];
        if (isInitialized)
        {
            if (incAnim < GameVar.score)
            {
                incAnim += incremento * Time.deltaTime;
                animScore = Mathf.FloorToInt(incAnim);
            }
            else {
                // On the first frame past the target, the count is clamped to the exact score and
                // the sound stops.
                if (incAnim > GameVar.score)
                {
                    scoreSND.Stop();
                    incAnim = GameVar.score;
                    animScore = Mathf.FloorToInt(incAnim);
                }
            }
        }
    }
}
