/*
 * Shows the sprite for the current language index, so imgList needs one entry per index from 0 to
 * 12.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangIMG : MonoBehaviour {

	public Sprite[] imgList;
	private Image img;
	
	void Start () {
		img = this.GetComponent<Image>();
		img.sprite = imgList[Languages.current];
	}
}
