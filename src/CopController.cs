/*
 * Drives a chasing cop car with a CharacterController, turning its yaw toward Player each frame
 * and speeding up to a randomized top speed plus a turbo boost. Awake caches the start pose and
 * audio clip, then calls Reset, which restores the pose and re-randomizes the tuning. The car
 * stays idle until ReadyForAction plays its clip and sets readyForAction. Trigger contacts and
 * controller hits spend lives: a car with a life left is knocked backwards, and a car at zero
 * lives spawns wreck effects and sets readyToDie. Once readyToDie is set, Update counts lifeTime
 * down and then calls Reset.
 */
using UnityEngine;

public class CopController : MonoBehaviour {
	public GameObject Player;
	public GameObject turbo;
	public GameObject crash;
	public GameObject dummyLeft;
	public GameObject dummyRight;
	public GameObject playerObject3D;
	public GameObject characterBlow;
	public GameObject characterDrive;
	public GameObject pow;
	public GameObject activator;
	public AudioClip sfxTurbo;
	/// <summary>
	/// Signed speed along yaw ang in units per second; a hit sets it to -6 so the car backs off
	/// before speeding up again.
	/// </summary>
	private float speed = 0f;
	/// <summary>
	/// Degrees added to ang each frame; a positive value turns right and a negative one turns left.
	/// </summary>
	private float steering = 0f;
	public float speedAccel = 0.1f;
	public float speedMax = 7f;
	public float steeringMax = 4f;
	public float steeringAcel = 12f;
	public float turboSpeedMax = 3f;
	/// <summary>
	/// Extra speed added to the speedMax cap while a turbo burst is active or still fading out.
	/// </summary>
	private float turboSpeed = 0f;
	/// <summary>
	/// Seconds left in the current turbo burst; 0 means no burst, and the code tests that value
	/// exactly.
	/// </summary>
	private float turboTime = 0f;
	private float ang = 0f;
	/// <summary>
	/// Eased toward ang in UpdateOriginal at a rate set by steeringMax, speedMax and driftDelay.
	/// </summary>
	private float auxAng = 0f;
	private float gravity = 0.2f;
	/// <summary>
	/// Countdown to the next pair of turbo effects, which spawn every turboCreateDelay seconds.
	/// </summary>
	private float turboCreate = 0f;
	private float turboCreateDelay = 0.1f;
	private AudioSource sfxCop;
	/// <summary>
	/// The AudioSource's starting clip, kept so Reset can restore it after a turbo swaps in
	/// sfxTurbo.
	/// </summary>
	private AudioClip sfxCopClip;
	private Vector3 moveDirection = Vector3.zero;
	private CharacterController controller;
	/// <summary>
	/// Seconds spent turning without a break in each direction; the body starts to lean after 0.5
	/// s.
	/// </summary>
	private float contTurnLeft = 0f;
	private float contTurnRight = 0f;
	private bool turnLeft = false;
	private bool turnRight = false;
	private bool readyForAction = false;
	public bool isAgressive = false;
	private bool readyToDie = false;
	private Vector3 initPosition;
	private Vector3 initAngle;

	public float driftDelay = 1f;

