using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's one scene, "minicity", in code, as the Unity scene would hold it: the objects that
/// live across loads, the world, the prefabs and the UI, with the field values a scene would set.
/// </summary>
public static class Minicity {

	// 13 entries, one a language; Spanish (4) has its own text, the others repeat the English one.
	static string[] Lang(string english, string spanish) {
		string[] list = Enumerable.Repeat(english, 13).ToArray();
		list[4] = spanish;
		return list;
	}

	static GameObject New(string name, GameObject parent = null, bool active = true, string tag = "Untagged") {
		GameObject go = new GameObject(name);
		go.tag = tag;
		if (parent) go.transform.SetParent(parent.transform);
		go.SetActive(active);
		return go;
	}

	static GameObject At(GameObject go, float x, float y, float z) {
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static Text NewText(string name, GameObject parent, string text = "") {
		Text t = New(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static Image NewImage(string name, GameObject parent) {
		GameObject go = New(name, parent);
		go.AddComponent<RectTransform>();
		return go.AddComponent<Image>();
	}

	// A moving car: its body with the driver, the exhaust dummies, a controller and a sound.
	static GameObject Car(string name, float x, float z, string tag, bool active = true) {
		GameObject car = At(New(name, null, active, tag), x, CharacterController.RestHeight, z);
		car.AddComponent<CharacterController>();
		car.AddComponent<AudioSource>();
		GameObject body = New("Car3D", car);
		New("Driver", body);
		At(New("DummyLeft", car), -0.4f, 0, -1);
		At(New("DummyRight", car), 0.4f, 0, -1);
		return car;
	}

	public static void Build() {
		// Kept across loads; a second copy of each removes itself.
		GameObject gameVarGO = New("GameVar");
		gameVarGO.AddComponent<AudioSource>();
		GameVar gameVar = gameVarGO.AddComponent<GameVar>();
		gameVar.inGameMusic = new AudioClip("ingame music");
		gameVar.share01A = Lang("I escaped the cops for ", "Escapé de la policía durante ");
		gameVar.share01B = Lang("! #minichase", "! #minichase");
		gameVar.share02A = Lang("My getaway lasted ", "Mi huida duró ");
		gameVar.share02B = Lang(". Beat that!", ". ¡Supéralo!");
		gameVar.share03A = Lang("Busted after ", "Atrapado tras ");
		gameVar.share03B = Lang(" of chase", " de persecución");
		gameVar.share04A = Lang("New getaway time: ", "Nuevo tiempo de huida: ");
		gameVar.share04B = Lang("", "");
		gameVar.googleAnalytics = New("GA", null, true, "GA").AddComponent<GoogleAnalyticsV3>();
		New("Languages").AddComponent<Languages>();

		// UI
		GameObject canvas = New("Canvas");
		GameObject mainMenu = New("MainMenu", canvas);
		NewText("Title", mainMenu).gameObject.AddComponent<LangTXT>().txtList = Lang("MINI CHASE", "MINI PERSECUCIÓN");
		NewImage("Logo", mainMenu).gameObject.AddComponent<LangIMG>().imgList = Enumerable.Range(0, 13).Select(i => new Sprite("logo " + i)).ToArray();
		GameObject btRemoveAds = New("BtRemoveAds", mainMenu);
		btRemoveAds.AddComponent<CheckADS>();
		New("BtRestore", mainMenu).AddComponent<RestorePurchase>();
		GameObject sound = New("Sound", mainMenu);
		SndFX sndFX = sound.AddComponent<SndFX>();
		sndFX.BtSoundOn = New("BtSoundOn", sound);
		sndFX.BtSoundOff = New("BtSoundOff", sound);
		sndFX.BtMusicOn = New("BtMusicOn", sound);
		sndFX.BtMusicOff = New("BtMusicOff", sound);

		GameObject hud = New("HUD", canvas);
		Text timer = NewText("Timer", hud, "00:00:000");
		Image btPause = NewImage("BtPause", hud);
		Image buttonA = NewImage("ButtonA", hud);
		Image buttonB = NewImage("ButtonB", hud);
		Text fps = NewText("FPS", hud);
		fps.gameObject.AddComponent<HUDFPS>().uitext = fps;
		NewText("Score", hud).gameObject.AddComponent<Scoring>();
		New("Controls", hud).AddComponent<VirtualButtons>();

		GameObject pause = New("Pause", canvas, false);
		Text recTextPause = NewText("RecTextPause", pause, "RECORDING OFF");
		GameObject videoReward = New("VideoReward", canvas, false);

		GameObject busted = New("Busted", canvas, false);
		BustedCtrl bustedCtrl = busted.AddComponent<BustedCtrl>();
		GameObject bustedContainer = New("BustedContainer", busted);
		GameObject alert = New("Alert", busted, false);
		bustedCtrl.HUDGame = hud;
		bustedCtrl.Busted = NewText("Headline", bustedContainer);
		bustedCtrl.TextDied = NewText("TextDied", bustedContainer);
		bustedCtrl.TimeText = NewText("Time", bustedContainer);
		bustedCtrl.RecordText = NewText("Record", bustedContainer);
		bustedCtrl.BtReplay = New("BtReplay", bustedContainer);
		bustedCtrl.BtFacebook = New("BtFacebook", bustedContainer).AddComponent<RectTransform>();
		bustedCtrl.BtTwitter = New("BtTwitter", bustedContainer).AddComponent<RectTransform>();
		bustedCtrl.BtRecording = New("BtRecording", bustedContainer);
		bustedCtrl.RecText = NewText("RecText", bustedCtrl.BtRecording);
		bustedCtrl.TxtBusted = Lang("BUSTED!", "¡ATRAPADO!");
		bustedCtrl.TxtDoomed = Lang("DOOMED!", "¡CONDENADO!");
		bustedCtrl.TxtFailed = Lang("FAILED!", "¡FALLASTE!");
		bustedCtrl.TxtUnderArrest = Lang("UNDER ARREST!", "¡ARRESTADO!");

		InApps inApps = New("InApps").AddComponent<InApps>();
		inApps.BtRemoveADS = btRemoveAds;
		inApps.PleaseWait = New("PleaseWait", canvas, false);
		inApps.RestoreSucess = New("RestoreSuccess", canvas, false);
		inApps.PurchaseCompleted = New("PurchaseCompleted", canvas, false);

		// Ads; iADS starts before ButtonsCtrl, as the project's script execution order has it.
		New("iADS").AddComponent<iADS>();
		GameObject ads = New("Ads");
		ads.AddComponent<CheckADS>();
		New("Banner", ads).AddComponent<iADSBanner>().btPause = (RectTransform)btPause.transform;

		GameObject buttonsGO = New("ButtonsCtrl");
		buttonsGO.AddComponent<AudioSource>();
		ButtonsCtrl buttons = buttonsGO.AddComponent<ButtonsCtrl>();
		buttons.MainMenu = mainMenu;
		buttons.HUDGame = hud;
		buttons.Pause = pause;
		buttons.PauseBt = btPause.gameObject;
		buttons.RecText = bustedCtrl.RecText;
		buttons.RecTextPause = recTextPause;
		buttons.ContainerBusted = bustedContainer;
		buttons.ContainerAlert = alert;
		buttons.VideoReward = videoReward;
		buttons.BustedMenu = busted;
		buttons.CameraMenu = At(New("CameraMenu"), 0, 20, -30).AddComponent<Camera>();
		GameObject cameraGO = At(New("MainCamera", null, true, "MainCamera"), -5, 10, -5);
		buttons.CameraGame = cameraGO.AddComponent<Camera>();

		// World
		GameObject bank = At(New("Bank"), 0, 0, 5);
		GameObject bankExploded = At(New("BankExploded", null, false), 0, 0, 5);
		GameObject explosion = At(New("Explosion", null, false), 0, 1, 5);
		explosion.AddComponent<KillGO>();
		New("Floor", null, true, "Floor").AddComponent<Collider>();
		At(New("TurboPad", null, true, "Turbo"), 0, 0, 30).AddComponent<Collider>();
		At(New("JumpPad", null, true, "TurboJump"), 0, 0, 60).AddComponent<Collider>();
		At(New("Wall", null, true, "Wall"), 0, 0, 90).AddComponent<Collider>();
		At(New("Coin"), 5, 0.5f, 10).AddComponent<CoinRotator>();
		At(New("Oil"), -5, 0.5f, 10).AddComponent<OilRotator>();
		At(New("Diamond"), 5, 0.5f, -10).AddComponent<DiamondRotator>();

		// Prefabs: templates under an inactive holder, so only their copies run.
		GameObject prefabs = New("Prefabs", null, false);
		GameObject turbo = New("Turbo", prefabs);
		turbo.AddComponent<Turbo>();
		GameObject crash = New("Crash", prefabs);
		crash.AddComponent<Explotion>();
		GameObject pow = New("Pow", prefabs);
		pow.AddComponent<Explotion>();
		GameObject bulletHit = New("BulletHit", prefabs);
		bulletHit.AddComponent<Explotion>();
		GameObject bullet = New("Bullet", prefabs);
		bullet.AddComponent<Collider>();
		bullet.AddComponent<Bullet>();
		GameObject protaThrown = New("ProtaThrown", prefabs);
		protaThrown.AddComponent<Rigidbody>();
		Prota prota = protaThrown.AddComponent<Prota>();
		prota.dummy = At(New("Dummy", protaThrown), 0, -1, 0);
		prota.pow = pow;
		GameObject copThrown = New("CopThrown", prefabs);
		copThrown.AddComponent<Rigidbody>();
		ProtaCop protaCop = copThrown.AddComponent<ProtaCop>();
		protaCop.dummy = At(New("Dummy", copThrown), 0, -1, 0);
		protaCop.pow = pow;

		// The player's car, shown by the intro at 2 s.
		GameObject playerGO = Car("Player", 0, 0, "Player", false);
		PlayerController player = playerGO.AddComponent<PlayerController>();
		player.sfxMotor = playerGO.GetComponent<AudioSource>();
		player.sfxCaida = playerGO.AddComponent<AudioSource>();
		player.sfxDerrape = playerGO.AddComponent<AudioSource>();
		player.sfxTurbo = playerGO.AddComponent<AudioSource>();
		player.sfxLevelFailed = playerGO.AddComponent<AudioSource>();
		player.sfxDamage = playerGO.AddComponent<AudioSource>();
		player.sfxChat = playerGO.AddComponent<AudioSource>();
		player.playerObject3D = playerGO.transform.FindChild("Car3D").gameObject;
		player.characterDrive = player.playerObject3D.transform.FindChild("Driver").gameObject;
		player.dummyLeft = playerGO.transform.FindChild("DummyLeft").gameObject;
		player.dummyRight = playerGO.transform.FindChild("DummyRight").gameObject;
		player.turbo = turbo;
		player.crash = crash;
		player.pow = pow;
		player.bulletHit = bulletHit;
		player.characterBlow = protaThrown;
		player.Busted = busted;
		player.VideoReward = videoReward;
		player.timerGUI = timer;

		CameraFollow follow = cameraGO.AddComponent<CameraFollow>();
		follow.target = playerGO.transform;
		follow.Player = playerGO;
		follow.Explotion = explosion;
		follow.Bank = bank;
		follow.Bank_exploted = bankExploded;
		follow.ButtonA = buttonA;
		follow.ButtonB = buttonB;
		follow.Pause = btPause;

		ShadowCtrl shadow = New("Shadow").AddComponent<ShadowCtrl>();
		shadow.player = playerGO;
		shadow.shadow = New("ShadowSprite", shadow.gameObject);
		New("Lives").AddComponent<LivesCtrl>().player = playerGO;

		// Two cops, woken by their activators.
		for (int i = 1; i <= 2; i++) {
			GameObject copGO = Car("Cop" + i, 10 * i, -20, "Cop");
			CopActivator activator = At(New("CopActivator" + i), 10 * i, 0, -10).AddComponent<CopActivator>();
			activator.gameObject.AddComponent<Collider>();
			activator.Cop = copGO;
			CopController cop = copGO.AddComponent<CopController>();
			cop.Player = playerGO;
			cop.turbo = turbo;
			cop.crash = crash;
			cop.pow = pow;
			cop.characterBlow = copThrown;
			cop.activator = activator.gameObject;
			cop.playerObject3D = copGO.transform.FindChild("Car3D").gameObject;
			cop.characterDrive = cop.playerObject3D.transform.FindChild("Driver").gameObject;
			cop.dummyLeft = copGO.transform.FindChild("DummyLeft").gameObject;
			cop.dummyRight = copGO.transform.FindChild("DummyRight").gameObject;
			cop.sfxTurbo = new AudioClip("cop turbo");
		}

		// Five copters that SpawnCopter brings in during the first minute.
		SpawnCopter spawn = New("SpawnCopter").AddComponent<SpawnCopter>();
		spawn.Copters = new GameObject[5];
		for (int i = 1; i <= 5; i++) {
			GameObject copterGO = At(New("Copter" + i, null, false), -30 + 10 * i, 0, 40);
			copterGO.AddComponent<CharacterController>();
			copterGO.AddComponent<AudioSource>();
			CopterController copter = copterGO.AddComponent<CopterController>();
			copter.Player = playerGO;
			copter.wLeft = At(New("WingLeft", copterGO), -1, 0, 0);
			copter.wRight = At(New("WingRight", copterGO), 1, 0, 0);
			copter.Heli1 = New("Heli1", copterGO).transform;
			copter.Heli2 = New("Heli2", copterGO).transform;
			copter.playerObject3D = New("Body", copterGO);
			copter.bulletPrefab = bullet;
			copter.sfxShoot = new AudioClip("shoot");
			CopterActivator activator = At(New("CopterActivator" + i), -30 + 10 * i, 0, 35).AddComponent<CopterActivator>();
			activator.gameObject.AddComponent<Collider>();
			activator.Copter = copterGO;
			spawn.Copters[i - 1] = copterGO;
		}

		// Traffic going round two flags.
		GameObject car = Car("Car1", 20, 0, "Traffic");
		car.AddComponent<SoundChecker>();
		CarHuman carHuman = car.AddComponent<CarHuman>();
		carHuman.Nodes = new[] { At(New("CarFlag0", null, true, "CarFlag"), 20, 0, 20), At(New("CarFlag1", null, true, "CarFlag"), -20, 0, 20) };
		foreach (GameObject flag in carHuman.Nodes) flag.AddComponent<Collider>();
	}
}
