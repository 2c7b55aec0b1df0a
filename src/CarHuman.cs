/*
 * Drives a computer-run car around a looping chain of waypoint objects with a CharacterController.
 * Trigger hits advance currentNode. Each unpaused Update steers the target heading ang toward that
 * node, while auxAng trails ang in clamped steps and sets both motion and yaw. Speed ramps to
 * speedMax unless the car is falling. Off the ground it falls, tumbles and is finally deactivated.
 */
using UnityEngine;

public class CarHuman : MonoBehaviour {

	public float speedAccel = 0.1f;

	public float speedMax = 7;

	public float steeringMax = 4;

	public float steeringAcel = 12;

	/// <summary>
	/// speed is forward units per second; steering is degrees added to ang each frame, negative for
	/// left.
	/// </summary>
	private float speed, steering;

	public GameObject[] Nodes;

	private int currentNode;

	private float ang, auxAng;

	private bool isFalling;

	CharacterController controller;
	private float gravity = 8;
	private float contTurnLeft, contTurnRight;
	private Vector3 moveDirection = Vector3.zero;
	private bool turnLeft, turnRight;
	private bool driftLeft, driftRight;
	private float driftDelay = 3f;

	// Use this for initialization
	void Start () {
		// Both headings start at the placed yaw, so the car does not drift on its first frame.
		ang = auxAng = transform.eulerAngles.y;
		controller = GetComponent<CharacterController>();
	}

	void OnTriggerEnter(Collider collider){
		// Only the flag named with the current index counts, so flags must be crossed in order,
		// and a repeated or skipped flag does nothing.
		if(collider.gameObject.tag == "CarFlag" && collider.gameObject.name == "CarFlag"+currentNode){
			currentNode += 1;
			// Wraps after the last node to make a loop: with three Nodes the index runs 0, 1, 2,
			// 0.
			if(currentNode > Nodes.Length-1){
				currentNode = 0;
			}
		}
	}

