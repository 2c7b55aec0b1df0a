/*
 * Publishes horizontal input in HORIZONTAL as -1, 0 or 1. Update sets it each frame from a press
 * on the left or right half of the screen, and the Click methods let UI buttons set each side.
 */
using UnityEngine;

public class VirtualButtons : MonoBehaviour {

	public static int HORIZONTAL=0;
	bool isLeft;
	bool isRight;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	if (Input.GetMouseButton(0)) {
			if (Input.mousePosition.x<Screen.width/2){
				HORIZONTAL=-1;
				
			}else{
				HORIZONTAL=1;
			}
		} else {
			HORIZONTAL=0;

		}
	}

	public void ClickRight(){
		HORIZONTAL=1;
		if (isLeft) {
						isLeft=false;
				}
		isRight = true;

	}

	public void ClickLeft(){
		HORIZONTAL=-1;
		if (isRight) {
			isRight=false;
		}
		isLeft = true;
	}

	/// <summary>
	/// Releasing left clears the input only when the right side is not held.
	/// </summary>
	public void ClickLeftUP(){
		if (!isRight) {
				HORIZONTAL=0;
				isLeft=false;
		}
	}

	public void ClickRightUp(){
		if (!isLeft) {
			HORIZONTAL=0;
			isRight=false;
		}
	}

}
