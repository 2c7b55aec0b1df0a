using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the part of the host that Unity would. It registers the scenes, starts at the splash
/// and plays a script of events, one a line, from the file named on the command line or standard input:
///   wait S            let S seconds pass (frames of 1/30 s)
///   touch X Y         touch down (or move the touch) at screen point X Y; release lifts it
///   jump              the Jump button, held for one frame
///   call OBJ METHOD   a UI click or animation event: METHOD of the scripts on OBJ
///   contact A B       A and B touch: OnTriggerEnter to both
///   hit A B           mover A runs into B: OnControllerColliderHit to A
///   collide A B       A bounces on B: OnCollisionEnter to A
///   ground on|off     put back or take away the ground
///   nofill on|off     the ad networks have nothing to show, or have again
///   screen            print the active panels, texts and the game status
/// </summary>
public static class Host {

	public static void Start() {
		Engine.RegisterScene("splash", () => new GameObject("Launch").AddComponent<Launch>());
		Engine.RegisterScene("minicity", Minicity.Build);
		Engine.Load("splash");
	}

	public static void Main(string[] args) {
		Start();
		Play(args.Length > 0 ? File.OpenText(args[0]) : Console.In);
	}

	/// <summary>Plays the events; returns how many lines could not be done.</summary>
	public static int Play(TextReader events) {
		int failed = 0;
		string line;
		for (int number = 1; (line = events.ReadLine()) != null; number++) {
			string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			if (Do(w)) continue;
			failed++;
			Debug.LogError("line " + number + ": can't do '" + line.Trim() + "'");
		}
		return failed;
	}

	static bool Do(string[] w) {
		GameObject a = w.Length > 1 ? GameObject.Find(w[1]) : null;
		GameObject b = w.Length > 2 ? GameObject.Find(w[2]) : null;
		switch (w[0] + "/" + w.Length) {
		case "wait/2":
			Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
			return true;
		case "touch/3":
			Input.Touch(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture));
			return true;
		case "release/1":
			Input.Release();
			return true;
		case "jump/1":
			Input.SetButton("Jump", true);
			Engine.Frame();
			Input.SetButton("Jump", false);
			return true;
		case "call/3":
			if (!a) return false;
			a.SendMessage(w[2]);
			return true;
		case "contact/3":
			if (!a || !b) return false;
			a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
			b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
			return true;
		case "hit/3":
			if (!a || !b) return false;
			a.SendMessage("OnControllerColliderHit", new ControllerColliderHit(b));
			return true;
		case "collide/3":
			if (!a || !b) return false;
			a.SendMessage("OnCollisionEnter", new Collision(b));
			return true;
		case "ground/2":
			Physics.ground = w[1] == "on";
			return true;
		case "nofill/2":
			UnityEngine.Advertisements.Advertisement.noFill = ChartboostSDK.Chartboost.noFill = GoogleMobileAds.Api.BannerView.noFill = w[1] == "on";
			return true;
		case "screen/1":
			Console.WriteLine(Screen());
			return true;
		}
		return false;
	}

	/// <summary>The active panels and texts of the UI, and the game's status.</summary>
	public static string Screen() {
		GameObject canvas = GameObject.Find("Canvas");
		string text = "== screen at " + Time.timeSinceLevelLoad.ToString("F2", CultureInfo.InvariantCulture) + " s: status '"
			+ GameVar.gameStatus + "', time scale " + Time.timeScale.ToString("F2", CultureInfo.InvariantCulture) + "\n";
		if (!canvas) return text;
		for (int i = 0; i < canvas.transform.childCount; i++) {
			Transform panel = canvas.transform.GetChild(i);
			if (panel.gameObject.activeSelf) text += "[" + panel.name + "] ";
		}
		text += "\n";
		foreach (Text t in canvas.GetComponentsInChildren<Text>()) text += "  " + t.name + ": " + t.text + "\n";
		return text;
	}
}
