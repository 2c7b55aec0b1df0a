// Stand-ins for the recording (Everyplay), analytics (GoogleAnalyticsV3), sharing (SPShareUtility) and
// attribution (Adjust) SDKs, which can't be had here: each keeps and logs what it is asked.
using System.Collections.Generic;
using UnityEngine;

public static class Everyplay {
	public static bool isRecording, isPaused;
	public static readonly Dictionary<string, object> metadata = new Dictionary<string, object>();
	public static void SetDisableSingleCoreDevices(bool value) { }
	public static void SetLowMemoryDevice(bool value) { }
	public static bool IsSupported() { return true; }
	public static bool IsRecordingSupported() { return true; }
	public static void StartRecording() { isRecording = true; isPaused = false; Debug.Log("[everyplay] recording"); }
	public static void StopRecording() { isRecording = false; Debug.Log("[everyplay] recording stopped"); }
	public static void PauseRecording() { isPaused = true; }
	public static void ResumeRecording() { isPaused = false; }
	public static void SetMetadata(string key, object value) { metadata[key] = value; }
	public static void ShowSharingModal() { Debug.Log("[everyplay] sharing the replay"); }
}

public class GoogleAnalyticsV3 : MonoBehaviour {
	static GoogleAnalyticsV3 instance;
	public readonly List<string> screens = new List<string>();

	void Awake() {
		if (instance) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void LogScreen(string title) {
		screens.Add(title);
		Debug.Log("[analytics] " + title);
	}
}

public static class SPShareUtility {
	public static string sharedText;
	public static Texture2D sharedImage;
	public static void TwitterShare(string text, Texture2D image) { Share("twitter", text, image); }
	public static void FacebookShare(string text, Texture2D image) { Share("facebook", text, image); }
	static void Share(string network, string text, Texture2D image) {
		sharedText = text;
		sharedImage = image;
		Debug.Log("[share " + network + "] " + text);
	}
}

public static class Adjust {
	public static readonly List<string> events = new List<string>();
	public static void trackEvent(string token) {
		events.Add(token);
		Debug.Log("[adjust] " + token);
	}
}