	/// <summary>
	/// Turbo bursts left; Reset picks it with the int Random.Range, whose upper bound is excluded,
	/// so it is 3 to 9.
	/// </summary>
	public int cantTurbo = 1;
	public int maxTurboDist = 10;
	/// <summary>
	/// Hits absorbed before the car is wrecked; the wrecking hit drops it to -1, so later hits
	/// match neither branch.
	/// </summary>
	public int lives = 1;
	private float lifeTime = 6f;
	/// <summary>
	/// Counts down every frame, even while paused; while it is positive, trigger contacts with
	/// another cop are ignored.
	/// </summary>
	public float protectTime = 0f;
	void Awake () {
		ang = auxAng = transform.eulerAngles.y;
		// These caches must be filled before Reset, which restores the car from initPosition and
		// sfxCopClip.
		controller = GetComponent<CharacterController> ();
		sfxCop = GetComponent<AudioSource> ();
		sfxCopClip = sfxCop.clip;
		initPosition = transform.position;
		initAngle = transform.eulerAngles;
		Reset ();
	}
	void Reset () {
		transform.position = initPosition;
		transform.eulerAngles = initAngle;
		readyToDie = false;
		lifeTime = 6f;
		// Each respawn gets fresh random tuning, so cops differ in turbo count, trigger distance,
		// speed and steering.
		cantTurbo = Random.Range(3,10);
		isAgressive = false;
		lives = 1;
		maxTurboDist = Random.Range(5,20);
		readyForAction = false;
		driftDelay = 1f;
		turnRight = false;
		turnLeft = false;
		contTurnLeft = 0f;
		contTurnRight = 0f;
		ang = auxAng = transform.eulerAngles.y;
		turboCreate = 0f;
		turboCreateDelay = 0.1f;
		moveDirection = Vector3.zero;
		speedAccel = Random.Range (0.2f, 0.4f);
		speedMax = Random.Range (11f, 14f);
		speed = 0f;
		steering = 0f;
		steeringMax = Random.Range (16f, 20f);
		steeringAcel = Random.Range (12f, 18f);
		turboSpeed = 0f;
		turboSpeedMax = Random.Range (1f, 4f);
		turboTime = 0f;
		protectTime = 0f;
		// The cop sound comes back in place of the turbo clip.
		sfxCop.clip = sfxCopClip;
		activator.SetActive (true);
		// characterDrive is hidden when the car is wrecked and shown again here.
		characterDrive.SetActive (true);
	}
	void Start () {
	}
	/// <summary>
	/// Static, so it is shared by all cops and the achievement unlock is attempted at most once
	/// while it stays true.
	/// </summary>
	static bool ac_fearless = false;
	void OnTriggerEnter (Collider collider) {
		// Handles only objects tagged Cop, and only while this car's protectTime has run out.
		if (collider.gameObject.GetInstanceID () != gameObject.GetInstanceID ()) {
			if (collider.gameObject.tag == "Cop" && protectTime <= 0) {
				if (!GameVar.achievements [7] && !ac_fearless) {
					GameVar.UnlockAchievement (GameVar.listAchievements [7]);
					ac_fearless = true;
				}
				CopController otherCop = collider.gameObject.GetComponent<CopController> ();
				if (otherCop) {
					// Protects the other cop for 0.5 s, so if its own trigger callback for this
					// contact runs afterwards, it skips the hit.
					otherCop.protectTime = 0.5f;
					// Wreck: crash spawns at ground level, pow spawns at height 2, and the driver
					// model is swapped for characterBlow in the same pose.
					if (lives == 0) {
						readyForAction = false;
						Instantiate (crash, new Vector3 (transform.position.x, 0f, transform.position.z), Quaternion.identity);
						Instantiate (pow, new Vector3 (transform.position.x, 2f, transform.position.z), Quaternion.identity);
						lives--;
						speed = 0f;
						var rot = characterDrive.transform.rotation;
						var pos = characterDrive.transform.position;
						pos.y = 2f;
						characterDrive.SetActive (false);
						Instantiate (characterBlow, pos, rot);
						readyToDie = true;
					} else if (lives >= 1) {
						lives--;
						Instantiate (crash, new Vector3 (transform.position.x, 0f, transform.position.z), Quaternion.identity);
						// Knockback: the car reverses, and UpdateOriginal brings speed back up by
						// speedAccel each frame.
						speed = -6f;
					}
				} else {
					// Reached only for Cop-tagged objects that have no CopController.
					CarHuman car = collider.gameObject.GetComponent<CarHuman> ();
					if (car) {
						if (lives == 0) {
							readyForAction = false;
							Instantiate (crash, new Vector3 (transform.position.x, 0f, transform.position.z), Quaternion.identity);
							Instantiate (pow, new Vector3 (transform.position.x, 2f, transform.position.z), Quaternion.identity);
							lives--;
							speed = 0f;
							var rot = characterDrive.transform.rotation;
							var pos = characterDrive.transform.position;
							pos.y = 2f;
							characterDrive.SetActive (false);
							Instantiate (characterBlow, pos, rot);
							readyToDie = true;
						} else if (lives >= 1) {
							lives--;
							Instantiate (crash, new Vector3 (transform.position.x, 0f, transform.position.z), Quaternion.identity);
							speed = -6f;
						}
					}
				}
			}
		}
	}
	void OnControllerColliderHit (ControllerColliderHit hit) {
		// Any solid contact except the floor or the car itself costs a life, with no protectTime
		// check.
		if (hit.gameObject.tag != "Floor") {
			if (hit.gameObject.GetInstanceID () != gameObject.GetInstanceID ()) {
				if (hit.gameObject.tag == "Cop") {
					if (!GameVar.achievements [7] && !ac_fearless) {
						GameVar.UnlockAchievement (GameVar.listAchievements [7]);
						ac_fearless = true;
					}
				}
				if (lives == 0) {
					readyForAction = false;
					Instantiate (crash, new Vector3 (transform.position.x, 0f, transform.position.z), Quaternion.identity);
					Instantiate (pow, new Vector3 (transform.position.x, 2f, transform.position.z), Quaternion.identity);
					lives--;
					speed = 0f;
					var rot = characterDrive.transform.rotation;
					var pos = characterDrive.transform.position;
					pos.y = 2f;
					characterDrive.SetActive (false);
					Instantiate (characterBlow, pos, rot);
					readyToDie = true;
				} else if (lives >= 1) {
					lives--;
					Instantiate (crash, new Vector3 (transform.position.x, 0f, transform.position.z), Quaternion.identity);
					speed = -6f;
				}
			}
		}
	}

