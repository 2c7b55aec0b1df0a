using UnityEngine;

public class CheckADS : MonoBehaviour {
	
	/// <summary>
	/// Destroyed before Start when ads are off; Update repeats the check in case the flag changes
	/// later.
	/// </summary>
	void Awake () {
		if(GameVar.NO_ADS==true){
			Destroy(this.gameObject);
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(GameVar.NO_ADS==true){
			Destroy(this.gameObject);
		}
	}
}
