/*
 * Drives one level button through child objects found by name: White, Locked, Lvl and Coin.
 * Unlocked levels show their number, plus a coin if scored, while locked ones hide both. Press and
 * release toggle the White highlight, and a click on an unlocked level records it as currentLevel
 * and loads the scene "level" plus its number.
 */
using UnityEngine;

public class Levels : MonoBehaviour {

	private GameObject White;
	private GameObject Locked;
	private GameObject Lvl;
	private GameObject Coin;
	public int level;

	void Start () {
		White = transform.FindChild("White").gameObject;
		Locked = transform.FindChild("Locked").gameObject;
		Lvl = transform.FindChild("Lvl").gameObject;
		Coin = transform.FindChild("Coin").gameObject;
		
		White.SetActive(false);
		
		if(GameVar.levels[level] == true){
			Locked.SetActive(false);
			if(GameVar.scoreLevel[level] > 0){
				Coin.SetActive(true);
			}else{
				Coin.SetActive(false);
			}
		}else{
			Lvl.SetActive(false);
			Coin.SetActive(false);
		}
	}

	public void PointerClick() {	
		if(GameVar.levels[level] == true){
			MenuCtrl.ClickSound();

			GameVar.currentLevel = level;
			Application.LoadLevel("level" + level);
		}
		
	}
	
	public void PointerDown() {	
		if(GameVar.levels[level] == true){
			White.SetActive(true);
		}
	}
	
	public void PointerUp() {	
		if(GameVar.levels[level] == true){
			White.SetActive(false);
		}
	}

	void Update () {
	
	}

}