	public void ReadyForAction () {
		// Starts the chase: plays the current clip at the volume GameVar.CheckSFXVol sets and lets
		// UpdateOriginal steer.
		GameVar.CheckSFXVol (sfxCop, false);
		sfxCop.Play ();
		readyForAction = true;
	}
	Vector3 mPos;
	void UpdateOriginal () {
		protectTime -= Time.deltaTime;
		float x = 0f;
		float z = 0f;
		float angTarget = 0f;
		float distTarget = 0f;
		mPos = moveDirection * Time.deltaTime;
		// Moves by last frame's moveDirection first, so the velocity worked out below takes effect
		// on the next frame.
		controller.Move (mPos);
		if (GameVar.isPaused == false) {
			if (GameVar.canGO && GameVar.gameStatus == "" && readyForAction) {
				z = Player.transform.position.z - transform.position.z;
				x = Player.transform.position.x - transform.position.x;
				// Horizontal distance to the player; height is ignored.
				distTarget = Mathf.Sqrt (z * z + x * x);
				if (cantTurbo > 0) {
					// Both turbo triggers need turboTime to be 0, and the first sets it to 2, so
					// at most one burst starts per frame.
					if (distTarget > maxTurboDist && turboTime == 0) { //must turbo
						sfxCop.clip = sfxTurbo;
						GameVar.CheckSFXVol (sfxCop, false);
						sfxCop.Play ();
						cantTurbo--;
						turboTime = 2f;
						turboSpeed = turboSpeedMax;
					}
					if (isAgressive && distTarget < 3f && turboTime == 0) { //must turbo
						sfxCop.clip = sfxTurbo;
						GameVar.CheckSFXVol (sfxCop, false);
						sfxCop.Play ();
						cantTurbo--;
						turboTime = 2f;
						turboSpeed = turboSpeedMax;
					}
				}

				if (turboTime > 0) {
					if (turboCreate <= 0 && controller.isGrounded) {
						turboCreate = turboCreateDelay;
						Instantiate (turbo, new Vector3 (dummyLeft.transform.position.x, 0.25f, dummyLeft.transform.position.z), Quaternion.identity);
						Instantiate (turbo, new Vector3 (dummyRight.transform.position.x, 0.25f, dummyRight.transform.position.z), Quaternion.identity);
					} else {
						turboCreate -= Time.deltaTime;
					}

					turboTime -= Time.deltaTime;
					if (turboTime < 0) {
						// Clamping to exactly 0 is what lets the == 0 tests re-arm turbo and start
						// the fade.
						turboTime = 0f;
						turboCreate = 0;
					}
				}
				if (turboTime == 0 && turboSpeed > 0) {
					// Fades the boost at 10 per second; for example, a boost of 3 is gone 0.3 s
					// after the burst ends.
					turboSpeed -= Time.deltaTime * 10f;
					if (turboSpeed < 0) {
						turboSpeed = 0;
					}
				}
				// Atan2(x, z) measures from +z clockwise like Unity's yaw. Dividing by
				// Deg2Rad converts radians to degrees, giving -180..180, shifted below to 0..360.
				angTarget = Mathf.Atan2 (x, z) / Mathf.Deg2Rad;
				angTarget = Mathf.Floor (angTarget);
				float currAng = ang;
				// One wrap brings ang into 0..360 only if ang lies within -360..720.
				if (currAng > 360) {
					currAng -= 360;
				}
				if (currAng < 0) {
					currAng += 360;
				}
				if (angTarget < 0) {
					angTarget += 360;
				}

				// Near 0/360 the shorter turn crosses the seam: facing 10 with a target of 350
				// turns left, and facing 350 with a target of 5 turns right.
				if (currAng >= 0 && currAng <= 90) {
					if (angTarget >= 270 && angTarget <= 360) {
						turnLeft = true;
						turnRight = false;
					} else if (currAng > angTarget) {
						turnLeft = true;
						turnRight = false;
					} else {
						turnRight = true;
						turnLeft = false;
					}
				} else if (currAng >= 270 && currAng <= 360) {
					if (angTarget >= 0 && angTarget <= 90) {
						turnRight = true;
						turnLeft = false;
					} else if (currAng > angTarget) {
						turnLeft = true;
						turnRight = false;
					} else {
						turnRight = true;
						turnLeft = false;
					}
				} else {
					// Away from the seam, a gap of at most 180 picks the direct way; for example,
					// 100 to 250 (a gap of 150) turns right.
					if (angTarget >= currAng) {
						if (Mathf.Abs (currAng - angTarget) <= 180) {
							turnRight = true;
							turnLeft = false;
						} else {
							turnLeft = true;
							turnRight = false;
						}
					} else {
						if (Mathf.Abs (currAng - angTarget) <= 180) {
							turnRight = false;
							turnLeft = true;
						} else {
							turnLeft = false;
							turnRight = true;
						}
					}
				}
				if (Mathf.Floor (currAng) == Mathf.Floor (angTarget)) {
					turnLeft = false;
					turnRight = false;
				}
				// Within 5 degrees the car snaps straight onto the target and stops steering.
				if (Mathf.Abs (currAng - angTarget) < 5f) {
					ang = angTarget;
					turnLeft = false;
					turnRight = false;
				}
				if (speed < speedMax + turboSpeed) {
					// The per-frame step is not scaled by deltaTime, so acceleration depends on
					// frame rate.
					speed += speedAccel;
					if (speed > speedMax + turboSpeed) {
						speed = speedMax + turboSpeed;
					}
				}
				// Pulls speed down as turboSpeed fades, so the car slows back to speedMax.
				if (speed > speedMax + turboSpeed) {
					speed = speedMax + turboSpeed;
				}
				if (turnRight) {
					// Reversing direction drops the opposite steering to zero first, so the turn
					// starts without lag.
					if (steering < 0f) {
						steering = 0f;
					}
					contTurnLeft = 0f;
					contTurnRight += Time.deltaTime;
					steering += steeringAcel * Time.deltaTime;
					if (contTurnRight > 0.5f) {
						float cz = Mathf.LerpAngle (playerObject3D.transform.localEulerAngles.z, 15, Time.deltaTime * 10f);
						playerObject3D.transform.localEulerAngles = new Vector3 (0, 0, cz);
					}
					if (steering > steeringMax) {
						steering = steeringMax;
					}
				}
				if (turnLeft) {
					if (steering > 0f) {
						steering = 0f;
					}
					contTurnRight = 0f;
					contTurnLeft += Time.deltaTime;
					if (contTurnLeft > 0.5f) {
						float cz = Mathf.LerpAngle (playerObject3D.transform.localEulerAngles.z, -15, Time.deltaTime * 10f);
						playerObject3D.transform.localEulerAngles = new Vector3 (0, 0, cz);
					}
					steering -= steeringAcel * Time.deltaTime;
					if (steering < -steeringMax) {
						steering = -steeringMax;
					}
				}
				if (!turnLeft && !turnRight) {
					contTurnRight = 0f;
					contTurnLeft = 0f;
					playerObject3D.transform.localEulerAngles = new Vector3 (0, 0, 0);
					// Going straight removes the lean and lets steering decay by 7% per frame.
					steering = steering * 0.93f;
				}
			} else {
				if (GameVar.gameStatus != "") {
					speed = 0f;
				}
			}

			if (auxAng > ang) {
				if (Mathf.Abs (ang - auxAng) > 300f) {
					auxAng -= 50f;
				}
				// A step of steeringMax*speedMax/driftDelay per frame, for example 18*12/1 = 216
				// degrees, clamped so it never overshoots ang.
				auxAng -= steeringMax * speedMax / driftDelay;
				if (auxAng < ang) {
					auxAng = ang;
				}
			} else if (auxAng < ang) {
				if (Mathf.Abs (ang - auxAng) > 300f) {
					auxAng += 50f;
				}
				auxAng += steeringMax * speedMax / driftDelay;
				if (auxAng > ang) {
					auxAng = ang;
				}
			}

			// Sine gives x and cosine gives z, so yaw 0 moves along +z, matching
			// transform.eulerAngles.y.
			float x2 = Mathf.Sin (ang * Mathf.PI / 180) * speed;
			float z2 = Mathf.Cos (ang * Mathf.PI / 180) * speed;
			moveDirection = new Vector3 (x2, moveDirection.y, z2);
			steering -= steering * 0.1f;

			ang += steering;
			if (controller.isGrounded) {
				transform.eulerAngles = new Vector3 (0f, ang, 0f);
				// A small constant downward velocity keeps the controller pressed to the ground so
				// isGrounded stays true.
				moveDirection.y = -0.5398992f;
			} else {
				// Airborne: the car falls slowly, loses 3% of its speed per frame and pitches
				// forward at 180 degrees per second.
				moveDirection.y -= gravity * Time.deltaTime;
				speed = speed * 0.97f;
				transform.Rotate (new Vector3 (180 * Time.deltaTime, 0, 0));
			}
		}
	}
	// Update is called once per frame
	void Update () {
		UpdateOriginal ();
		// A wrecked car waits out lifeTime (6 s after Reset), then Reset puts it back at its start
		// ready to be activated again.
		if (readyToDie) {
			lifeTime -= Time.deltaTime;
			if (lifeTime < 0) {
				Reset ();
			}
		}
	}
}
