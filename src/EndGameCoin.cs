/*
 * Shows a gold coin when the score, recalculated with the same coins-and-lives formula as the
 * score screen, equals the level maximum. Otherwise it shows silver and hides the light.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndGameCoin : MonoBehaviour
{
    public Sprite goldCoin;
    public Sprite silverCoin;
    public GameObject LightCanvas;

    private int score;
    private Image coin;

    // Use this for initialization
    void Start ()
    {
        coin = GetComponent<Image>();

        score = GameVar.levelCoin * 10 + PlayerController.lives * 50;
        // For example, a maximum of 200 shows gold only if the score is exactly 200.
        if (score == GameVar.scoreMax[GameVar.currentLevel])
        {
            coin.sprite = goldCoin;
        }
        else
        {
            coin.sprite = silverCoin;
            LightCanvas.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
