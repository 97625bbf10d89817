// The example host: it does Unity's part for the game's scripts. It builds the scenes in code
// (level 0 the logo screen, level 1 the game), runs frames and turns one command a line from
// standard input into what a phone would pass on: touches, clicks, typed text, hits and pick-ups.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Holds the two pieces of scene state that the commands and Print need. These are the menu screens
/// built for level 1 and the player object that hit and take send messages to.
/// </summary>
static class Program
{
	/// <summary>
	/// Every object made by ScreenObject, plus the registration panel. Print lists those sitting at
	/// the origin as the visible screens. Each level builder clears it first, so it only ever holds
	/// the current level's screens.
	/// </summary>
	static List<GameObject> screens = new List<GameObject>();
	/// <summary>
	/// Set by BuildGame and replaced on every rebuild of level 1. Before level 1 is first built it
	/// is null, so hit and take fail with an exception that the main loop reports.
	/// </summary>
	static GameObject player;

	static void Main()
	{
		// Makes float.Parse in slide and wait, and the F1 numbers Print writes, use a dot as the
		// decimal separator whatever the machine's locale is.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		// Levels must be registered before any LoadLevel, because LoadLevel only records the index
		// and the builder is looked up when a frame ends.
		Engine.RegisterLevel(0, BuildLogo);
		Engine.RegisterLevel(1, BuildGame);
		Application.LoadLevel(0);
		// The one frame here only builds level 0 at its end. The logo's scripts get their Awake
		// and Start in later frames, so the first Print shows level 0 before any script has run.
		Engine.Frame();
		Print();
		string line;
		// Reads until end of input. Each non-blank line is echoed after "> ", run as one command,
		// and followed by a state dump.
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0)
				continue;
			Console.WriteLine("> " + line);
			try
			{
				// Splits on single spaces only. A double space yields an empty word, so "click
				// UIRoot x" looks for an object named "" and fails.
				Command(line.Trim().Split(' '));
			}
			catch (Exception e)
			{
				// Reports failures of the command itself. These include a missing word
				// (IndexOutOfRangeException), an unknown object, a bad number or no matching item.
				// The loop then goes on to the next line.
				Console.WriteLine("cannot do that: " + e.Message);
			}
			Print();
		}
	}

	static void Command(string[] w)
	{
		switch (w[0])
		{
			case "swipe":
				// Starts from the screen centre using integer division: (240, 400) at the stub's
				// default 480 by 800.
				Vector2 start = new Vector2(Screen.width / 2, Screen.height / 2);
				// Only left, right and up are checked, so any other direction word, a typo
				// included, gives a downward swipe. For example, "swipe left" goes from (240, 400)
				// to (90, 400), a 150 pixel move.
				Vector2 end = start + (w[1] == "left" ? new Vector2(-150, 0) : w[1] == "right" ? new Vector2(150, 0)
					: w[1] == "up" ? new Vector2(0, 150) : new Vector2(0, -150));
				// Runs three frames with one touch each: Began at the start point, then Moved and
				// Ended at the end point. Input.touches is set anew before every frame because the
				// engine empties it after each one.
				foreach (Touch t in new[] { new Touch(start, TouchPhase.Began), new Touch(end, TouchPhase.Moved), new Touch(end, TouchPhase.Ended) })
				{
					Input.touches = new[] { t };
					Engine.Frame();
				}
				break;
			case "click":
				// Calls the named method by message, for example "click UIRoot playButtonClicked",
				// then runs one frame so the effects show in the dump.
				Find(w[1]).SendMessage(w[2]);
				Engine.Frame();
				break;
			case "type":
				// Joins every word after the object name with single spaces, so "type EmailInput a
				// b" stores "a b", and with no words stores "". The object needs a UIInput whose
				// label is set, otherwise a NullReferenceException is reported.
				Find(w[1]).GetComponent<UIInput>().label.text = string.Join(" ", w.Skip(2));
				Engine.Frame();
				break;
			case "slide":
				// The stub slider clamps to 0..1, so "slide SensitivitySlider 3" stores 1.
				Find(w[1]).GetComponent<UISlider>().sliderValue = float.Parse(w[2]);
				Engine.Frame();
				break;
			case "hit":
				GameObject obstacle = GameObject.Find(w[1]);
				// With no object of that name, a throwaway obstacle is made at the player's z. Its
				// x is the player's own x when no lane word is given; otherwise right and left
				// pick those lanes and any other word picks the centre. For example, "hit Barrier
				// right" puts it at laneRightX.
				if (obstacle == null)
				{
					obstacle = new GameObject(w[1]);
					float x = w.Length < 3 ? PlayerController.playerX : w[2] == "left" ? PlayerController.laneLeftX
						: w[2] == "right" ? PlayerController.laneRightX : PlayerController.laneCenterX;
					obstacle.transform.position = new Vector3(x, 0, PlayerController.playerZ);
					// Destroy only queues the object, so it still exists when OnCollisionEnter
					// runs below and is removed when the next frame ends.
					Object.Destroy(obstacle);
				}
				// The collision is delivered straight to the player's scripts; nothing tests
				// whether the two objects overlap.
				player.SendMessage("OnCollisionEnter", new Collision(obstacle));
				Engine.Frame();
				break;
			case "take":
				// Takes the first collectible with that name that is not parked at z -4000 and
				// whose renderer is missing or enabled. First throws when none match, and the loop
				// reports that as "cannot do that".
				CollectiblesScript item = Object.FindObjectsOfType(typeof(CollectiblesScript)).Cast<CollectiblesScript>()
					.First(c => c.name == w[1] && c.transform.position.z != -4000 && (c.renderer == null || c.renderer.enabled));
				// Passes the player's collider as the other party of the trigger.
				item.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
				Engine.Frame();
				break;
			case "wait":
				// Converts seconds to frames at 30 a second, the stub's fixed step. "wait 0.5"
				// runs 15 frames, while "wait 0.01" rounds to 0 and runs none.
				Engine.Frame((int)Math.Round(float.Parse(w[1]) * 30));
				break;
			default:
				// An unknown command prints this usage and runs no frame.
				Console.WriteLine("commands: swipe left|right|up|down, click OBJECT METHOD, type OBJECT TEXT, slide OBJECT VALUE, hit NAME [left|center|right], take NAME, wait SECONDS");
				break;
		}
	}

	/// <summary>
	/// Throws instead of returning null, so a wrong name surfaces through the main loop's catch
	/// with the name in the message.
	/// </summary>
	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
			throw new ArgumentException("no object named " + name);
		return go;
	}

	static void Print()
	{
		// A screen counts as shown when its position equals the origin, which the vector ==
		// operator tests with a small tolerance. Hidden screens sit at y = 2 × screen height, 1600
		// by default.
		Console.WriteLine("  level " + Application.loadedLevel + ", page " + UIManagerScript.currentPage
			+ ", screens: " + string.Join(", ", screens.Where(s => s.transform.position == Vector3.zero).Select(s => s.name)));
		// The player and score lines rely on statics that the level 1 scripts keep up to date, so
		// they are printed only there.
		if (Application.loadedLevel == 1)
		{
			Console.WriteLine(string.Format("  player: lane {0}, x {1:F1}, z {2:F1}, {3}{4}", PlayerController.lane, PlayerController.playerX,
				PlayerController.playerZ, PlayerController.state, PlayerController.playerDied ? ", dead" : ""));
			Console.WriteLine("  speed " + GameScript.gameSpeed + ", score " + GameScript.currentRunningScore + ", coins "
				+ GameScript.currentCoinsCollected + ", saved coins " + PlayerPrefs.GetInt("Coins"));
		}
		List<string> labels = new List<string>();
		// Lists only labels with non-empty text, taking both NGUI labels and GUIText, as name
		// "text" pairs.
		foreach (UILabel l in Object.FindObjectsOfType(typeof(UILabel)))
			if (l.text != "")
				labels.Add(l.name + " \"" + l.text + "\"");
		foreach (GUIText g in Object.FindObjectsOfType(typeof(GUIText)))
			if (g.text != "")
				labels.Add(g.name + " \"" + g.text + "\"");
		if (labels.Count > 0)
			Console.WriteLine("  labels: " + string.Join("; ", labels));
		List<string> clips = new List<string>();
		// Names each clip currently playing, per Animation component, as "object clip".
		foreach (Animation a in Object.FindObjectsOfType(typeof(Animation)))
			foreach (AnimationState s in a)
				if (a.IsPlaying(s.name))
					clips.Add(a.name + " " + s.name);
		if (clips.Count > 0)
			Console.WriteLine("  playing: " + string.Join("; ", clips));
	}

	/// <summary>
	/// The position is set as a local position after parenting, so x, y and z are relative to the
	/// parent when one is given.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Makes a child at its parent's origin and returns the added component rather than the object.
	/// </summary>
	static T Child<T>(string name, GameObject parent) where T : Component, new()
	{
		return Make(name, 0, 0, 0, parent).AddComponent<T>();
	}

	static GameObject ScreenObject(string name, bool onScreen = false)
	{
		// A screen starts at y = 2 × screen height unless onScreen is set. That is the same spot
		// twinPositionToOutOFScreen uses, so Print counts it as hidden.
		GameObject go = Make(name, 0, onScreen ? 0 : Screen.height * 2, 0);
		screens.Add(go);
		return go;
	}

	static void BuildLogo()
	{
		screens.Clear();
		// The logo screen is the only object in level 0; it is given a two second wait.
		Make("Logo", 0, 0, 0).AddComponent<LogoScreenScript>().seconds = 2;
	}

	static void BuildGame()
	{
		screens.Clear();

		// input first, so that a swipe reaches the scripts before the player moves
		GameObject input = Make("Input", 0, 0, 0);
		input.AddComponent<SwipeScript>();
		input.AddComponent<UserInput>();
		// The slider and its manager share one object.
		Make("SensitivitySlider", 0, 0, 0).AddComponent<UISlider>().gameObject.AddComponent<SliderManager>();

		Make("Game", 0, 0, 0).AddComponent<GameScript>();

		// the player, its bike and collect sparkle
		player = Make("Player", 0, 0, 0);
		player.AddComponent<Animation>();
		player.AddComponent<CapsuleCollider>();
		PlayerController controller = player.AddComponent<PlayerController>();
		AnimTriggers triggers = player.AddComponent<AnimTriggers>();
		triggers.punchSound = new AudioClip("punch");
		triggers.impact = new AudioClip("impact");
		triggers.powerUp = new AudioClip("powerUp");
		triggers.heliCopmet = new AudioClip("heliCopmet");
		triggers.vendorCart = new AudioClip("vendorCart");
		triggers.pkLaugh = new AudioClip("pkLaugh");
		// The sparkle's particle renderer starts disabled.
		controller.collectEffect = Make("CollectSparkle", 0, 5, 0, player).AddComponent<particleHandler>();
		controller.collectEffect.obj = controller.collectEffect.gameObject.AddComponent<ParticleRenderer>();
		controller.collectEffect.obj.enabled = false;
		controller.bike = Make("Bike", 0, 0, 0, player);
		controller.bike.AddComponent<Animation>();
		BikeController bike = controller.bike.AddComponent<BikeController>();
		bike.effect = Make("BikeEffect", 0, 0, -3, controller.bike);
		bike.effect.AddComponent<Renderer>();
		bike.effect1 = Make("BikeEffect1", 0, 0, -3, controller.bike);
		bike.effect1.AddComponent<Renderer>();
		// The bike and both effect children start inactive.
		controller.bike.SetActiveRecursively(false);

		// the camera starts in front of the player, facing it, low
		GameObject camera = Make("Main Camera", 0, 5, 30);
		// A 180 degree turn about y makes the camera, at z 30, look back along -z toward the
		// player at the origin.
		camera.transform.rotation = Quaternion.Euler(0, 180, 0);
		camera.AddComponent<AudioListener>();
		camera.AddComponent<AudioSource>().clip = new AudioClip("music");
		CameraScript cameraScript = camera.AddComponent<CameraScript>();
		cameraScript.readySetGoTextObject = Make("ReadyLabel", 0, 0, 0);
		cameraScript.readySetGoTextObject.AddComponent<UILabel>();
		cameraScript.endCutRotation = Make("EndCutRotation", 0, 10, -20);

		// The chaser starts 300 units behind the player.
		GameObject chaser = Make("ChasingEnemy", 0, 0, -300);
		chaser.AddComponent<Animation>();
		chaser.AddComponent<ChasingEnemyAI>().shadow = Make("Shadow", 0, 0, 0, chaser);

		// a path with coins in the lanes, an attacking enemy and a copter far ahead
		GameObject path = Make("Path", 0, 0, 0);
		path.AddComponent<PathObject>();
		float[] lanes = { PlayerController.laneLeftX, PlayerController.laneCenterX, PlayerController.laneRightX };
		// Nine coins at height 3 cycle through the lanes by i % 3, placed at z 40, 60, and so on
		// up to 200. For example, i = 4 gives the centre lane at z 120.
		for (int i = 0; i < 9; i++)
		{
			GameObject coin = Make("Coin", lanes[i % 3], 3, 40 + 20 * i, path);
			coin.AddComponent<Renderer>();
			coin.AddComponent<CollectiblesScript>();
		}
		// This enemy is in the right lane at z 400. It is a child of Path, unlike the two copter
		// enemies below.
		GameObject enemy = Make("AttackingEnemy", PlayerController.laneRightX, 0, 400, path);
		enemy.AddComponent<Animation>();
		enemy.AddComponent<CapsuleCollider>();
		enemy.AddComponent<AttackingEnemyAI>();
		GameObject copter = Make("Copter", 0, 60, 700, path);
		copter.AddComponent<Animation>();
		CopterController copterController = copter.AddComponent<CopterController>();

		AttackingEnemyList list = Make("AttackingEnemyList", 0, 0, 0).AddComponent<AttackingEnemyList>();
		list.enemyList = new AttackingEnemyAI[2];
		// Two copter enemies, flagged as such and parked at the origin. The copter is handed the
		// first of them.
		for (int i = 0; i < 2; i++)
		{
			GameObject copterEnemy = Make("AttackingEnemy", 0, 0, 0);
			copterEnemy.AddComponent<Animation>();
			copterEnemy.AddComponent<CapsuleCollider>();
			list.enemyList[i] = copterEnemy.AddComponent<AttackingEnemyAI>();
			list.enemyList[i].isCopterEnemy = true;
		}
		copterController.attakingEnemy = list.enemyList[0].gameObject;

		// the power-ups, each with its glow
		string[] powerUps = { "Magnet", "MegaCoin", "Diamond", "Skates", "GliderCollectible", "bubble" };
		// Six power-ups on x 0 at height 3, from Magnet at z 250 to bubble at z 500 in steps of
		// 50. Their names are the ones take looks for, and each gets its own glow child.
		for (int i = 0; i < powerUps.Length; i++)
		{
			GameObject powerUp = Make(powerUps[i], 0, 3, 250 + 50 * i);
			powerUp.AddComponent<Renderer>();
			CollectiblesScript collectible = powerUp.AddComponent<CollectiblesScript>();
			collectible.glowEffect = Make(powerUps[i] + "Glow", 0, 0, 0, powerUp);
			collectible.glowEffect.AddComponent<Renderer>();
		}

		GameObject sounds = Make("Sounds", 0, 0, 0);
		sounds.AddComponent<AudioSource>();
		// Clips are given in the order coin, magnet, bhopu.
		sounds.AddComponent<CollectibleSoundManager>().audioClip = new[] { new AudioClip("coin"), new AudioClip("magnet"), new AudioClip("bhopu") };
		sounds.AddComponent<SoundManager>();

		GameObject gui = Make("GUI", 0, 0, 0);
		gui.AddComponent<GuiButtonManager>().mask = Make("Mask", 0, 0, 0, gui);
		// The mask starts inactive; GuiButtonManager.guiButtonMask turns it on.
		gui.GetComponent<GuiButtonManager>().mask.SetActiveRecursively(false);

		GameObject crash = Make("CrashEffect", 0, 0, 0);
		// Fades from 1 to 0 over 0.5 s, which is 15 frames at the stub's 1/30 s step. It then
		// sends AnimationFinished to the crash object itself.
		TweenAlpha flash = crash.AddComponent<TweenAlpha>();
		flash.from = 1;
		flash.to = 0;
		flash.duration = 0.5f;
		flash.eventReceiver = crash;
		flash.callWhenFinished = "AnimationFinished";
		crash.AddComponent<CrashEffectScript>();

		GameObject hint = Make("TutorialHint", 0, 0, 0);
		TutorialScript tutorial = hint.AddComponent<TutorialScript>();
		tutorial.rotationalObject = Make("TutorialHand", 0, 0, 0, hint);
		tutorial.rotationalObject.AddComponent<TweenRotation>().to = new Vector3(0, 0, 360);
		tutorial.lastForSec = 3;

		Make("FPS", 0, 0, 0).AddComponent<GUIText>().gameObject.AddComponent<FPSCounter>();

		// the inventory example
		InvDatabase database = Make("ItemDatabase", 0, 0, 0).AddComponent<InvDatabase>();
		// Two items, with ids 1 and 2, each with its own slot and level range. EquipItems is given
		// exactly these two ids.
		database.items.Add(new InvBaseItem { id = 1, name = "Cap", slot = 1, minItemLevel = 1, maxItemLevel = 5 });
		database.items.Add(new InvBaseItem { id = 2, name = "Scarf", slot = 2, minItemLevel = 3, maxItemLevel = 9 });
		GameObject equipment = Make("Equipment", 0, 0, 0);
		InvEquipment equipped = equipment.AddComponent<InvEquipment>();
		equipment.AddComponent<EquipItems>().itemIDs = new[] { 1, 2 };
		Make("EquipRandomItem", 0, 0, 0).AddComponent<EquipRandomItem>().equipment = equipped;

		// Screens come last, after every game object they may refer to.
		BuildScreens();
	}

	static void BuildScreens()
	{
		UIManagerScript ui = Make("UIRoot", 0, 0, 0).AddComponent<UIManagerScript>();
		// Only the main menu starts at the origin, so it is the one screen Print shows at first.
		ui.mainMaenuPrefab = ScreenObject("MainMenu", true);
		ui.meScreenPrefab = ScreenObject("MeScreen");
		ui.upgradsScreenPrefab = ScreenObject("UpgradesScreen");
		ui.HeadStartPrefab = ScreenObject("HeadStartScreen");

		ui.resultScreenPrefab = ScreenObject("ResultScreen");
		PostURL post = ui.resultScreenPrefab.AddComponent<PostURL>();
		post.requestText = Child<GUIText>("RequestText", ui.resultScreenPrefab);
		post.responseText = Child<GUIText>("ResponseText", ui.resultScreenPrefab);
		post.alert = Child<GUIText>("Alert", ui.resultScreenPrefab);
		post.responseText_leaderboard = Child<GUIText>("LeaderboardText", ui.resultScreenPrefab);
		post.submitButton = Child<UIImageButton>("SubmitButton", ui.resultScreenPrefab).gameObject;
		post.menuButton = Child<UIImageButton>("MenuButton", ui.resultScreenPrefab).gameObject;
		// The registration panel is placed off screen by hand rather than through ScreenObject. It
		// is added to screens below so Print can report it once it is moved to the origin.
		post.Registration = Make("Registration", 0, Screen.height * 2, 0);
		post.EmailInput = Child<UIInput>("EmailInput", post.Registration).gameObject;
		post.EmailInput.GetComponent<UIInput>().label = Child<UILabel>("EmailLabel", post.EmailInput);
		post.ErrorObject = Child<UILabel>("ErrorLabel", post.Registration).gameObject;
		post.okButton = Child<UIImageButton>("OkButton", post.Registration).gameObject;
		post.cancelButton = Child<UIImageButton>("CancelButton", post.Registration).gameObject;
		screens.Add(post.Registration);

		ui.storeScreenPrefab = ScreenObject("StoreScreen");
		StoreManager store = ui.storeScreenPrefab.AddComponent<StoreManager>();
		store.UpgradesBtn = Make("UpgradesButton", 0, 0, 0, ui.storeScreenPrefab);
		store.PurchaseBtn = Make("PurchaseButton", 0, 0, 0, ui.storeScreenPrefab);

		ui.purchaseScreenPrefab = ScreenObject("PurchaseScreen");
		ui.purchaseScreenPrefab.AddComponent<PurchaseScreenManager>().balanceLabel = Child<UILabel>("BalanceLabel", ui.purchaseScreenPrefab);

		GameObject vendorCart = ScreenObject("VendorCartScreen");
		VendorCartManager cart = vendorCart.AddComponent<VendorCartManager>();
		cart.paansCounter = Child<UILabel>("PaansCounter", vendorCart);
		cart.VendorCartBalance = Child<UILabel>("SuperBikeCount", vendorCart);
		cart.HeadStartBal = Child<UILabel>("HeadStartCount", vendorCart);

		ui.weeklyChallengePrefab = ScreenObject("WeeklyChallengeScreen");
		WeeklyChallengeScript weekly = ui.weeklyChallengePrefab.AddComponent<WeeklyChallengeScript>();
		ui.weeklyChallengePrefab.AddComponent<WeeklyChallenge>();
		// Seven part objects, named WeeklyPart1 to WeeklyPart7, are made and handed out in order
		// to wc_part1 to wc_part7.
		GameObject[] parts = new GameObject[7];
		for (int i = 0; i < 7; i++)
			parts[i] = Make("WeeklyPart" + (i + 1), 0, 0, 0, ui.weeklyChallengePrefab);
		weekly.wc_part1 = parts[0];
		weekly.wc_part2 = parts[1];
		weekly.wc_part3 = parts[2];
		weekly.wc_part4 = parts[3];
		weekly.wc_part5 = parts[4];
		weekly.wc_part6 = parts[5];
		weekly.wc_part7 = parts[6];
		weekly.showTimer = Child<UILabel>("WeeklyTimer", ui.weeklyChallengePrefab);
		weekly.achievedDaysProgress = Child<UILabel>("WeeklyProgress", ui.weeklyChallengePrefab);
		weekly.WC_PopupObject = Make("WeeklyPopup", 0, 0, 0);
		// The popup tween starts from y -200 and goes to the default (0, 0, 0).
		weekly.WC_PopupMessage = weekly.WC_PopupObject.AddComponent<TweenPosition>();
		weekly.WC_PopupMessage.from = new Vector3(0, -200, 0);
		weekly.WC_Message = Child<UILabel>("WeeklyMessage", weekly.WC_PopupObject);
		weekly.WC_AmountEarned = Child<UILabel>("WeeklyAmountEarned", weekly.WC_PopupObject);
		// The popup and its labels start inactive.
		weekly.WC_PopupObject.SetActiveRecursively(false);
	}
}
