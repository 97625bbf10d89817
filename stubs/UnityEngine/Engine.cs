// Stand-in for Unity's player loop and its static services (Time, Input, Screen, PlayerPrefs, Application, Debug, SystemInfo).
// Engine is what a host calls: it runs one frame at a time and empties the scene.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> awake = new List<MonoBehaviour>();
		internal static List<Object> destroyQueue = new List<Object>();
		static Dictionary<int, Action> levels = new Dictionary<int, Action>();
		internal static int pendingLevel = -1;

		// the scene builder of a level, as Unity's build settings list it
		public static void RegisterLevel(int level, Action build) { levels[level] = build; }

		public static void Frame(int count = 1)
		{
			for (int i = 0; i < count; i++)
				RunFrame();
		}

		static void RunFrame()
		{
			Time.Advance();
			MonoBehaviour[] fresh = awake.ToArray();
			awake.Clear();
			foreach (MonoBehaviour b in fresh)
			{
				// Awake runs here, at the start of a frame, rather than at the moment the
				// component is added as in Unity.
				if (b.destroyed)
					continue;
				b.awoken = true;
				Call(b, "Awake");
			}
			List<MonoBehaviour> all = Behaviours();
			foreach (MonoBehaviour b in all)
			{
				if (b.awoken && !b.started && Runs(b))
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			// Only Awake, Start and Update are sent, whereas Unity also sends LateUpdate,
			// FixedUpdate and others.
			foreach (MonoBehaviour b in all)
				if (b.started && Runs(b))
					Call(b, "Update");
			foreach (MonoBehaviour b in all)
				if (!b.destroyed)
					b.RunCoroutines();
			foreach (Object o in destroyQueue.ToArray())
				Remove(o);
			destroyQueue.Clear();
			Input.touches = new Touch[0];
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				ClearScene();
				Application.loadedLevel = level;
				levels[level]();
			}
		}

		// empties the scene and starts time again, between tests
		public static void Clear()
		{
			ClearScene();
			pendingLevel = -1;
			Application.loadedLevel = 0;
			Time.Reset();
			Input.touches = new Touch[0];
			Input.acceleration = Vector3.zero;
		}

		static void ClearScene()
		{
			foreach (GameObject go in objects.ToArray())
				Remove(go);
			awake.Clear();
			destroyQueue.Clear();
		}

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.active; }

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components)
					if (c is MonoBehaviour)
						all.Add(c as MonoBehaviour);
			return all;
		}

		internal static void Remove(Object o)
		{
			o.destroyed = true;
			Component c = o as Component;
			if (c != null)
			{
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject go = o as GameObject;
			if (go == null)
				return;
			objects.Remove(go);
			foreach (Component part in go.components)
				part.destroyed = true;
			foreach (Transform child in go.transform.children.ToArray())
				Remove(child.gameObject);
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
		}

		static void Call(MonoBehaviour b, string message)
		{
			MethodInfo m = FindMethod(b.GetType(), message, 0);
			if (m != null)
				Invoke(b, m, null);
		}

		// a method of that name, public or private, with that many parameters (-1: none or one)
		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = m.GetParameters().Length;
					if (m.Name == name && (n == parameters || parameters < 0 && n <= 1))
						return m;
				}
			}
			return null;
		}

		// as in Unity, an exception in a script is logged and the frame goes on
		internal static void Invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException.ToString());
			}
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		/// <summary>
		/// A fixed 1/30 s scaled by timeScale, whereas Unity measures the real frame time.
		/// </summary>
		public static float deltaTime { get { return timeScale / 30f; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;

		internal static void Advance()
		{
			time += deltaTime;
			// Advances 1/30 s per frame instead of following the wall clock.
			realtimeSinceStartup += 1 / 30f;
			frameCount++;
		}

		internal static void Reset()
		{
			time = 0;
			timeScale = 1f;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;

		public Touch(Vector2 position, TouchPhase phase)
		{
			this.position = position;
			this.phase = phase;
		}
	}

	public static class Input
	{
		// set by the host for the next frame
		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Vector3 acceleration { get; set; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 480 by 800 and settable, whereas Unity reports the real display size.
		/// </summary>
		public static int width { get; set; } = 480;
		public static int height { get; set; } = 800;
		public static float dpi { get; set; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		/// <summary>
		/// Does nothing: values are held in memory only and lost on exit, whereas Unity writes them
		/// to disk.
		/// </summary>
		public static void Save() { }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static int targetFrameRate { get; set; }

		// the scene is cleared and level built at the end of this frame
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			// Derived from a hash of the machine name here, not from the device as in Unity.
			get { return Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
		}
	}
}
