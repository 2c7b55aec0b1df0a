/*
 * Follows the player at a fixed height of 2.3. It floors the target's x and z to hundredths, so
 * 1.237 becomes 1.23, then moves a 20*deltaTime fraction of the way each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class LivesCtrl : MonoBehaviour {

	public GameObject player;

	void Update () {
		Vector3 objPos = player.transform.position;
		objPos.y = 2.3f;
		objPos.x = Mathf.Floor(objPos.x * 100f) / 100f;
		objPos.z = Mathf.Floor(objPos.z * 100f) / 100f;		
		this.transform.position = Vector3.Lerp(this.transform.position, objPos, 20f * Time.deltaTime);
	}

}
