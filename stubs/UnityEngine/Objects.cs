// Stand-in for Unity's object model (Object, GameObject, Component, Transform, Behaviour, MonoBehaviour with coroutines).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static void Destroy(Object obj) { Engine.destroyQueue.Add(obj); }

		public static void DestroyImmediate(Object obj) { Engine.Remove(obj); }

		/// <summary>
		/// Only components are searched, including those on inactive objects, so typeof(GameObject)
		/// gives an empty array; Unity returns GameObjects for that type and skips inactive
		/// objects.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.objects)
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c))
						found.Add(c);
			return found.ToArray();
		}

	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool activeSelf = true;

		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool active
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.active); }
			set { activeSelf = value; }
		}

		public void SetActiveRecursively(bool state)
		{
			activeSelf = state;
			foreach (Transform child in transform.children)
				child.gameObject.SetActiveRecursively(state);
		}

		/// <summary>
		/// This matches the whole name on any object, active or not, whereas Unity returns only
		/// active objects and reads a slash as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.Find(go => go.name == name);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			// MonoBehaviours are only queued on Engine.awake here, whereas Unity calls Awake
			// inside AddComponent.
			if (component is MonoBehaviour)
				Engine.awake.Add(component as MonoBehaviour);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T)
					return (T)c;
			return null;
		}

		public Component GetComponent(string type)
		{
			return components.Find(c => c.GetType().Name == type);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
			{
				if (!(c is MonoBehaviour))
					continue;
				System.Reflection.MethodInfo m = Engine.FindMethod(c.GetType(), methodName, -1);
				// A message with no receiver passes silently here, whereas Unity by default logs
				// an error.
				if (m != null)
					Engine.Invoke(c, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.position + parentTransform.rotation * localPos; }
			set { localPos = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : rotation * translation;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRot = localRot * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		// the old Unity call: angle in radians, about the object's own position
		public void RotateAround(Vector3 axis, float angle)
		{
			rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		class Routine
		{
			public IEnumerator routine;
			public string methodName;
			public object wait;
			public float until;
			public int frame;
		}

		internal bool awoken, started;
		List<Routine> routines = new List<Routine>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }

		public Coroutine StartCoroutine(string methodName)
		{
			return Begin((IEnumerator)Engine.FindMethod(GetType(), methodName, 0).Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName) { routines.RemoveAll(r => r.methodName == methodName); }

		public void StopAllCoroutines() { routines.Clear(); }

		Coroutine Begin(IEnumerator routine, string methodName)
		{
			Routine r = new Routine { routine = routine, methodName = methodName };
			routines.Add(r);
			Step(r);
			// The returned Coroutine is not tied to the routine, so a coroutine that yields it
			// resumes on the next frame instead of waiting for it to finish as in Unity.
			return new Coroutine();
		}

		void Step(Routine r)
		{
			try
			{
				if (r.routine.MoveNext())
				{
					r.wait = r.routine.Current;
					r.frame = Time.frameCount;
					if (r.wait is WaitForSeconds)
						r.until = Time.time + ((WaitForSeconds)r.wait).seconds;
					return;
				}
			}
			catch (Exception e)
			{
				Debug.Log(e.ToString());
			}
			routines.Remove(r);
		}

		internal void RunCoroutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r) || r.frame >= Time.frameCount)
					continue;
				if (r.wait is WaitForSeconds && Time.time < r.until)
					continue;
				if (r.wait is WWW && !((WWW)r.wait).isDone)
					continue;
				Step(r);
			}
		}
	}
}
