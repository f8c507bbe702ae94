// Stand-in for the Unity engine's objects, components and static helpers: not the engine, only
// the members that the scripts, the example and the tests call. Nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum RuntimePlatform { LinuxPlayer, Android }

	public class Object
	{
		private string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// Takes effect at the end of the frame.
		public static void Destroy(Object o)
		{
			// Destroying a component removes its whole object here, unlike Unity, which removes
			// only that component.
			Engine.destroyQueue.Add(o as GameObject ?? ((Component)o).gameObject);
		}

		// The components of type T on active objects.
		public static T[] FindObjectsOfType<T>() where T : class
		{
			// Only the first component of type T on each object is returned, unlike Unity, which
			// returns all of them.
			return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();
		}

		public static void DontDestroyOnLoad(Object o)
		{
			(o as GameObject ?? ((Component)o).gameObject).kept = true;
		}

		// As in the engine, a destroyed object equals null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object o) { return ReferenceEquals(this, o); }

		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		private bool active = true;
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (ReferenceEquals(transform.parent, null) || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T) return c as T;
			return null;
		}

		public T GetComponentInChildren<T>() where T : class
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
				found = found ?? child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			// The options are ignored, so a missing receiver raises no error here, while Unity
			// reports one under RequireReceiver.
			foreach (Component c in components.ToArray())
				Engine.Call(c, methodName, value);
		}

		// The active object of that name, or null.
		public static GameObject Find(string name)
		{
			// A name with slashes is compared as a plain name, unlike Unity, which follows it as a
			// hierarchy path.
			return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool awoken, started, enableSent;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(Tuple.Create(this, methodName, Engine.time + time));
		}
	}

	// Positions are world positions; a parent only groups and activates its children.
	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	public class Animator : Behaviour
	{
		public void SetTrigger(string name) { }
		public void ResetTrigger(string name) { }
	}

	public class AudioSource : Behaviour
	{
		public void PlayDelayed(float delay) { }
	}

	public static class Time
	{
		public static float deltaTime { get { return Engine.Step; } }
		public static int frameCount { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		// The upper bound is never returned.
		public static int Range(int min, int max) { return random.Next(min, max); }

		/// <summary>
		/// Unlike Unity, whose float Range can return max, this one never does.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Application
	{
		private static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "platformer");

		public static RuntimePlatform platform;

		public static int loadedLevel { get; internal set; }

		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			set { dataPath = value; }
		}

		// The scene is loaded at the end of the frame.
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
	}
}
