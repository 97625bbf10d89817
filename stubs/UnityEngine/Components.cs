// Stand-in for Unity's built-in components and small types: it draws nothing, simulates no physics and plays no sound.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationState
	{
		public string name;
		public float speed = 1f;
	}

	// every clip is a blank placeholder, 1 s long, played once
	public class Animation : Behaviour, IEnumerable
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		float startTime;

		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name))
					states[name] = new AnimationState { name = name };
				return states[name];
			}
		}

		/// <summary>
		/// Play succeeds for any name here, while Unity returns false when there is no clip of that
		/// name.
		/// </summary>
		public bool Play(string name)
		{
			playing = this[name].name;
			startTime = Time.time;
			return true;
		}

		public bool IsPlaying(string name)
		{
			return name == playing && Time.time - startTime < 1f / this[name].speed;
		}

		public bool isPlaying { get { return playing != null && IsPlaying(playing); } }

		public IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// The source stays playing for good here; Unity stops it when its clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class AudioListener : Behaviour { }

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class ParticleRenderer : Renderer
	{
		public float maxParticleSize;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class CapsuleCollider : Collider { }

	public class Collision
	{
		public GameObject gameObject { get; private set; }
		public Collision(GameObject gameObject) { this.gameObject = gameObject; }
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}
}
