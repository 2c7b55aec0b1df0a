/*
 * Drives paired on/off buttons for sound and music from GameVar.SndActive and GameVar.MusicActive.
 * Start shows one button of each pair to match the flags. Each click flips its flag and swaps
 * which button of the pair is visible.
 */
using UnityEngine;

public class SndFX : MonoBehaviour {

	public GameObject BtSoundOn;
	public GameObject BtSoundOff;
	public GameObject BtMusicOn;
	public GameObject BtMusicOff;

	// Use this for initialization
	void Start () {

		if (!GameVar.SndActive) {

			BtSoundOn.SetActive (false);
			BtSoundOff.SetActive (true);
		} else {
			BtSoundOn.SetActive(true);
			BtSoundOff.SetActive (false);
		}





		if (!GameVar.MusicActive) {
		
			BtMusicOn.SetActive (false);
			BtMusicOff.SetActive (true);
		} else {


			BtMusicOn.SetActive(true);
			BtMusicOff.SetActive (false);
		}



	}
	
	// Update is called once per frame
	void Update () {
		

	}

	public void ClickMusic() {

		if (GameVar.MusicActive) {
		
			BtMusicOn.SetActive (false);
			BtMusicOff.SetActive (true);
			GameVar.MusicActive=false;
			// This is called after the flag changes, so GameVar.CheckMusicVol sees the new
			// setting; ClickSound makes no such call.
			GameVar.CheckMusicVol();

		} else {
			
			
			BtMusicOn.SetActive(true);
			BtMusicOff.SetActive (false);
			GameVar.MusicActive = true;
			GameVar.CheckMusicVol();

		}

	}


	public void ClickSound() {
		
		if (GameVar.SndActive) {
			
			BtSoundOn.SetActive (false);
			BtSoundOff.SetActive (true);
			GameVar.SndActive=false;
			
		} else {
			
			
			BtSoundOn.SetActive(true);
			BtSoundOff.SetActive (false);
			GameVar.SndActive = true;
		}
		
	}
}
