/*
 * Shows a gold coin when the level's best score equals its maximum, and a silver coin otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCoinSmall : MonoBehaviour {

	public Sprite goldCoin;
	public Sprite silverCoin;
	public int level;

	private Image coin;
	void Start () {
		coin = this.GetComponent<Image>();

		if(GameVar.scoreLevel[level] == GameVar.scoreMax[level]){
			coin.sprite = goldCoin;
		}else{
			coin.sprite = silverCoin;
		}
	}
	
	void Update () {
	
	}
}