	// Update is called once per frame
	Vector3 mPos;
	void Update () {
		float distancia, distanciaX, anguloAlvo = 0;
		// Turn characters to target:
		if(GameVar.isPaused == false){
			distancia = (Nodes[currentNode].transform.position.z-transform.position.z);
			distanciaX = (Nodes[currentNode].transform.position.x-transform.position.x);
			
			// Atan2(x, z) measures heading from +Z toward +X, as Y rotation does. For example,
			// dx=1 and dz=1 give 45 degrees, floored to whole degrees and moved into 0..360 below.
			anguloAlvo = Mathf.Floor(Mathf.Atan2(distanciaX, distancia)/Mathf.Deg2Rad);
			
			// Only this copy is wrapped into 0..360; ang itself can go past that range.
			float newAngle = ang;
			
			if(newAngle > 360){
				newAngle -= 360;
			}
			if(newAngle < 0){
				newAngle += 360;
			}
			
			if(anguloAlvo < 0){
				anguloAlvo += 360;
			}
			
			
			// Headings near 0 and near 360 are handled apart so turns can cross north. With ang 80
			// and target 45 the car turns left, and with ang 10 and target 300 it also turns left.
			if(newAngle >= 0 &&  newAngle <= 90){
				if(anguloAlvo >=270 && anguloAlvo <= 360){
					turnLeft = true;
					turnRight = false;
				}else if(newAngle > anguloAlvo){
					turnLeft = true;
					turnRight = false;
				}else{
					turnRight = true;
					turnLeft = false;
				}
			}else if(newAngle >= 270 && newAngle <= 360){
				if(anguloAlvo >=0 && anguloAlvo <= 90){
					turnRight = true;
					turnLeft = false;
				}else if(newAngle > anguloAlvo){
					turnLeft = true;
					turnRight = false;
				}else{
					turnRight = true;
					turnLeft = false;
				}	
			}else{
				// Between 90 and 270, the car turns right if the target is up to 180 degrees
				// ahead, otherwise left.
				if(anguloAlvo >= newAngle){
					if(Mathf.Abs(newAngle-anguloAlvo) <= 180){
						turnRight = true;
						turnLeft = false;
					}else{
						turnLeft = true;
						turnRight = false;
					}
				}else{
					if(Mathf.Abs(newAngle-anguloAlvo) <= 180){
						turnRight = false;
						turnLeft = true;
					}else{
						turnLeft = false;
						turnRight = true;
					}
				}
			}
			
			
			if(Mathf.Floor(newAngle) == Mathf.Floor(anguloAlvo)){
				turnLeft = false;
				turnRight = false;
			}
			
			// Within 5 degrees the heading snaps onto the target and turning stops.
			if(Mathf.Abs(newAngle-anguloAlvo) < 5){
				ang = anguloAlvo;
				turnLeft = false;
				turnRight = false;
			}
			
			
			if(speed < speedMax && !isFalling){
				speed += speedAccel;
				if(speed > speedMax){
					speed = speedMax;
				}
			}
			if(speed > speedMax){
				speed = speedMax;
			}
			
			if(turnRight == true){
				// A change of side zeroes steering first, so the new turn starts from zero.
				if(steering < 0){
					steering = 0;
				}
				contTurnLeft = 0;
				contTurnRight += Time.deltaTime;
				steering += steeringAcel*Time.deltaTime;
				if(steering > steeringMax){
					steering = steeringMax;
				}
			}
			
			if(turnLeft == true){
				if(steering > 0){
					steering = 0;
				}
				contTurnRight = 0;
				contTurnLeft += Time.deltaTime;
				steering -= steeringAcel*Time.deltaTime;
				if(steering < -steeringMax){
					steering = -steeringMax;
				}
			}
			// With no turn wanted, steering also loses 7 percent here, on top of the 10 percent
			// decay below.
			if(turnLeft == false && turnRight == false){
				contTurnRight = 0;
				contTurnLeft = 0;
				steering = steering*0.93f;
			}
		}
		
		
		// The same quadrant test, now between ang and auxAng, picks the drift side; this runs even
		// while paused.
		if(ang >= 0 &&  ang <= 90){
			if(auxAng >=270 && auxAng <= 360){
				driftLeft = true;
				driftRight = false;
			}else if(ang > auxAng){
				driftLeft = true;
				driftRight = false;
			}else{
				driftRight = true;
				driftLeft = false;
			}
		}else if(ang >= 270 && ang <= 360){
			if(auxAng >=0 && auxAng <= 90){
				driftRight = true;
				driftLeft = false;
			}else if(ang > auxAng){
				driftLeft = true;
				driftRight = false;
			}else{
				driftRight = true;
				driftLeft = false;
			}	
		}else{
			if(auxAng >= ang){
				if(Mathf.Abs(ang-auxAng) <= 180){
					driftRight = true;
					driftLeft = false;
				}else{
					driftLeft = true;
					driftRight = false;
				}
			}else{
				if(Mathf.Abs(ang-auxAng) <= 180){
					driftRight = false;
					driftLeft = true;
				}else{
					driftLeft = false;
					driftRight = true;
				}
			}
		}
		
		if(driftLeft == true){
			// With defaults the step is 4*7/0.3, about 93 degrees per frame, so the clamp to ang
			// usually ends the drift in one frame.
			auxAng -= steeringMax*(speedMax)/(driftDelay/10.0f);
			if(auxAng < ang){
				auxAng = ang;
			}
		}
		
		if(driftRight == true){
			auxAng += steeringMax*(speedMax)/(driftDelay/10.0f);
			if(auxAng > ang){
				auxAng = ang;
			}
		}
		
		driftLeft = driftRight = false;
		
		// Motion follows auxAng: auxAng 90 at speed 7 gives x=7, z=0.
		float x = Mathf.Sin(auxAng*Mathf.PI/180)*speed;
		float z = Mathf.Cos(auxAng*Mathf.PI/180)*speed;
		moveDirection = new Vector3(x, moveDirection.y, z);
		steering = steering-steering*0.1f;
		ang = ang + steering;
		
		if (controller.isGrounded) {
			transform.eulerAngles = new Vector3(0, auxAng, 0);
			moveDirection.y = -0.5398992f;
		}else{
			moveDirection.y -= gravity * Time.deltaTime;
			// Below -3 acceleration stops. Speed then keeps 97 percent each frame while the car
			// pitches 180 degrees per second, and below -18 it is deactivated.
			if(isFalling == false){
				if(transform.position.y < -3){
					isFalling = true;
				}
			}
			speed = speed*0.97f;
			transform.Rotate(new Vector3(180*Time.deltaTime,0,0));
			if(transform.position.y < -18){
				gameObject.SetActive(false);
			}
		}
		// Move is scaled by deltaTime, so moveDirection is in units per second.
		controller.Move(moveDirection * Time.deltaTime);
	}
}
