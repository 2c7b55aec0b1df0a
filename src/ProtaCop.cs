/*
 * Pushes the object away from dummy with an explosion force at start, spawns pow beneath it at
 * height 0.1 on each collision, and destroys it after ten seconds.
 */
using UnityEngine;

public class ProtaCop : MonoBehaviour {

	public GameObject dummy;
	public GameObject pow;
	public float radius = 5.0F;
	public float power = 10.0F;
	float lifeTime = 10.0f;
	// Use this for initialization
	void Start () {

		Vector3 explosionPos = dummy.transform.position;
		// An upwards modifier of 10 gives the push an upward tilt.
		rigidbody.AddExplosionForce(power, explosionPos, radius, 10f);

	}
	
	// Update is called once per frame
	void Update () {

		lifeTime -= Time.deltaTime;
		if (lifeTime<0) {
			Destroy(gameObject);
				
		}
	}

	void OnCollisionEnter(Collision col){
		
		Instantiate(pow, new Vector3(transform.position.x,.1f,transform.position.z),Quaternion.identity);
		
	}
}
