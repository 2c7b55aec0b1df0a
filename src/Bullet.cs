using UnityEngine;

/// <summary>
/// A copter's shot: flies along its rotation, removes itself after lifeTime seconds and damages the
/// player it touches.
/// </summary>
public class Bullet : MonoBehaviour {

	public float speed = 20f;
	public float lifeTime = 2f;

	void Update () {
		transform.position = transform.position + transform.forward * speed * Time.deltaTime;
		lifeTime -= Time.deltaTime;
		if (lifeTime < 0) {
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter (Collider collider) {
		if (collider.gameObject.tag == "Player") {
			collider.gameObject.GetComponent<PlayerController>().ApplyDamage();
			Destroy(gameObject);
		}
	}
}
