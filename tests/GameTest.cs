/*
 * Base for the tests: runs the scripts frame by frame through Engine and offers builders for the
 * scene parts they need. The scripts keep state in statics, so the constructor clears the scene
 * and PlayerPrefs and sets every static field that is neither const nor readonly in the scripts'
 * assembly back to its value when the first test was constructed. Parallel runs are disabled so no
 * two tests share that state.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene, empty PlayerPrefs and the scripts' statics as they were at launch.
public abstract class GameTest : IDisposable
{
	static Dictionary<FieldInfo, object> launchStatics;

	protected GameTest()
	{
		Engine.Clear();
		PlayerPrefs.DeleteAll();
		// The snapshot is taken once; a reference-type static gets the same object back, so
		// changes made inside that object are not undone.
		if (launchStatics == null)
		{
			launchStatics = new Dictionary<FieldInfo, object>();
			// IsLiteral skips consts and IsInitOnly skips readonly fields, which are left alone.
			foreach (Type t in typeof(PlayerController).Assembly.GetTypes())
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly)
						launchStatics[f] = f.GetValue(null);
		}
		foreach (KeyValuePair<FieldInfo, object> s in launchStatics)
			s.Key.SetValue(null, s.Value);
	}

	public void Dispose() { Engine.Clear(); }

	protected static void Run(int frames = 1) { Engine.Frame(frames); }

	protected static T Add<T>(string name) where T : Component, new() { return new GameObject(name).AddComponent<T>(); }

	// the player as the scene holds it, running at speed 1
	protected static PlayerController Player()
	{
		GameObject go = new GameObject("Player");
		go.AddComponent<Animation>();
		PlayerController player = go.AddComponent<PlayerController>();
		go.AddComponent<AnimTriggers>();
		player.bike = new GameObject("Bike");
		player.collectEffect = Add<particleHandler>("CollectEffect");
		player.collectEffect.obj = player.collectEffect.gameObject.AddComponent<ParticleRenderer>();
		// This frame runs PlayerController.Start, which clears playerRun, so the run may only be
		// started after it.
		Run();
		PlayerController.playerRun = true;
		// At speed 1 the runner gains one unit of z a frame.
		GameScript.gameSpeed = 1;
		return player;
	}

	// the player runs into a blank object of that name at x
	protected static void Hit(string name, float x)
	{
		GameObject obstacle = new GameObject(name);
		// The obstacle sits at the runner's current z; the frame after the message lets the
		// controller act on the hit.
		obstacle.transform.position = new Vector3(x, 0, PlayerController.playerZ);
		GameObject.Find("Player").SendMessage("OnCollisionEnter", new Collision(obstacle));
		Run();
	}

	// the screens, off the screen but for the main menu
	protected static UIManagerScript Screens()
	{
		UIManagerScript ui = Add<UIManagerScript>("UIRoot");
		ui.mainMaenuPrefab = new GameObject("MainMenu");
		ui.resultScreenPrefab = new GameObject("ResultScreen");
		ui.storeScreenPrefab = new GameObject("StoreScreen");
		ui.meScreenPrefab = new GameObject("MeScreen");
		ui.upgradsScreenPrefab = new GameObject("UpgradesScreen");
		ui.purchaseScreenPrefab = new GameObject("PurchaseScreen");
		ui.HeadStartPrefab = new GameObject("HeadStartScreen");
		ui.weeklyChallengePrefab = new GameObject("WeeklyChallengeScreen");
		// Every screen but the main menu starts off screen, so OnScreen tells which one a call
		// brought in.
		foreach (GameObject screen in new[] { ui.resultScreenPrefab, ui.storeScreenPrefab, ui.meScreenPrefab, ui.upgradsScreenPrefab,
			ui.purchaseScreenPrefab, ui.HeadStartPrefab, ui.weeklyChallengePrefab })
			UIManagerScript.twinPositionToOutOFScreen(screen);
		return ui;
	}

	// the weekly challenge screen with its seven parts, labels and popup
	protected static WeeklyChallengeScript Weekly(GameObject screen)
	{
		WeeklyChallengeScript weekly = screen.AddComponent<WeeklyChallengeScript>();
		GameObject[] parts = new GameObject[7];
		for (int i = 0; i < 7; i++)
			parts[i] = Child<UILabel>("WeeklyPart" + i, screen).gameObject;
		weekly.wc_part1 = parts[0];
		weekly.wc_part2 = parts[1];
		weekly.wc_part3 = parts[2];
		weekly.wc_part4 = parts[3];
		weekly.wc_part5 = parts[4];
		weekly.wc_part6 = parts[5];
		weekly.wc_part7 = parts[6];
		weekly.showTimer = Child<UILabel>("WeeklyTimer", screen);
		weekly.achievedDaysProgress = Child<UILabel>("WeeklyProgress", screen);
		weekly.WC_PopupMessage = Add<TweenPosition>("WeeklyPopup");
		weekly.WC_PopupObject = weekly.WC_PopupMessage.gameObject;
		weekly.WC_Message = Child<UILabel>("WeeklyMessage", weekly.WC_PopupObject);
		weekly.WC_AmountEarned = Child<UILabel>("WeeklyAmountEarned", weekly.WC_PopupObject);
		return weekly;
	}

	/// <summary>
	/// A screen counts as shown when it sits at the origin.
	/// </summary>
	protected static bool OnScreen(GameObject screen) { return screen.transform.position == Vector3.zero; }

	protected static T Child<T>(string name, GameObject parent) where T : Component, new()
	{
		T label = Add<T>(name);
		label.transform.parent = parent.transform;
		return label;
	}

	// a touch that begins at (x, the screen's middle), moves by (dx, dy) and ends, over three frames
	protected static void Swipe(float dx, float dy, float x = 240)
	{
		// Each phase gets a frame of its own, with Input.touches holding only that touch.
		Vector2 start = new Vector2(x, Screen.height / 2), end = start + new Vector2(dx, dy);
		foreach (Touch t in new[] { new Touch(start, TouchPhase.Began), new Touch(end, TouchPhase.Moved), new Touch(end, TouchPhase.Ended) })
		{
			Input.touches = new[] { t };
			Run();
		}
	}
}
