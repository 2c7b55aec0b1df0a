/*
 * Implements an on-screen joystick. After ActivateButton, holding a press drags image toward the
 * pointer within a radius. The knob position, a 0..1 strength in distance and a heading in angulo
 * are published through static fields. On release the knob is recentred.
 */
using UnityEngine;
using UnityEngine.UI;

public class VirtualMove : MonoBehaviour {

	public Image image;
	
	float iniX, iniY;
	
	public static float angulo;
	public static float posX,posY, distance;
	
	private bool isActivated;
	float pp;
	float maxDist;
	
	// Use this for initialization
	void Start () {
		
		iniX = image.transform.position.x;
		iniY = image.transform.position.y;

		// The radius scales with screen width against an 800-pixel reference, so a 1600-pixel
		// screen gives pp 2 and a radius of 310.
		pp = Screen.width / 800f;
		maxDist = 155* pp;
		
	}
	
	public static void SetAngulo(float ang) {
		angulo = ang;
	}
	
	public static float GetAngulo() {
		return angulo;
	}
	
	public static float GetPosX() {
		return posX;
	}
	public static float GetPosY() {
		return posY;
	}
	
	public void ActivateButton() {
		isActivated = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Input.GetMouseButton(0)) {
			
			
			if (isActivated) {
				SetController (Input.mousePosition.x, Input.mousePosition.y);
			}
			
		} else {
			ResetJoystick();
			
		}
		
	}
	
	void SetController(float ctrlX, float ctrlY)
	{
		
		float movPosX = iniX - ctrlX;
		float movPosY = iniY - ctrlY;
		
		float d = Mathf.Sqrt( movPosX * movPosX + movPosY * movPosY);
		
		if (d > maxDist) {
			
			d = maxDist;
		}
		// distance is the pull as a fraction of the radius. Above 0.54 it becomes 1; otherwise 0.3
		// is added, so 0.4 becomes 0.7.
		distance = d*100/maxDist /100;
		if (distance>.54f){
			
			distance = 1;
		}else{
			distance+=.3f;
			if(distance>1){
				distance = 1;
			}
			
		}
		
		
		// movPos points from the pointer back to the centre, so the minus signs put the knob on
		// the pointer side. A pointer straight above gives -90 degrees, which the +90 turns into
		// angulo 0.
		float angleInRadians = Mathf.Atan2 (movPosY, movPosX);
		
		posX = -d * Mathf.Cos(angleInRadians) + iniX;
		posY = -d * Mathf.Sin(angleInRadians) + iniY;
		
		// this values are used only to know where position TO MOVE THE STICK AND POINT
		
		angulo = angleInRadians / Mathf.Deg2Rad + 90;
		
		image.transform.position = new Vector3 (posX, posY, 0f);
		
	}
	
	
	private void ResetJoystick(){
		isActivated= false;
		
		posX=0;
		posY=0;
		
		image.transform.localPosition = new Vector3 (posX, posY, 0f);
		
	}
}
