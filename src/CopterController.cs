/*
 * Drives an enemy helicopter that climbs to cruise height, chases the player while its fuel lasts,
 * then heads back to where it started. Nothing moves except the spinning rotors until
 * ReadyForAction sets readyForAction. Each frame, Update works out the heading to the target and
 * turns the steering heading ang toward it. A second heading, auxAng, follows ang in fixed steps,
 * and the body is rotated and moved along auxAng. While the player is within MinShootDist, the
 * helicopter fires paired bullets on a cooldown, using the same AudioSource that plays its engine
 * sound.
 */
using UnityEngine;

public class CopterController : MonoBehaviour
{
    Vector3 moveDirection = Vector3.zero;
    /// <summary>
    /// True while the helicopter is still climbing; once it is false, Update switches to pursuit.
    /// </summary>
    bool onGround = true;
    /// <summary>
    /// Cruise height: the climb stops when transform.position.y reaches this value.
    /// </summary>
    float airSize = 4.7f;
    public float speedMax = 9f;
    public float speedAccel = 9f;
    public float steeringMax = 5f;
    public float steeringAcel = 16f;
    public float elevationSpeed = 2f;
    private float speed;
    private float steering;
    public float shootDelayMax = 0.25f;
    public GameObject Player;
    public GameObject wLeft; public GameObject wRight;
    public Transform Heli1;
    public Transform Heli2;
    public GameObject bulletPrefab;
    public GameObject playerObject3D;
    public AudioClip sfxShoot;
    private AudioSource sfxCop;
	private CharacterController controller;
    private float contTurnLeft;
    private float contTurnRight;
    private bool turnLeft;
    private bool turnRight;
    private bool driftLeft;
    private bool driftRight;
    /// <summary>
    /// Divisor of the per-frame drift step: a larger value makes auxAng follow ang more slowly.
    /// </summary>
    public float driftDelay = 10f;

	private bool readyForAction;
    //Persecution
    public float MinShootDist = 200f;
	/// <summary>
	/// Steering heading in degrees. It is turned toward the target and moved by steering each
	/// frame.
	/// </summary>
	private float ang;
    /// <summary>
    /// Heading actually used for rotation and movement. It trails ang by the drift step.
    /// </summary>
    private float auxAng;

    /// <summary>
    /// Seconds of pursuit left. It is decreased in place while flying, so it is not refilled for
    /// this instance.
    /// </summary>
    public float FuelDuration = 5f;
    private float shootDelay;
    Vector3 initPos;
	// Use this for initialization
	void Start () {
		// Both headings start at the current yaw, so there is no drift on the first frame.
		ang = auxAng = transform.eulerAngles.y;
	    controller = GetComponent<CharacterController>();
        sfxCop = GetComponent<AudioSource>();
        // Remembered as the place to return to when FuelDuration runs out.
        initPos = transform.position;
	}

	/// <summary>
	/// Starts the engine sound and enables flight; until this is called, Update only spins the
	/// rotors.
	/// </summary>
	public void ReadyForAction(){
		GameVar.CheckSFXVol(sfxCop, false);
		sfxCop.Play();
		readyForAction = true;
	}

