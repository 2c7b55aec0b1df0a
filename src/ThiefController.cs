/*
 * Steers a CharacterController along a chain of node objects. Each frame it picks a turn direction
 * toward the current node and builds steering into the wanted heading ang. The travel heading
 * auxAng then chases ang, and the thief moves along auxAng with gravity. Flag triggers advance the
 * node index, either once through the list or in a repeating loop. While active it drops coins
 * and, optionally, fuel behind itself.
 */
using UnityEngine;





public class ThiefController : MonoBehaviour {

	float speed;
	public float speedAccel = 0.1F;
	public float speedMax = 7F;
	
	
	float steering;
	public float steeringMax = 4f;	
	public float steeringAcel = 12f;
	
	float gravity = 8.0F;
	Vector3 moveDirection = Vector3.zero;
	
	
	public GameObject CoinPrefab;

	public GameObject[] Nodes;
	int currentNode;
	
	/// <summary>
	/// ang is the heading the thief wants, in degrees. auxAng is the heading it actually travels
	/// and faces.
	/// </summary>
	float ang;
	float auxAng;
	
	float driftDelay = 10f;
	
	bool isFalling;
	
	CharacterController controller;
	
	float contTurnLeft;
	float contTurnRight;
	
	bool turnLeft;
	bool turnRight;
	bool driftLeft;
	bool driftRight;
	
	/// <summary>
	/// Gates steering, acceleration and drops. It is set after delayAction in one-way mode, or once
	/// GameVar.canGO is true in loop mode.
	/// </summary>
	bool readyForAction;
	
	float delayAction=1.5f;
	float coinDelay;
	public float coinDelayMax = 1.0f;
	public float coinMax=10f;
	
	public bool isLoop;
	
	public bool isDropFuel;
	public float fuelTimeMax = 5;
	public float fuelTime = 5;
	public GameObject FuelGO;




	// Use this for initialization
	void Start () {


		ang = auxAng = transform.eulerAngles.y;
		
		controller = GetComponent<CharacterController>();
		
	}
	
	void OnTriggerEnter(Collider collider){
		
		// In one-way mode any flag advances the node and is hidden, and the index stops at the
		// last node. In loop mode only the flag named for the current node counts, and the index
		// wraps to 0.
		if (!isLoop) {
			
			if (collider.gameObject.tag == "ThiefFlag") {
				
				collider.gameObject.SetActive (false);
				currentNode++;
				
				if (currentNode > Nodes.Length - 1) {
					currentNode = Nodes.Length - 1;
				}
				
			}
			
		} else {
			
			if (collider.gameObject.tag == "ThiefFlag") {
				
				if (collider.gameObject.name == "Node" + currentNode) {
					
					currentNode++;
					
					if (currentNode > Nodes.Length - 1) {
						currentNode = 0;
					}
					
				}
				
			}
			
		}

		
	}
	

