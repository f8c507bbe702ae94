// Stand-in for the Unity engine's player loop, and the host's part that only this stand-in has:
// scene builders registered by index, frames run at a fixed step, and a reset between tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		public const float Step = 0.02f;

		// The builders create a scene's objects and set their fields; Awake and OnEnable follow.
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
		internal static readonly List<Tuple<MonoBehaviour, string, double>> invokes = new List<Tuple<MonoBehaviour, string, double>>();
		internal static int? pendingLevel;
		internal static double time;
		static bool building;
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

		public static double GameTime { get { return time; } }

		// Calls the named method, public or private, with as many of the arguments as it takes.
		internal static void Call(Component c, string name, params object[] args)
		{
			if (!(c is MonoBehaviour)) return;
			Tuple<Type, string> key = Tuple.Create(c.GetType(), name);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == name);
			if (m == null) return;
			try
			{
				m.Invoke(c, args.Take(m.GetParameters().Length).ToArray());
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		// Sends Awake and OnEnable to the behaviours that have become active, OnDisable to those
		// that no longer are, children included.
		internal static void Refresh(GameObject o)
		{
			if (building) return;
			bool on = o.activeInHierarchy;
			foreach (Component c in o.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (ReferenceEquals(b, null)) continue;
				if (on && !b.awoken)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
				if (on && b.enabled && !b.enableSent)
				{
					b.enableSent = true;
					Call(b, "OnEnable");
				}
				if (!on && b.enableSent)
				{
					b.enableSent = false;
					Call(b, "OnDisable");
				}
			}
			foreach (Transform child in o.transform.children.ToArray())
				Refresh(child.gameObject);
		}

		static void Kill(GameObject o)
		{
			o.destroyed = true;
			foreach (Component c in o.components) c.destroyed = true;
			Refresh(o);
			objects.Remove(o);
			foreach (Transform child in o.transform.children.ToArray())
				Kill(child.gameObject);
		}

		// Loads a scene now: every object not kept is destroyed and the registered builder runs.
		public static void Load(int level)
		{
			foreach (GameObject o in objects.ToArray())
				if (!o.kept) Kill(o);
			invokes.RemoveAll(x => x.Item1.destroyed);
			Application.loadedLevel = level;
			Console.WriteLine("--- level " + level + " loaded ---");
			Action build;
			building = true;
			if (Scenes.TryGetValue(level, out build)) build();
			building = false;
			foreach (GameObject o in objects.ToArray())
				Refresh(o);
		}

		static void ForEach(string message, bool starting)
		{
			foreach (GameObject o in objects.ToArray())
				foreach (Component c in o.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (ReferenceEquals(b, null) || !b.enabled || !b.awoken || b.started == starting || !o.activeInHierarchy) continue;
					b.started = true;
					Call(b, message);
				}
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Step); i > 0; i--)
			{
				Time.frameCount++;
				foreach (GameObject o in objects.ToArray())
					Refresh(o);
				ForEach("Start", true);
				Physics2D.Step();
				time += Step;
				ForEach("Update", false);
				foreach (Tuple<MonoBehaviour, string, double> due in invokes.Where(x => x.Item3 <= time + 1e-6).ToList())
				{
					invokes.Remove(due);
					if (!due.Item1.destroyed) Call(due.Item1, due.Item2);
				}
				ForEach("LateUpdate", false);
				foreach (GameObject o in destroyQueue.ToArray())
					Kill(o);
				destroyQueue.Clear();
				if (pendingLevel == null) continue;
				int level = pendingLevel.Value;
				pendingLevel = null;
				Load(level);
			}
		}

		// Destroys everything, kept objects too, and sets the clock and the platform back.
		public static void Reset()
		{
			foreach (GameObject o in objects.ToArray())
				Kill(o);
			invokes.Clear();
			destroyQueue.Clear();
			Physics2D.Reset();
			pendingLevel = null;
			time = 0;
			Application.platform = RuntimePlatform.LinuxPlayer;
		}
	}
}
