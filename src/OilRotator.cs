/*
 * Spins the object on z from a random angle at 70 degrees per second.
 */
using UnityEngine;

public class OilRotator : MonoBehaviour {

	public float oilIncrement=5;

	void Start () {
		transform.Rotate(new Vector3(0,0,Random.Range(0,360)));
	}

	void Update () {
		transform.Rotate(new Vector3(0,0,-70)*Time.deltaTime);
	}
}
