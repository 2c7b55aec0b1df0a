/*
 * Picks a language index from the system language, keeping one instance across scenes. The system
 * language name is compared with 13 supported names, and current becomes the matching index. Any
 * other language falls back to index 0, English. Other scripts index their localized arrays with
 * current, so their arrays must follow this order.
 */
using UnityEngine;

public class Languages : MonoBehaviour {

	private static Languages instance;

	public static string lang = "English";
	public static int current;
	private string[] available = new string[13];

	void Awake () {
		
		if(instance)
		{
			Destroy( gameObject );
			return;
		}

		instance = this;
		DontDestroyOnLoad( gameObject );

		available[0] = SystemLanguage.English.ToString();
		available[1] = SystemLanguage.Dutch.ToString();
		available[2] = SystemLanguage.French.ToString();
		available[3] = SystemLanguage.German.ToString();
		available[4] = SystemLanguage.Spanish.ToString();
		available[5] = SystemLanguage.Portuguese.ToString();
		available[6] = SystemLanguage.Italian.ToString();
		available[7] = SystemLanguage.Swedish.ToString();
		available[8] = SystemLanguage.Polish.ToString();
		available[9] = SystemLanguage.Russian.ToString();
		available[10] = SystemLanguage.Indonesian.ToString();
		available[11] = SystemLanguage.Turkish.ToString();
		available[12] = SystemLanguage.Chinese.ToString();

		lang = Application.systemLanguage.ToString();

		bool exists = false;

		// For example, a Spanish system matches available[4], so current becomes 4.
		for(int i = 0; i < available.Length; i++){
			if(lang == available[i]){
					exists = true;
					current = i;
					break;
			}
		}

		if(!exists){
			current = 0;
			lang = SystemLanguage.English.ToString();
		}
		
	}
}
