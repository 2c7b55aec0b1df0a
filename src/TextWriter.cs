/*
 * Types Message into the Text one character at a time while isComponentActive is set, then shows
 * tapToContinue after a further delay. ShowFullText jumps to the end, and Reset lets the component
 * type again.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextWriter : MonoBehaviour {

	Text textComponent;
	public string Message;
	int pos;
	public GameObject tapToContinue;

	float secDelay = 1f;
	float tapDelay = 1.2f;

	public bool showTap = true;

	public bool isTextReady;
	public bool isComponentActive;

	// Use this for initialization
	void Start () {

		textComponent = GetComponent<Text> ();
		textComponent.text = "";

	}

	public void ShowFullText(){
		pos = Message.Length;
		textComponent.text = Message;
		isTextReady = true;
	}
	// Update is called once per frame
	void Update () {

		if (isComponentActive) {
		secDelay -= Time.deltaTime;

		if (pos < Message.Length) {

			// The first character waits out the initial 1 second and later ones come every 0.03 s,
			// so a 10-character message ends near 1.27 s.
			if (secDelay < 0) {
				secDelay = .03f;
				textComponent.text += Message.Substring (pos, 1);
				pos++;
				if(pos==Message.Length){
					isTextReady=true;	
				}
			}
		} else {

			// Once tapDelay drops below zero it is pinned at 0, which neither branch handles, so
			// tapToContinue is activated only once.
			if (tapDelay<0){
				tapDelay =0;
				if (showTap){		
					tapToContinue.SetActive(true);
				}

			}else if (tapDelay>0){
				tapDelay-=Time.deltaTime;
				if (tapDelay ==0){
					tapDelay--;	
				}

			}

		}


		}

	}

	public void Reset(){
		showTap = true;
		pos = 0;
	    isComponentActive = false; 
		textComponent.text = "";
		secDelay = 1f;
		tapDelay = 1.2f;
		tapToContinue.SetActive(false);
		isTextReady = false;
	}
}
