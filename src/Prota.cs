/*
 * Pushes its rigidbody outward from the dummy's position and points the main camera at itself; on
 * each collision it spawns pow near the ground and sets GameVar.timeToGameOver to 2.5.
 */
using UnityEngine;

public class Prota : MonoBehaviour {
	public GameObject dummy;
	public GameObject pow;
	public Sprite dead;
	
	public float radius = 5.0F;
	public float power = 10.0F;
	
	void Start () {
		Vector3 explosionPos = dummy.transform.position;
		rigidbody.AddExplosionForce(power, explosionPos, radius, 10.0F);
		GameObject go = Camera.main.gameObject; 
		CameraFollow camScript = go.GetComponent<CameraFollow>();
		camScript.ChangeTarget(transform);		
	}
	
	void OnCollisionEnter(Collision col){
		Instantiate(pow,new Vector3(transform.position.x,0.1f,transform.position.z),Quaternion.identity);
		GameVar.timeToGameOver=2.5f;
	}
}
