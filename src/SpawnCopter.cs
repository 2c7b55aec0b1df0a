/*
 * Activates Copters 0 to 4 at seconds 6, 15, 25, 40 and 50 of the first minute, while
 * GameVar.gameStatus is empty; Copters needs at least five entries.
 */
using UnityEngine;

public class SpawnCopter : MonoBehaviour {
	public GameObject[] Copters;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (GameVar.gameStatus==string.Empty && GameVar.minutes_int==0) {
			if (GameVar.secs_int==6) {
				Copters[0].SetActive(true);
			}
			if (GameVar.secs_int==15) {
				Copters[1].SetActive(true);
			}
			if (GameVar.secs_int==25) {
				Copters[2].SetActive(true);
			}
			if (GameVar.secs_int==40) {
				Copters[3].SetActive(true);
			}
			if (GameVar.secs_int==50) {
				Copters[4].SetActive(true);
			}
		}


	
	}
}
