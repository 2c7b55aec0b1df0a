/*
 * Swaps the sibling Image's sprite for the sprs entry chosen by index.
 */
using UnityEngine;
using UnityEngine.UI;

public class MsgSprites : MonoBehaviour {

	public Sprite[] sprs;
	Image img;

	void Start () {
		img = GetComponent<Image>();
	}

	public void ChangeSprite(int spr){
		img.sprite = sprs[spr];
	}
	
	void Update () {
	
	}
}