	void Update () {

		float difx = 0;
		float difz = 0;
		float angle = 0;
		if (!GameVar.isPaused) {


			
			if (readyForAction) {
				
				coinDelay -= Time.deltaTime;
				
				// coinDelay starts at 0, so the first coin drops as soon as the thief is ready; no
				// more than coinMax coins are ever dropped.
				if (coinDelay <= 0) {
					if (coinMax>0) {

						coinMax--;

						Instantiate (CoinPrefab, new Vector3 (transform.position.x, 0.5f, transform.position.z), Quaternion.identity);

					}
					
					coinDelay = coinDelayMax;
					
				}

				if (isDropFuel) {
					fuelTime -= Time.deltaTime;
					if (fuelTime <= 0) {
						Instantiate (FuelGO, new Vector3 (transform.position.x, -.03107929f, transform.position.z), Quaternion.identity);
						fuelTime = fuelTimeMax;
					}
				}
				// Atan2(x, z) measures heading from +Z toward +X, like Unity yaw. A node straight
				// along +X gives 90, floored to whole degrees.
				difz = Nodes [currentNode].transform.position.z - transform.position.z;
				difx = Nodes [currentNode].transform.position.x - transform.position.x;
				angle = Mathf.Floor (Mathf.Atan2	(difx, difz) / Mathf.Deg2Rad);
				
				
				
				
				// Brings a copy of ang into 0..360 by one turn either way for comparison; ang
				// itself is unchanged.
				float angleA = ang;
				
				
				
				
				if (angleA>360) {
					angleA-=360;
				}
				
				
				if (angleA<0) {
					angleA+=360;
				}
				
				
				if (angle<0) {
					angle+=360;
				}
				
				
				
				//CASE I
				if (angleA>=0 && angleA<=90) {
					
					// With the heading in 0..90 and the target in 270..360, the short way crosses
					// 0, so the thief turns left, which lowers ang. Otherwise it turns toward the
					// larger angle, and right raises ang.
					if (angle>=270 && angle<=360 ) {
						turnLeft = true;
						turnRight = false;
					} else if (angleA>angle) {
						turnLeft = true;
						turnRight = false;
					} else {
						turnRight = true;
						turnLeft = false;
					}
					
					
				} else if (angleA>=270 && angleA<=360 ) { //CASE II
					
					// This is the mirror case: with the heading near 360 and the target in 0..90,
					// turning right wraps forward.
					if (angle>=0 && angle<=90) {
						turnRight = true;
						turnLeft = false;
					} else if (angleA>angle) {
						turnLeft = true;
						turnRight = false;
					} else {
						turnRight = true;
						turnLeft = false;
					}
					
					
					
				} else   {//restante
					
					// Picks the shorter arc. For example, heading 100 and target 300 differ by
					// 200, so turning left through 0, which is 160 degrees, wins.
					if (angle >= angleA) {
						
						if (Mathf.Abs (angleA - angle) <= 180) {
							turnRight = true;
							turnLeft = false;
						} else {
							turnLeft = true;
							turnRight = false;
						}
						
					} else {
						
						if (Mathf.Abs (angleA - angle) <= 180) {
							turnRight = false;
							turnLeft = true;
							
						} else {
							turnLeft = false;
							turnRight = true;
						}
						
					}
					
				}
				
				
				if (Mathf.Floor (angleA) == Mathf.Floor (angle)) {
					turnLeft = false;
					turnRight = false;
				}


				// Within 5 degrees the heading snaps onto the target and no further turn is
				// requested.
				if (Mathf.Abs (angleA - angle) < 5) {

					ang=angle;
					turnLeft = false;
					turnRight = false;
				}

				
				// Speed grows by speedAccel per frame, not per second, up to speedMax; a falling
				// thief stops accelerating.
				if (speed < speedMax && !isFalling) {
					speed += speedAccel;
					if (speed > speedMax) {
						speed = speedMax;
					}
				}

				if (speed>speedMax) {
					speed=speedMax;
				}

				if (turnRight) {
					
					// Any steering in the opposite direction is dropped first, so a new turn
					// starts from 0.
					if (steering < 0) {
						steering = 0;
					}
					
					contTurnLeft = 0;
					contTurnRight += Time.deltaTime;
					steering += steeringAcel * Time.deltaTime; 
					if (steering > steeringMax) {
						steering = steeringMax;
					}
				}
				
				if (turnLeft) {
					
					
					if (steering > 0) {
						steering = 0;
					}
					
					
					contTurnRight = 0;
					contTurnLeft += Time.deltaTime;
					steering -= steeringAcel * Time.deltaTime; 
					if (steering < -steeringMax) {
						steering = -steeringMax;
					}
				}
				
				if (!turnLeft && !turnRight) {
					contTurnRight = 0;
					contTurnLeft = 0;
					steering=steering*0.93f;

				}
				
				
				
			}
			
			
			
			
			
			
			if (ang>=0 && ang<=90) {
				
				if (auxAng >= 270 && auxAng<=360 ) {
					driftLeft = true;
					driftRight = false;
				} else if (ang > auxAng) {
					driftLeft = true;
					driftRight = false;
				} else {
					driftRight = true;
					driftLeft = false;
				}
				
				
			} else if (ang>=270 && ang<=360 ) {
				
				if (auxAng >= 0 && auxAng<=90) {
					driftRight = true;
					driftLeft = false;
				} else if (ang > auxAng) {
					driftLeft = true;
					driftRight = false;
				} else {
					driftRight = true;
					driftLeft = false;
				}
				
				
				
			} else   {
				
				
				if (auxAng >= ang) {
					
					if (Mathf.Abs (ang - auxAng) <= 180) {
						driftRight = true;
						driftLeft = false;
					} else {
						driftLeft = true;
						driftRight = false;
					}
					
				} else {
					
					if (Mathf.Abs (ang - auxAng) <= 180) {
						driftRight = false;
						driftLeft = true;
					} else {
						driftLeft = false;
						driftRight = true;
					}
					
				}
				
				
			}
			
			if (driftLeft) {
				
				// auxAng moves steeringMax*speedMax/(driftDelay/10) degrees per frame, which is
				// 4*7/1 = 28 with the defaults. It is clamped so it does not pass ang.
				auxAng-= steeringMax*speedMax/(driftDelay/10);
				if (auxAng<ang) {
					
					auxAng=ang;
				}
			}
			if (driftRight) {
				auxAng+= steeringMax*speedMax/(driftDelay/10);
				if (auxAng>ang) {
					
					auxAng=ang;
				}
			}
			
			driftRight= driftLeft= false;
			
			
			
			
			
			
			
			// Heading 0 moves along +Z and 90 along +X, matching the Atan2 target angle;
			// moveDirection.y carries over so gravity can build up.
			float x = Mathf.Sin(auxAng*Mathf.PI/180) * speed;
			
			float z = Mathf.Cos(auxAng*Mathf.PI/180) * speed;
			moveDirection = new Vector3(x , moveDirection.y ,  z);
			
			
			
			
			// steering loses 10% each frame and is then added to ang in degrees.
			steering -= steering*0.1f;
			ang+= steering;
			
			
			// On the ground the body faces auxAng. In the air it gains downward speed, loses 3%
			// speed per frame and pitches 180 degrees per second. It stops accelerating below y -3
			// and is deactivated below y -18.
			if (controller.isGrounded) {
				transform.eulerAngles = new Vector3(0,auxAng,0);
			} else {
				
				moveDirection.y -= gravity * Time.deltaTime;
				
				
				if (!isFalling) {
					if (transform.position.y < -3f) {
						isFalling = true;
						
					}
				}
				
				
				speed=speed*0.97f;
				
				transform.Rotate( new Vector3(180* Time.deltaTime,0,0   ));
				
				if (transform.position.y < -18) {
					gameObject.SetActive(false);
					
				}
				
				
			}						
			
			controller.Move(moveDirection * Time.deltaTime);
			
			
			
			if (!isLoop) {
				
				if (delayAction > 0) {
					delayAction -= Time.deltaTime;
				} else {
					readyForAction = true;
				}
				
			} else {
				
				if (!readyForAction) {//first time, is go-go-go
					if (GameVar.canGO) {//first time player go
						readyForAction = true;
					}
				}
				
			}
			
		}
		
	}

}
