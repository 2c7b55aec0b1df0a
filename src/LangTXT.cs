/*
 * Sets the text for the current language index. Index 12 (Chinese in Languages) also loads a font
 * from Resources and shrinks the size by 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangTXT : MonoBehaviour {

	public string[] txtList;
	private Text txt;
	
	void Start () {
		txt = this.GetComponent<Text>();

		if(Languages.current == 12){
			txt.font = Resources.Load("simhei") as Font;
			txt.fontSize = txt.fontSize - 2;
		}

		txt.text = txtList[Languages.current];

	}


}
