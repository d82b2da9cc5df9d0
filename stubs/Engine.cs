// Stand-in for Unity's player loop: the running scene, the frame (Start, FixedUpdate and physics,
// Update, coroutines, OnGUI, then Destroy and LoadLevel), messages found by name, and level loading
// from scenes that the host registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FixedStep = 0.02f;
		public static List<GameObject> Objects = new List<GameObject>();
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		/// <summary>What the stand-ins reported, in order; the host prints each line as it comes.</summary>
		public static List<string> Said = new List<string>();
		public static Vector2? Click;
		public static bool QuitRequested;
		internal static List<Object> doomed = new List<Object>();
		internal static string pendingLevel;
		static List<Routine> routines = new List<Routine>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static double fixedTime;
		static int frames;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float until;
			public int frame;
		}

		public static void Print(string line)
		{
			Said.Add(line);
			Console.WriteLine(line);
		}

		public static void Load(string scene)
		{
			Objects.Clear();
			routines.Clear();
			Physics.touching.Clear();
			pendingLevel = null;
			Scenes[scene]();
			Print("Scene: " + scene);
		}

		public static GameObject Find(string name)
		{
			return Objects.Find(o => o.name == name);
		}

		/// <summary>The enabled scripts of active objects, in scene order.</summary>
		public static List<MonoBehaviour> Live()
		{
			return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
		}

		public static void Frame(float seconds = FixedStep)
		{
			foreach (var b in Live())
				if (!b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			for (fixedTime += Time.deltaTime; fixedTime >= FixedStep - 1e-6; fixedTime -= FixedStep)
			{
				Each("FixedUpdate");
				Physics.Step(FixedStep);
			}
			Each("Update");
			foreach (var r in routines.ToArray())
				if (!r.owner || !r.owner.gameObject.activeInHierarchy)
					routines.Remove(r);
				else if (frames > r.frame && Time.time >= r.until - 1e-5f)
					Advance(r);
			GUI.drawn.Clear();
			Each("OnGUI");
			Click = null;
			foreach (var o in doomed)
			{
				o.destroyed = true;
				var gone = o as GameObject;
				if (gone != null)
				{
					gone.transform.parent = null;
					Objects.RemoveAll(g => g.transform.root == gone.transform);
				}
			}
			doomed.Clear();
			frames++;
			if (pendingLevel != null)
				Load(pendingLevel);
		}

		/// <summary>Runs frames for the given seconds of real time.</summary>
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FixedStep); i > 0; i--)
				Frame();
		}

		static void Each(string method)
		{
			foreach (var b in Live())
				if (b.started && b.gameObject.activeInHierarchy)
					Call(b, method);
		}

		/// <summary>Calls a method by name, private ones included, with the value where it takes one.</summary>
		public static void Call(Component target, string method, object value = null)
		{
			MethodInfo m;
			if (!methods.TryGetValue((target.GetType(), method), out m))
				methods[(target.GetType(), method)] = m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == method);
			if (m != null)
				m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Advance(r);
		}

		static void Advance(Routine r)
		{
			if (!r.body.MoveNext())
				routines.Remove(r);
			else
			{
				r.frame = frames;
				r.until = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
			}
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public enum KeyCode
	{
		Escape
	}

	/// <summary>A finger on the screen; position has its origin at the bottom left.</summary>
	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>Set by the host: held keys and buttons, fingers on the screen, the device's tilt.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static HashSet<string> buttons = new HashSet<string>();

		public static bool GetKey(KeyCode key)
		{
			return keys.Contains(key);
		}

		public static bool GetButton(string buttonName)
		{
			return buttons.Contains(buttonName);
		}
	}

	/// <summary>Int values by key, kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		public static SortedDictionary<string, int> saved = new SortedDictionary<string, int>();

		public static bool HasKey(string key)
		{
			return saved.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			int value;
			return saved.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			saved[key] = value;
		}

		public static void DeleteAll()
		{
			saved.Clear();
		}
	}

	public static class Application
	{
		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = name;
		}

		public static void OpenURL(string url)
		{
			Engine.Print("OpenURL " + url);
		}

		public static void Quit()
		{
			Engine.Print("Quit");
			Engine.QuitRequested = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Print("Log: " + message);
		}
	}

	/// <summary>Records what OnDrawGizmos draws, for the host to print.</summary>
	public static class Gizmos
	{
		public static Color color;
		public static List<string> drawn = new List<string>();

		public static void DrawLine(Vector3 from, Vector3 to)
		{
			drawn.Add("line " + from + " - " + to);
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
			drawn.Add("sphere " + center + " r " + radius);
		}
	}
}
