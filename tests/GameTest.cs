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
		if (launchStatics == null)
		{
			launchStatics = new Dictionary<FieldInfo, object>();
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
		Run();
		PlayerController.playerRun = true;
		GameScript.gameSpeed = 1;
		return player;
	}

	// a touch that begins at the screen's centre, moves by (dx, dy) and ends, over three frames
	protected static void Swipe(float dx, float dy)
	{
		Vector2 start = new Vector2(Screen.width / 2, Screen.height / 2), end = start + new Vector2(dx, dy);
		foreach (Touch t in new[] { new Touch(start, TouchPhase.Began), new Touch(end, TouchPhase.Moved), new Touch(end, TouchPhase.Ended) })
		{
			Input.touches = new[] { t };
			Run();
		}
	}
}
