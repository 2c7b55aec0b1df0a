using UnityEngine;

public class CoinPickup : MonoBehaviour {
		
	public AudioClip SNDCoin;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider collider){
		if(collider.gameObject.tag == "Coin"){
			// Volume is set before playing so the coin sound follows the effects setting.
			GameVar.CheckSFXVol(audio,false);
			audio.PlayOneShot(SNDCoin); 
			GameVar.levelCoin ++;
			// Deactivated rather than destroyed, so the coin can be reactivated.
			collider.gameObject.SetActive(false);
		}
	}
}
