/*
 * Builds small scenes of level-mode components by hand and drives them with scripted waits, taps
 * and calls. The tests cover the level menu, the score counters, the intro dialogs, control
 * switching, the thief's route, the virtual stick, the end screen and the out-of-fuel screen. New
 * and Add create objects under an optional parent. GameVarWithAnalytics, Intro, Thief and
 * EndScreen hold the shared setups. Many assertions read static GameVar fields that the components
 * write, and each test runs inside Fresh.Run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The classes from the version with levels, called as Unity would call them.</summary>
public class LevelTests {

	/// <summary>
	/// The object is parented only when a parent is given, since a null Unity object tests false.
	/// The active state is set last, and the parent's own state is left as it is.
	/// </summary>
	static GameObject New(string name, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		if (parent) go.transform.SetParent(parent.transform);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Returns the new component, so the caller can wire its fields right away.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component, new() {
		return New(name, parent).AddComponent<T>();
	}

	// GameVar with its music and the analytics object, as the levels' scenes hold them.
	static void GameVarWithAnalytics() {
		// The analytics component lives on its own GA object. Only its reference is stored in
		// googleAnalytics.
		Engine.Build(() => {
			GameObject go = New("GameVar");
			go.AddComponent<AudioSource>();
			go.AddComponent<GameVar>().googleAnalytics = Add<GoogleAnalyticsV3>("GA");
		});
	}

	/// <summary>
	/// shouldHide is the flag the menu and message controllers set on their animators, and true
	/// means the panel was told to hide.
	/// </summary>
	static bool Hidden(Animator animator) {
		return animator.GetBool("shouldHide");
	}

	[Fact]
	public void LevelMenuPlaysTheMovieThenAnswersItsButtonsAndLevels() {
		Fresh.Run(() => {
			GameVarWithAnalytics();
			// level0 is registered empty, so a click on an unlocked level can load it and the
			// scene name can be checked.
			Engine.RegisterScene("level0", () => { });
			MenuCtrl menu = null;
			Levels locked = null;
			Engine.Build(() => {
				menu = Add<MenuCtrl>("Menu");
				menu.gameObject.AddComponent<AudioSource>();
				menu.mainMenuAnimator = Add<Animator>("Main");
				menu.creditsMenuAnimator = Add<Animator>("Credits");
				menu.levelsMenuAnimator = Add<Animator>("LevelsMenu");
				menu.lvlGroup1 = Add<RectTransform>("Row1");
				menu.lvlGroup2 = Add<RectTransform>("Row2");
				// Row2 starts inactive, and ClickRowLevel is later expected to swap it with Row1.
				menu.lvlGroup2.gameObject.SetActive(false);
				locked = Add<Levels>("Level0");
				// Levels switches these four named children on and off, so each level needs all of
				// them.
				foreach (string part in new[] { "White", "Locked", "Lvl", "Coin" }) New(part, locked.gameObject);
			});
			// The intro movie shows in the output within the first 0.2 s.
			Assert.Contains("[movie] vid intro.mp4", Fresh.Output("wait 0.2"));
			// Level 0 is locked at start, so Lvl is off and Locked is on.
			Assert.False(locked.transform.FindChild("Lvl").gameObject.activeSelf);
			Assert.True(locked.transform.FindChild("Locked").gameObject.activeSelf);
			// Pressing and clicking a locked level loads nothing: White goes off again and no
			// scene name is set.
			Fresh.Play("call Level0 PointerDown\ncall Level0 PointerClick\nwait 0.1");
			Assert.False(locked.transform.FindChild("White").gameObject.activeSelf);
			Assert.Null(Application.loadedLevelName);
			// A second click within half a second is ignored.
			Fresh.Play("call Menu ClickPlay\ncall Menu ClickBackFromLevels");
			// Only ClickPlay took effect, so the main menu hides and the levels menu stays shown.
			Assert.True(Hidden(menu.mainMenuAnimator));
			Assert.False(Hidden(menu.levelsMenuAnimator));
			// At 0.6 s the half-second guard has passed. Back is then honoured, and ClickRowLevel
			// switches from the first row to the second.
			Fresh.Play("wait 0.6\ncall Menu ClickBackFromLevels\ncall Menu ClickRowLevel");
			Assert.False(Hidden(menu.mainMenuAnimator));
			Assert.True(Hidden(menu.levelsMenuAnimator));
			Assert.True(menu.lvlGroup2.gameObject.activeSelf);
			Assert.False(menu.lvlGroup1.gameObject.activeSelf);
			// The social buttons print the link they open, and Fresh.Output captures that text.
			Assert.Contains("twitter:///user?screen_name=roshkastudios", Fresh.Output("call Menu ClickTwitter"));
			Assert.Contains("fb://profile/100000000000001", Fresh.Output("call Menu ClickFacebook"));
			// An unlocked level: highlighted while pressed, loaded on click, its coin gold at the level's best.
			GameVar.levels[0] = true;
			// Both values are set to 30, so level 0's score equals its maximum when the coin
			// sprite is chosen.
			GameVar.scoreLevel[0] = GameVar.scoreMax[0] = 30;
			Levels level = null;
			LevelCoinSmall coin = null;
			Engine.Build(() => {
				// Built under Row2, the row made active by ClickRowLevel above.
				level = Add<Levels>("Level0b", menu.lvlGroup2.gameObject);
				foreach (string part in new[] { "White", "Locked", "Lvl", "Coin" }) New(part, level.gameObject);
				// The small coin needs an Image to take the sprite, plus both sprites to choose
				// from.
				coin = Add<LevelCoinSmall>("CoinSmall", level.gameObject);
				coin.gameObject.AddComponent<Image>();
				coin.goldCoin = new Sprite("gold");
				coin.silverCoin = new Sprite("silver");
			});
			// While pressed, an unlocked level hides Locked and shows Coin and the White
			// highlight.
			Fresh.Play("wait 0.1\ncall Level0b PointerDown");
			Assert.False(level.transform.FindChild("Locked").gameObject.activeSelf);
			Assert.True(level.transform.FindChild("Coin").gameObject.activeSelf);
			Assert.True(level.transform.FindChild("White").gameObject.activeSelf);
			Assert.Equal("gold", coin.GetComponent<Image>().sprite.name);
			// Release and click load level0 and store its index, 0, in GameVar.currentLevel.
			Fresh.Play("call Level0b PointerUp\ncall Level0b PointerClick\nwait 0.1");
			Assert.Equal("level0", Application.loadedLevelName);
			Assert.Equal(0, GameVar.currentLevel);
		});
	}

	[Fact]
	public void LevelScoreTextCountsUpToTheTotalInAboutASecond() {
		Fresh.Run(() => {
			// With a total of 90 out of 100, the count runs to 90 in roughly one second.
			GameVar.scoreTotal = 90;
			GameVar.scoreTotalMax = 100;
			LevelScoreText score = Add<LevelScoreText>("Score");
			score.gameObject.AddComponent<AudioSource>();
			score.scoreText = Add<Text>("ScoreText");
			// ActivateThis starts the count, and 0.5 s later the sound is playing and the number
			// is near half of 90.
			Fresh.Play("wait 0.1\ncall Score ActivateThis\nwait 0.5");
			Assert.True(score.GetComponent<AudioSource>().isPlaying);
			// The text has the form "count / max", so the first space-separated part is the
			// running count.
			Assert.InRange(int.Parse(score.scoreText.text.Split(' ')[0]), 40, 50);
			Fresh.Play("wait 0.6");
			// After 1.1 s in all, the text holds the final total and the sound has stopped.
			Assert.Equal("90 / 100", score.scoreText.text);
			Assert.False(score.GetComponent<AudioSource>().isPlaying);
		});
	}

	// Two dialog messages, the tutorial, the control choice and Ready-Go, as a level's intro holds them.
	static CtrlInitMsg Intro() {
		CtrlInitMsg intro = null;
		Engine.Build(() => {
			// Two message boxes, each with a tap area, a typing Text whose TapToContinue marker
			// starts inactive, and a frame image with two character sprites.
			GameObject[] msgs = new GameObject[2];
			for (int i = 0; i < 2; i++) {
				msgs[i] = New("Msg" + i);
				msgs[i].AddComponent<Animator>();
				CtrlMsgs ctrl = msgs[i].AddComponent<CtrlMsgs>();
				ctrl.TapContainer = New("Tap" + i, msgs[i]);
				TextWriter writer = Add<Text>("Writer" + i, msgs[i]).gameObject.AddComponent<TextWriter>();
				writer.tapToContinue = New("TapToContinue" + i, msgs[i], false);
				MsgSprites frame = Add<Image>("Frame" + i, msgs[i]).gameObject.AddComponent<MsgSprites>();
				// charFrame indexes this array, so 0 is the thief sprite and 1 the cop sprite.
				frame.sprs = new[] { new Sprite("thief"), new Sprite("cop") };
			}
			intro = Add<CtrlInitMsg>("InitMsg");
			foreach (GameObject msg in msgs) msg.GetComponent<CtrlMsgs>().InitMsg = intro.gameObject;
			intro.gameMsgs = msgs;
			// Dialogs and messages are on. The retry test below shows the same intro skipping them
			// when isRetry is set.
			intro.showDialogs = intro.showMsg = true;
			intro.textMsg = new[] { "Hi", "Run" };
			// There is one frame index per text: "Hi" uses frame 1, the cop, and "Run" uses frame
			// 0, the thief.
			intro.charFrame = new[] { 1, 0 };
			intro.ProtaMsg = New("ProtaMsg");
			intro.EnemMsg = New("EnemMsg");
			intro.TapMsg = New("TapMsg");
			// Tutorial, control choice and Ready-Go start inactive, and the intro activates them
			// in turn. Each MessageCtrl holds the intro object as its Controller.
			intro.MessageTutorial = New("Tutorial", null, false);
			intro.MessageTutorial.AddComponent<Animator>();
			intro.MessageTutorial.AddComponent<MessageCtrl>().Controller = intro.gameObject;
			intro.Controls = New("ControlChoice", null, false);
			intro.Controls.AddComponent<Animator>();
			intro.Controls.AddComponent<MessageCtrl>().Controller = intro.gameObject;
			intro.GameReadyGO = New("ReadyGo", null, false);
			intro.GameReadyGO.AddComponent<Animator>();
			// ReadyGOGO also holds the HUD, the Ready and Go animators and their two sounds.
			ReadyGOGO ready = intro.GameReadyGO.AddComponent<ReadyGOGO>();
			ready.HUDGame = New("HUD", null, false);
			ready.readyAnimator = Add<Animator>("Ready");
			ready.gogogoAnimator = Add<Animator>("GoGoGo");
			ready.sfxReady = Add<AudioSource>("SfxReady");
			ready.sfxGo = Add<AudioSource>("SfxGo");
		});
		return intro;
	}

	[Fact]
	public void TheIntroTypesItsDialogsThenTheTutorialTheControlChoiceAndReadyGo() {
		Fresh.Run(() => {
			GameVarWithAnalytics();
			CtrlInitMsg intro = Intro();
			Text writer = GameObject.Find("Writer0").GetComponent<Text>();
			// The first character after 1 s, then one each 0.03 s, at most one a frame.
			Fresh.Play("wait 0.9");
			// At 0.9 s nothing is typed yet, though the first frame already shows the cop sprite
			// chosen by charFrame.
			Assert.Equal("", writer.text);
			Assert.Equal("cop", GameObject.Find("Frame0").GetComponent<Image>().sprite.name);
			Fresh.Play("wait 0.2");
			// By 1.1 s both characters of "Hi" are out: the first at 1 s and the second 0.03 s
			// later.
			Assert.Equal("Hi", writer.text);
			Fresh.Play("wait 1.3");
			// The TapToContinue marker appears once the text is complete.
			Assert.True(GameObject.Find("TapToContinue0"));
			// A tap hides finished text; the hide animation's end moves to the next message.
			Fresh.Play("touch 10 10\nwait 0.04\nrelease");
			// The tap sets shouldHide on the message animator and removes its tap area.
			Assert.True(GameObject.Find("Msg0").GetComponent<Animator>().GetBool("shouldHide"));
			Assert.False(GameObject.Find("Tap0"));
			// ReadyToEnd ends the hide, which clears the first writer. The second message starts
			// empty.
			Fresh.Play("call Msg0 ReadyToEnd\nwait 0.5");
			Assert.Equal("", writer.text);
			Text second = GameObject.Find("Writer1").GetComponent<Text>();
			Assert.Equal("", second.text);
			// A tap while typing shows the whole text at once.
			Fresh.Play("touch 10 10\nwait 0.04\nrelease");
			Assert.Equal("Run", second.text);
			// A third tap hides the finished second text. After its ReadyToEnd the character
			// messages go and the tutorial appears.
			Fresh.Play("touch 10 10\nwait 0.04\nrelease\ncall Msg1 ReadyToEnd");
			Assert.False(GameObject.Find("ProtaMsg"));
			Assert.True(GameObject.Find("Tutorial"));
			// ClickTutorial only asks the tutorial to hide. Its HideCompleted then deactivates it,
			// opens the control choice and clears firstTimeController.
			Fresh.Play("call InitMsg ClickTutorial");
			Assert.True(intro.MessageTutorial.GetComponent<Animator>().GetBool("shouldHide"));
			Fresh.Play("call Tutorial HideCompleted");
			Assert.False(intro.MessageTutorial.activeSelf);
			Assert.True(GameObject.Find("ControlChoice"));
			Assert.False(GameVar.firstTimeController);
			// Choosing buttons sets isVirtualMove false. Once the choice has hidden, Ready-Go
			// shows and the intro object is gone.
			Fresh.Play("call InitMsg ClickButtons\ncall ControlChoice HideCompleted");
			Assert.False(GameVar.isVirtualMove);
			Assert.True(GameObject.Find("ReadyGo"));
			Assert.False(GameObject.Find("InitMsg"));
			ReadyGOGO ready = GameObject.Find("ReadyGo").GetComponent<ReadyGOGO>();
			Fresh.Play("wait 0.1");
			// The music loop starts with Ready-Go.
			Assert.True(GameVar.musicLoop.isPlaying);
			// Setting isReadyAnim directly shows the HUD, but the Ready sound does not play yet.
			ready.isReadyAnim = true;
			Fresh.Play("wait 0.1");
			Assert.True(GameObject.Find("HUD"));
			Assert.False(ready.sfxReady.isPlaying);
			// Half a second later Ready shows with its sound. StartGOGOGO shows Go, and StartGame
			// sets canGO.
			Fresh.Play("wait 0.5\ncall ReadyGo StartGOGOGO\ncall ReadyGo StartGame");
			Assert.True(ready.readyAnimator.GetBool("showReady"));
			Assert.True(ready.sfxReady.isPlaying);
			Assert.True(ready.gogogoAnimator.GetBool("showGOGOGO"));
			Assert.True(GameVar.canGO);
		});
	}

	[Fact]
	public void ARetryOrANextLevelAlreadyOpenSkipsTheDialogs() {
		Fresh.Run(() => {
			GameVarWithAnalytics();
			// A retry with the controls already chosen skips the dialogs, the tutorial and the
			// choice and goes straight to Ready-Go, clearing isRetry.
			GameVar.isRetry = true;
			GameVar.firstTimeController = false;
			CtrlInitMsg intro = Intro();
			Fresh.Play("wait 0.1");
			Assert.False(GameVar.isRetry);
			Assert.False(GameObject.Find("ProtaMsg"));
			Assert.True(GameObject.Find("ReadyGo"));
		});
	}

	[Fact]
	public void ControlsStartWithButtonsAndSwitch() {
		Fresh.Run(() => {
			ControlsCtrl controls = Add<ControlsCtrl>("Controls");
			// The buttons start inactive, and after the first frame ControlsCtrl has turned them
			// on, since isVirtualMove starts false.
			controls.VirtualButtons = New("Buttons", null, false);
			ChangeControls change = Add<ChangeControls>("Change");
			change.VirtualButtons = controls.VirtualButtons;
			change.VirtualPad = New("Pad");
			Fresh.Play("wait 0.1");
			Assert.True(controls.VirtualButtons.activeSelf);
			// ClickVirtualButton switches to the pad: isVirtualMove becomes true, the buttons go
			// off and the pad comes on. ClickVirtualPad reverses each of these.
			Fresh.Play("call Change ClickVirtualButton");
			Assert.True(GameVar.isVirtualMove);
			Assert.False(controls.VirtualButtons.activeSelf);
			Assert.True(change.VirtualPad.activeSelf);
			Fresh.Play("call Change ClickVirtualPad");
			Assert.False(GameVar.isVirtualMove);
			Assert.True(controls.VirtualButtons.activeSelf);
			Assert.False(change.VirtualPad.activeSelf);
		});
	}

	static ThiefController Thief(string name, bool loop) {
		ThiefController thief = null;
		Engine.Build(() => {
			// The inactive Prefabs parent holds the coin and fuel templates. The thief clones
			// them, and the copies are named Coin(Clone) and Fuel(Clone).
			GameObject prefabs = New("Prefabs", null, false);
			thief = Add<ThiefController>(name);
			// Placed at RestHeight, so it starts on the ground.
			thief.transform.position = new Vector3(0, CharacterController.RestHeight, 0);
			thief.gameObject.AddComponent<CharacterController>();
			thief.isLoop = loop;
			thief.CoinPrefab = New("Coin", prefabs);
			thief.FuelGO = New("Fuel", prefabs);
			// Fuel dropping is on, with a fuel timer of 1 and at most 2 coins.
			thief.isDropFuel = true;
			thief.fuelTime = thief.fuelTimeMax = 1;
			thief.coinMax = 2;
			thief.Nodes = new[] { New("Node0"), New("Node1") };
			// Node0 lies 30 along z and Node1 30 along x, so movement toward each shows in that
			// coordinate alone.
			thief.Nodes[0].transform.position = new Vector3(0, 0, 30);
			thief.Nodes[1].transform.position = new Vector3(30, 0, 0);
			foreach (GameObject node in thief.Nodes) {
				// The ThiefFlag tag and a collider make a contact with a node count as reaching a
				// flag.
				node.tag = "ThiefFlag";
				node.AddComponent<Collider>();
			}
		});
		return thief;
	}

	[Fact]
	public void TheThiefRunsItsLineDroppingCoinsAndFuelAndThePlayerPicksThemUp() {
		Fresh.Run(() => {
			ThiefController thief = Thief("Thief", false);
			// Through 1.4 s the thief has not moved. By 2.9 s it has moved toward Node0 and
			// dropped both allowed coins and the fuel.
			Fresh.Play("wait 1.4");
			Assert.Equal(0f, thief.transform.position.z);
			Fresh.Play("wait 1.5");
			Assert.True(thief.transform.position.z > 1);
			Assert.Equal(2, Object.FindObjectsOfType<GameObject>().Count(o => o.name == "Coin(Clone)"));
			Assert.True(GameObject.Find("Fuel(Clone)"));
			Fresh.Play("wait 2");
			// Two more seconds add no coins, because coinMax caps them at 2.
			Assert.Equal(2, Object.FindObjectsOfType<GameObject>().Count(o => o.name == "Coin(Clone)"));
			// In line mode any flag counts and is switched off; the last node is kept.
			Fresh.Play("contact Thief Node1");
			Assert.False(thief.Nodes[1].activeSelf);
			// Fresh.Field reads the private currentNode. Reaching Node1 sets it to 1, the last
			// index, and Node0 afterwards leaves it at 1.
			Assert.Equal(1, Fresh.Field(thief, "currentNode"));
			Fresh.Play("contact Thief Node0");
			Assert.Equal(1, Fresh.Field(thief, "currentNode"));
			float x = thief.transform.position.x;
			Fresh.Play("wait 2");
			// With node 1 as its target, the thief now moves along x.
			Assert.True(thief.transform.position.x > x + 1);

			// A player carrying both pickup components touches a cloned coin and an oil can, while
			// fuel is 2 below the level's maximum.
			GameObject player = New("Player");
			player.AddComponent<Collider>();
			player.AddComponent<AudioSource>();
			player.AddComponent<CoinPickup>().SNDCoin = new AudioClip("coin");
			player.AddComponent<OilPickup>().SNDOil = new AudioClip("oil");
			GameObject coin = GameObject.Find("Coin(Clone)");
			coin.tag = "Coin";
			coin.AddComponent<Collider>();
			GameVar.levelFuelMax[0] = 200;
			GameVar.levelFuel = 198;
			GameObject oil = New("Oil");
			oil.tag = "Oil";
			oil.AddComponent<Collider>();
			oil.AddComponent<OilRotator>();
			Fresh.Play("contact Player Coin(Clone)\ncontact Player Oil");
			Assert.Equal(1, GameVar.levelCoin);
			Assert.False(coin.activeSelf);
			// Fuel goes from 198 to 200, the level 0 maximum. Both pickups are switched off, and
			// the oil clip is the last one-shot played.
			Assert.Equal(200f, GameVar.levelFuel);
			Assert.False(oil.activeSelf);
			Assert.Equal("oil", player.GetComponent<AudioSource>().lastOneShot.name);
		});
	}

	[Fact]
	public void InLoopModeTheThiefWaitsForGoAndOnlyItsNodeFlagCounts() {
		Fresh.Run(() => {
			ThiefController thief = Thief("Thief", true);
			// In loop mode the thief neither moves nor drops coins until canGO is set.
			Fresh.Play("wait 2");
			Assert.Equal(0f, thief.transform.position.z);
			Assert.False(GameObject.Find("Coin(Clone)"));
			GameVar.canGO = true;
			// With canGO it moves toward Node0. Touching Node1, which is not its current target,
			// leaves the node index and the flag unchanged.
			Fresh.Play("wait 1\ncontact Thief Node1");
			Assert.True(thief.transform.position.z > 1);
			Assert.Equal(0, Fresh.Field(thief, "currentNode"));
			Assert.True(thief.Nodes[1].activeSelf);
			// Reaching Node0 moves the index to 1, and reaching Node1 then wraps it back to 0.
			Fresh.Play("contact Thief Node0\ncontact Thief Node1");
			Assert.Equal(0, Fresh.Field(thief, "currentNode"));
		});
	}

	[Fact]
	public void TheStickFollowsTheTouchWithinItsReach() {
		Fresh.Run(() => {
			VirtualMove stick = Add<VirtualMove>("Stick");
			stick.image = Add<Image>("Knob");
			stick.image.transform.position = new Vector3(100, 100, 0);
			// At rest the knob sits at its place in its parent; it follows only once activated.
			Fresh.Play("wait 0.1\ntouch 150 100\nwait 0.1");
			Assert.Equal(0f, stick.image.transform.position.x);
			// Once activated, the knob follows a touch 50 to the right of its rest centre at 100.
			// The angle reads 270, and the distance is 50/155 + 0.3, about 0.62.
			Fresh.Play("call Stick ActivateButton\nwait 0.1");
			Assert.Equal(150f, stick.image.transform.position.x, 0.01f);
			Assert.Equal(90f + 180f, VirtualMove.GetAngulo(), 0.01f);
			Assert.Equal(50f / 155 + 0.3f, VirtualMove.distance, 0.01f);
			// A touch 400 away is held at the reach, 100 + 155 = 255, and the distance caps at 1.
			Fresh.Play("touch 500 100\nwait 0.1");
			Assert.Equal(255f, stick.image.transform.position.x, 0.01f);
			Assert.Equal(1f, VirtualMove.distance);
			Fresh.Play("release\nwait 0.1");
			// On release the knob goes back to local x 0.
			Assert.Equal(0f, stick.image.transform.localPosition.x);
		});
	}

	// The end screen's parts: the controller, an animated child, the score and the coin.
	static void EndScreen(int coins) {
		GameVarWithAnalytics();
		// Lives at 0 and a level 0 maximum of 20 give the score: 2 coins count to 20/20 and 1 coin
		// to 10/20 in the tests below.
		GameVar.levelCoin = coins;
		PlayerController.lives = 0;
		GameVar.scoreMax[0] = 20;
		Engine.Build(() => {
			CtrlEndGame end = Add<CtrlEndGame>("EndGame");
			end.hudCanvas = New("HUD");
			end.levelClearAnimator = Add<Animator>("LevelClear");
			end.coinAnimator = Add<Animator>("CoinAnim");
			// The score, coin and social containers start hidden, and the end screen reveals them
			// in steps.
			end.scoreContainer = New("ScoreContainer", null, false);
			end.coinAndLight = New("CoinAndLight", null, false);
			end.socialContainer = New("Social", null, false);
			CtrlEndGameChild child = Add<CtrlEndGameChild>("Child");
			child.gameObject.AddComponent<Animator>();
			// The child holds the end controller's object, and the tests call ShowCoin and
			// ShowScore on it.
			child.ctrlEndGame = end.gameObject;
			CtrlEndGameChildScore score = Add<CtrlEndGameChildScore>("Score", end.scoreContainer);
			score.gameObject.AddComponent<AudioSource>();
			score.scoreText = Add<Text>("ScoreText");
			EndGameCoin coin = Add<EndGameCoin>("EndCoin", end.coinAndLight);
			coin.gameObject.AddComponent<Image>();
			coin.goldCoin = new Sprite("gold");
			coin.silverCoin = new Sprite("silver");
			coin.LightCanvas = New("Light", end.coinAndLight);
		});
	}

	[Fact]
	public void TheEndScreenShowsTheClearTheCoinAndCountsTheScore() {
		Fresh.Run(() => {
			Engine.RegisterScene("level0", () => { });
			EndScreen(2);
			// ShowLevelClear hides the HUD and starts the level-clear animation.
			Fresh.Play("wait 0.1\ncall EndGame ShowLevelClear");
			Assert.False(GameObject.Find("HUD"));
			Assert.True(GameObject.Find("LevelClear").GetComponent<Animator>().GetBool("showLevelClear"));
			Fresh.Play("call Child ShowCoin\nwait 0.1");
			Assert.True(GameObject.Find("CoinAnim").GetComponent<Animator>().GetBool("showCoin"));
			// With 2 coins the end coin is gold and its light is shown.
			Assert.Equal("gold", Fresh.Get<Image>("EndCoin").sprite.name);
			Assert.True(GameObject.Find("Light"));
			Fresh.Play("call Child ShowScore\nwait 0.5");
			Assert.True(GameObject.Find("Social"));
			// The text has the form "count/max". At 0.5 s into a count of about a second it is
			// near 10, and the social panel is shown.
			Assert.InRange(int.Parse(Fresh.Get<Text>("ScoreText").text.Split('/')[0]), 8, 12);
			Fresh.Play("wait 0.6");
			Assert.Equal("20/20", Fresh.Get<Text>("ScoreText").text);
			Assert.False(Fresh.Get<AudioSource>("Score").isPlaying);
			// At the end the sound stops, the new best of 20 is stored in scoreLevel[0], and
			// achievement 0 is reported.
			Assert.Equal(20, GameVar.scoreLevel[0]);
			Assert.True(Social.progress.ContainsKey(GameVar.listAchievements[0]));
			Assert.Contains("leaderboards shown", Fresh.Output("call EndGame ClickLeaderboards"));
			// Retry reloads level0 and sets isRetry, which makes the intro skip its dialogs.
			Fresh.Play("call EndGame ClickRetry\nwait 0.1");
			Assert.Equal("level0", Application.loadedLevelName);
			Assert.True(GameVar.isRetry);
		});
	}

	[Fact]
	public void BelowTheMaximumTheCoinIsSilverAndContinueGoesToTheMenu() {
		Fresh.Run(() => {
			// A stored best of 50 is above this run's 10, so it is kept.
			GameVar.scoreLevel[0] = 50;
			EndScreen(1);
			Fresh.Play("call Child ShowCoin\ncall Child ShowScore\nwait 1.2");
			// One coin gives a silver coin, no light and 10/20.
			Assert.Equal("silver", Fresh.Get<Image>("EndCoin").sprite.name);
			Assert.False(GameObject.Find("Light"));
			Assert.Equal("10/20", Fresh.Get<Text>("ScoreText").text);
			Assert.Equal(50, GameVar.scoreLevel[0]);
			// MenuMain is not registered here, so the output says it can't be loaded. Continue
			// still sets isComingFromGame and writes the save file.
			Assert.Contains("'MenuMain' couldn't be loaded", Fresh.Output("call EndGame ClickContinue\nwait 0.1"));
			Assert.True(GameVar.isComingFromGame);
			Assert.True(System.IO.File.Exists(Application.persistentDataPath + "/minichase.dat"));
		});
	}

	[Fact]
	public void OutOfFuelHidesTheHudThenShowsTheFailure() {
		Fresh.Run(() => {
			CtrlOutOfFuel fuel = Add<CtrlOutOfFuel>("OutOfFuel");
			fuel.gameObject.AddComponent<Animator>();
			fuel.HUDGame = New("HUD");
			fuel.LevelFailed = New("LevelFailed", null, false);
			// On start the out-of-fuel screen hides the HUD and turns off root motion on its
			// animator. ShowLevelFailed then shows the failure panel.
			Fresh.Play("wait 0.1");
			Assert.False(fuel.HUDGame.activeSelf);
			Assert.False(fuel.GetComponent<Animator>().applyRootMotion);
			Fresh.Play("call OutOfFuel ShowLevelFailed");
			Assert.True(fuel.LevelFailed.activeSelf);
		});
	}
}
