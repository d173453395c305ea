// Stand-in for the Unity engine: the members that the game calls, run in plain .NET with no renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class GameObject {
		public static List<GameObject> scene = new List<GameObject> ();
		public string name, tag;
		public bool activeSelf = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			scene.Add (this);
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			component.Call ("Awake", null);
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// A message that no component handles is ignored here, whereas Unity by default logs an
		/// error for it.
		/// </summary>
		public void SendMessage (string method, object value = null) {
			foreach (Component component in components.ToArray ())
				component.Call (method, value);
		}

		public static GameObject Find (string name) {
			return scene.Find (o => o.activeSelf && o.name == name);
		}
	}

	public class Component {
		public GameObject gameObject;
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		internal void Call (string method, object value) {
			MethodInfo m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke (this, m.GetParameters ().Select (p => Convert.ChangeType (value, p.ParameterType)).ToArray ());
		}
	}

	public class MonoBehaviour : Component {
		internal static List<IEnumerator> routines = new List<IEnumerator> ();
		bool started;

		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ())
				routines.Add (routine);
		}

		public static void print (object message) {
			Console.WriteLine (message);
		}

		public static void Frame (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			foreach (GameObject o in GameObject.scene.ToArray ())
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour> ().ToArray ())
					if (o.activeSelf) {
						if (!b.started) {
							b.started = true;
							b.Call ("Start", null);
						}
						b.Call ("Update", null);
					}
			foreach (IEnumerator r in routines.ToArray ())
				if (!(r.Current is WaitForSeconds w && (w.seconds -= Time.deltaTime) > 0) && !r.MoveNext ())
					routines.Remove (r);
		}
	}

	public class Collider2D : Component { }
	public class Sprite { public string name; }
	public class SerializeField : Attribute { }

	public class AudioSource : Component {
		public bool mute, isPlaying;

		public void Play () {
			isPlaying = true;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float deltaTime, timeScale = 1;
	}

	public static class Mathf {
		public static int CeilToInt (float f) {
			return (int) Math.Ceiling (f);
		}
		public static int Min (int a, int b) {
			return Math.Min (a, b);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class Application {
		public static string loadedLevelName;

		/// <summary>
		/// Loads nothing: only the name is kept and the scene and coroutines are emptied, whereas
		/// Unity builds the named scene's objects.
		/// </summary>
		public static void LoadLevel (string name) {
			loadedLevelName = name;
			GameObject.scene.Clear ();
			MonoBehaviour.routines.Clear ();
		}

		public static void OpenURL (string url) {
			// Writes the address to the console instead of opening it as Unity does.
			Debug.Log (url);
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs () {
			return prefs ??= File.Exists ("PlayerPrefs.txt") ? File.ReadAllLines ("PlayerPrefs.txt").Select (l => l.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1])) : new Dictionary<string, int> ();
		}

		public static int GetInt (string key) {
			return Prefs ().GetValueOrDefault (key);
		}

		public static bool HasKey (string key) {
			return Prefs ().ContainsKey (key);
		}

		/// <summary>
		/// Each SetInt writes the file at once, whereas Unity keeps changes in memory until Save or
		/// quit.
		/// </summary>
		public static void SetInt (string key, int value) {
			Prefs ()[key] = value;
			File.WriteAllLines ("PlayerPrefs.txt", prefs.Select (p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll () {
			Prefs ().Clear ();
			File.Delete ("PlayerPrefs.txt");
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Component { public string text; }
	public class Image : Component { public Sprite sprite; }
}
