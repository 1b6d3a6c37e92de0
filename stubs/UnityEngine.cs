// Stand-in for the Unity engine, which is not on these machines: only the members that the game's
// scripts call, doing their plain work, and Engine, the engine's own part (scenes, frames, coroutines).
// What a player would see or hear is printed, a line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		public static List<GameObject> objects = new List<GameObject>();
		public static string scene;
		const float step = 0.02f;
		internal static string pending;
		internal static double time;
		internal static List<Routine> routines = new List<Routine>();
		internal static List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
		static bool quiet;

		internal static void Show(string line) { if (!quiet) Console.WriteLine(line); }

		// The old scene's objects, coroutines and invokes go; the new scene's builder runs.
		public static void Load(string name)
		{
			objects.Clear(); routines.Clear(); invokes.Clear(); pending = null;
			quiet = true;
			builders[name]();
			quiet = false;
			scene = name;
			Show("scene " + name + " loaded");
			Wake();
		}

		// Runs frames for that much game time; a scene load takes effect at the end of a frame.
		public static void Run(float seconds)
		{
			Settle();
			for (int i = 0; i < Math.Round(seconds / step); i++)
			{
				Time.deltaTime = step;
				foreach (var b in Live()) b.Call("Update");
				time += step;
				foreach (var r in routines.Where(r => r.at <= time + 1e-6).ToList())
					if (routines.Contains(r)) r.Step();
				foreach (var v in invokes.Where(v => v.at <= time + 1e-6).ToList())
				{
					invokes.Remove(v);
					v.owner.Call(v.method);
				}
				Settle();
			}
		}

		static void Settle()
		{
			if (pending != null) Load(pending);
			else Wake();
		}

		static List<MonoBehaviour> Live() =>
			objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		// Awake once for each behaviour of an active object, then Start once.
		static void Wake()
		{
			foreach (var b in Live().Where(b => !b.awoken)) { b.awoken = true; b.Call("Awake"); }
			foreach (var b in Live().Where(b => !b.started)) { b.started = true; b.Call("Start"); }
		}
	}

	internal class Routine
	{
		public IEnumerator e;
		public double at;

		public void Step()
		{
			if (!e.MoveNext()) { Engine.routines.Remove(this); return; }
			at = Engine.time + ((e.Current as WaitForSeconds)?.seconds ?? 0);
			if (!Engine.routines.Contains(this)) Engine.routines.Add(this);
		}
	}

	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (value != active) Engine.Show(name + (value ? " shown" : " hidden"));
			active = value;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		/// <summary>
		/// Any tag with no active object gives null in this stub, while Unity throws when the tag
		/// is not defined in the project's tag list.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) =>
			Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

		/// <summary>
		/// A method that no behaviour has is skipped silently in this stub, while Unity's
		/// SendMessage by default requires a receiver and logs an error when none is found.
		/// </summary>
		public void SendMessage(string method, object value)
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(method, value);
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		internal void Call(string method, params object[] args) =>
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

		/// <summary>
		/// Returns nothing in this stub, while Unity's StartCoroutine returns the started
		/// Coroutine; as in Unity, the routine runs up to its first yield at once.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => new Routine { e = routine }.Step();
		public void StopCoroutine(IEnumerator routine) => Engine.routines.RemoveAll(r => r.e == routine);
		public void StopCoroutine(string method) => Engine.routines.RemoveAll(r => r.e.GetType().Name.StartsWith("<" + method + ">"));
		public void Invoke(string method, float seconds) => Engine.invokes.Add((this, method, Engine.time + seconds));
		public static void print(object message) => Engine.Show(message.ToString());
	}

	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 position;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
			float distance = MathF.Sqrt(dx * dx + dy * dy + dz * dz);
			if (distance <= maxDistanceDelta) return target;
			float k = maxDistanceDelta / distance;
			return new Vector3(current.x + dx * k, current.y + dy * k, current.z + dz * k);
		}

		/// <summary>
		/// Exact, component by component, whereas Unity's Vector3 equality is approximate and
		/// counts nearly equal vectors as equal; the tests that compare passenger and door
		/// positions rely on MoveTowards returning the target itself.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) => a.Equals(b);
		public static bool operator !=(Vector3 a, Vector3 b) => !a.Equals(b);
		public override bool Equals(object other) => other is Vector3 v && x == v.x && y == v.y && z == v.z;
		public override int GetHashCode() => HashCode.Combine(x, y, z);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Ray { }
	public struct RaycastHit { }

	public static class Time { public static float deltaTime; }

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static void SetString(string key, string value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public static class Application
	{
		public static void LoadLevel(string name) => Engine.pending = name;
		public static void OpenURL(string url) => Engine.Show("opened " + url);
		public static void Quit() => Engine.Show("quit");
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AudioClip { public string name; }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public void Play() => PlayOneShot(clip);
		public void PlayOneShot(AudioClip sound) => Engine.Show("sound " + sound?.name);
	}

	public static class AudioListener
	{
		static float level = 1f;
		public static float volume { get => level; set { level = value; Engine.Show("volume " + value); } }
	}

	public static class QualitySettings
	{
		static int level;
		public static void SetQualityLevel(int index) { level = index; Engine.Show("quality level " + index); }
		public static int GetQualityLevel() => level;
	}

	// Animation is not played: the scripts only set its parameters.
	public class Animator : Component
	{
		public void SetFloat(string name, float value) { }
	}

	public class Rigidbody : Component { public bool isKinematic; }
	public class Collider : Component { public bool enabled = true; }
	public class BoxCollider : Collider { }
	public class Collision { public GameObject gameObject; }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string name) => Engine.pending = name;
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		string value;
		public string text { get => value; set { this.value = value; Engine.Show(gameObject.name + " text \"" + value + "\""); } }
	}

	public class Button : Component
	{
		bool state = true;
		public bool interactable
		{
			get => state;
			set { if (value != state) Engine.Show(gameObject.name + (value ? " interactable" : " locked")); state = value; }
		}
	}

	public class Image : Component { public Color color; }
}