	// Update is called once per frame
	void Update () {
        float deltaX = 0;
        float deltaZ = 0;
        float newAng = 0;
        float distance = 0;
		if (!GameVar.isPaused) {
			// The rotors spin at 450 degrees per second whenever the game is not paused, even
			// before takeoff.
			Heli1.Rotate (new Vector3 (0, 0, 450 * Time.deltaTime));
			Heli2.Rotate (new Vector3 (0, 0, 450 * Time.deltaTime));
			if (GameVar.canGO && GameVar.gameStatus == "" && readyForAction) {
				//FLYING UP
				if (onGround) {
					Vector3 heliPos = transform.position;
					// Climbs at elevationSpeed units per second. The else branch snaps any
					// overshoot back to airSize and ends the climb.
					if (transform.position.y < airSize) {
						heliPos.y += elevationSpeed * Time.deltaTime;
						transform.position = heliPos;
					} else {
						if (heliPos.y > airSize) {
							heliPos.y = airSize;
							transform.position = heliPos;
						}
						onGround = false;
					}
				} else {
                    //looking for
                    FuelDuration -= Time.deltaTime;//LA HELI TIENE EL COMBUSTIBLE PROGRAMADO EN LA VARIABLE
                    // With no fuel left, the target becomes initPos. Setting distance to 4000
                    // keeps the shooting check false unless MinShootDist is set above 4000.
                    if (FuelDuration < 0)//SI SE ACABA EL COMBUSTIBLE=ESTO
                    {
                        deltaZ = initPos.z - transform.position.z;
                        deltaX = initPos.x - transform.position.x;
                        distance = 4000;
                    }
                    else
                    {
                        deltaZ = Player.transform.position.z - transform.position.z;
                        deltaX = Player.transform.position.x - transform.position.x;
                        distance = Mathf.Sqrt(deltaZ * deltaZ + deltaX * deltaX);
                    }

                    
					// Atan2(x, z) measures the heading from +Z toward +X, as Unity yaw does.
					// Dividing by Deg2Rad and flooring gives whole degrees in
					// -180..180, which is shifted to 0..360 below.
					newAng = Mathf.Floor(Mathf.Atan2(deltaX, deltaZ) / Mathf.Deg2Rad);

					//changing direction
					float angAux = ang;
					// A single adjustment, so only values within one turn outside 0..360 are
					// brought back into range.
					if(angAux > 360){
						angAux -= 360;
					}
					if(angAux < 0){
						angAux += 360;
					}

					if(newAng < 0){
						newAng += 360;
					}

					// The three branches pick the shorter way round across the 0/360 seam. For
					// example, angAux 10 and newAng 300 gives a left turn (decreasing angle), and
					// angAux 300 and newAng 20 gives a right turn.
					if(angAux >= 0 && angAux <= 90){
						if(newAng >= 270 && newAng <= 360){
							turnLeft = true; turnRight = false;
                        }else if(angAux > newAng){
							turnLeft = true; turnRight = false;
						}
						else{
							turnRight = true; turnLeft = false;
						}
					}else if(angAux >= 270 && angAux <= 360){
						if(newAng >= 0 && newAng <= 90){
							turnRight = true; turnLeft = false;
						}else if(angAux > newAng){
							turnLeft = true; turnRight = false;
						}else{
							turnRight = true; turnLeft = false;
						}
					}else{
						// Away from the seam, the sign and size of the difference decide the turn.
						// For example, angAux 100 and newAng 250 differ by 150, which is at most
						// 180, so the helicopter turns right.
						if(newAng >= angAux){
							if(Mathf.Abs(angAux - newAng) <= 180){
								turnRight = true; turnLeft = false;
							}else{
								turnLeft = true; turnRight = false;
							}
						}else{
							if(Mathf.Abs(angAux - newAng) <= 180){
								turnRight = false; turnLeft = true;
							}else{
								turnLeft = false; turnRight = true;
							}
						}
					}

					// Stops turning when both headings fall in the same whole degree.
					if(Mathf.Floor(angAux) == Mathf.Floor(newAng)){
						turnLeft = false; turnRight = false;
					}

					// Within 5 degrees, ang snaps straight to the target. For example, angAux 92
					// and newAng 95 gives ang = 95 with no turn.
					if(Mathf.Abs(angAux - newAng) < 5){
						ang = newAng;
						turnLeft = false; turnRight = false;
					}

					//accelerating
					if(speed < speedMax){
						speed += speedAccel * Time.deltaTime;
						if(speed > speedMax){
							speed = speedMax;
						}
					}

					//Turning Right
					if(turnRight){

						// Any leftover left steering is dropped, so the turn reverses at once
						// instead of unwinding first.
						if(steering < 0){
							steering = 0;
						}

						contTurnLeft = 0;

						contTurnRight = contTurnRight + Time.deltaTime;
						
						steering += steeringAcel * Time.deltaTime;
						// The model only banks after half a second of continuous turning, easing
						// its roll toward 15 degrees.
						if(contTurnRight > 0.5f){
							float rotZ = playerObject3D.transform.localEulerAngles.z;
							float newRotZ = Mathf.LerpAngle(rotZ, 15, Time.deltaTime * 10);
							playerObject3D.transform.localEulerAngles = new Vector3(0,0,newRotZ);
						}
						if(steering > steeringMax){
							steering = steeringMax;
						}

					}

					//Turning Left
					if(turnLeft){

						if(steering > 0){
							steering = 0;
						}

						contTurnRight = 0;

						contTurnLeft = contTurnLeft + Time.deltaTime;

						// Mirrors the right turn: the model banks toward -15 degrees after half a
						// second of turning left.
						if(contTurnLeft > 0.5f){
							float rotZ = playerObject3D.transform.localEulerAngles.z;
							float newRotZ = Mathf.LerpAngle(rotZ, -15, Time.deltaTime * 10);
							playerObject3D.transform.localEulerAngles = new Vector3(0,0,newRotZ);
						}

						steering -= steeringAcel * Time.deltaTime;
						if(steering < -steeringMax){
							steering = -steeringMax;
						}
					}

					// When not turning, the model is levelled at once and the steering fades by 7
					// percent each frame.
					if(turnLeft == false && turnRight == false){
						contTurnRight = 0;
						contTurnLeft = 0;
						playerObject3D.transform.localEulerAngles = new Vector3(0,0,0);
						steering = steering * 0.93f;
					}

                    ////DRIFTING

                    if (ang >= 0 && ang <= 90)
                    {
                        // Uses the same seam-aware rules as the turn choice, this time deciding
                        // which way auxAng must move to reach ang.
                        if (auxAng >= 270 && auxAng <= 360)
                        {
                            driftLeft = true; driftRight = false;
                        }
                        else if (ang > auxAng)
                        {
                            driftLeft = true; driftRight = false;
                        }
                        else
                        {
                            driftRight = true; driftLeft = false;
                        }
                    }
                    else if (ang >= 270 && ang <= 360)
                    {
                        if (auxAng >= 0 && auxAng <= 90)
                        {
                            driftRight = true; driftLeft = false;
                        }
                        else if (ang > auxAng)
                        {
                            driftLeft = true; driftRight = false;
                        }
                        else
                        {
                            driftRight = true; driftLeft = false;
                        }
                    }
                    else
                    {
                        if (auxAng >= ang)
                        {
                            if (Mathf.Abs(ang - auxAng) <= 180)
                            {
                                driftRight = true; driftLeft = false;
                            }
                            else
                            {
                                driftLeft = true; driftRight = false;
                            }
                        }
                        else
                        {
                            if (Mathf.Abs(ang - auxAng) <= 180)
                            {
                                driftRight = false; driftLeft = true;
                            }
                            else
                            {
                                driftLeft = false; driftRight = true;
                            }
                        }
                    }


                    if (driftLeft)
                    {
                        // The step is fixed per frame rather than scaled by deltaTime: with
                        // defaults it is 5 * 9 / 10 = 4.5 degrees. The clamp stops auxAng from
                        // passing ang.
                        auxAng -= (steeringMax * speedMax / driftDelay);
                        if (auxAng < ang)
                        {
                            auxAng = ang;
                        }
                    }

                    if (driftRight)
                    {
                        auxAng += (steeringMax * speedMax / driftDelay);
                        if (auxAng > ang)
                        {
                            auxAng = ang;
                        }
                    }
                    // Both flags are cleared so that each frame decides the drift direction again.
                    driftLeft = driftRight = false;

                    
					// Sin gives X and Cos gives Z, matching the Atan2(x, z) heading. At auxAng 90
					// and speed 9, newX = 9 and newZ = 0.
					float newX = Mathf.Sin(auxAng * Mathf.PI / 180) * speed;
        	        float newZ = Mathf.Cos(auxAng * Mathf.PI / 180) * speed;
					
		        	// The cooldown only counts down while the player is inside MinShootDist, so
		        	// the first shot after re-entering range may wait.
		        	if (distance < MinShootDist) {
		        		if (shootDelay <= 0) {
		        			// After the first shot, the clip stays set to sfxShoot in place of the
		        			// one ReadyForAction played.
		        			if (sfxCop.clip != sfxShoot) {
		        				sfxCop.clip = sfxShoot;
		        			}

		        			GameVar.CheckSFXVol(sfxCop, false);
		        			sfxCop.Play ();
		        			// One bullet leaves from each wing point, facing the same way as the
		        			// helicopter.
		        			Instantiate (bulletPrefab, wLeft.transform.position, transform.rotation);
		        			Instantiate (bulletPrefab, wRight.transform.position, transform.rotation);
		        			shootDelay = shootDelayMax;
		        		} else {
		        			shootDelay -= Time.deltaTime;
		        		}
		        	}


		        		
		                // Keeps the previous vertical component; only X and Z come from the
		                // heading.
		                moveDirection = new Vector3(newX, moveDirection.y, newZ);
		                // Steering loses 10 percent before being added, so a steering of 5 turns
		                // ang by 4.5 degrees this frame.
		                steering = steering - (steering * 0.1f);
		                ang += steering;
		                // The body faces auxAng rather than ang, so the visible heading lags
		                // behind the steering.
		                transform.eulerAngles = new Vector3(0, auxAng, 0);
		                controller.Move(moveDirection * Time.deltaTime);
        		}
			} else if(GameVar.gameStatus != "") {
				// Once a game status is set, speed is reset so the helicopter starts again from
				// rest.
				speed = 0;
			}
		}
	}
}
