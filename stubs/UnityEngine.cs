// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.Events,
// UnityEngine.SceneManagement): only the members the game's scripts call. It draws nothing.
// Engine plays the player loop: a host registers its scenes, loads one and steps frames;
// time moves only when it does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Only a null reference is false here, since Object overloads no equality; in Unity a
		/// destroyed object is false as well.
		/// </summary>
		public static implicit operator bool (Object o) => o != null;

		public static T FindObjectOfType<T> () where T : Object => Engine.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).OfType<T> ().FirstOrDefault ();
	}

	public class GameObject : Object
	{
		public readonly List<Component> components = new ();
		public readonly Transform transform;
		public bool activeSelf = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) => activeSelf = value;

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		// Public fields of serializable types start as empty objects, as Unity's serializer leaves them.
		public T AddComponent<T> () where T : Component, new ()
		{
			var component = new T { gameObject = this };
			foreach (var f in typeof (T).GetFields (BindingFlags.Public | BindingFlags.Instance))
			{
				Type t = f.FieldType;
				if (f.GetValue (component) == null && !typeof (Object).IsAssignableFrom (t) && t != typeof (string) && (t.IsArray || t.IsGenericType || t.IsDefined (typeof (SerializableAttribute), false)))
					f.SetValue (component, t.IsArray ? Array.CreateInstance (t.GetElementType (), 0) : Activator.CreateInstance (t));
			}
			components.Add (component);
			// Awake runs here even when the object is inactive, unlike Unity, which delays Awake
			// until the object becomes active.
			Engine.Send (component, "Awake");
			return component;
		}

		public void SendMessage (string methodName, object value)
		{
			// A component without the method is skipped silently, unlike Unity's default, which
			// logs an error when nothing receives the message.
			foreach (var c in components.ToList ())
				Engine.Send (c, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 forward = new (0, 0, 1);
		public Transform parent;

		public void LookAt (Vector3 target)
		{
			float d = Vector3.Distance (target, position);
			forward = new Vector3 ((target.x - position.x) / d, (target.y - position.y) / d, (target.z - position.z) / d);
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>
		/// No check of the owner's active state is made here, unlike Unity, which refuses to start
		/// a coroutine on an inactive object. Frame later drops it, though.
		/// </summary>
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			Engine.Step (c);
			return c;
		}

		public Coroutine StartCoroutine (string methodName) => StartCoroutine ((IEnumerator)Engine.Send (this, methodName));

		public Coroutine StartCoroutine (string methodName, object value) => StartCoroutine ((IEnumerator)Engine.Send (this, methodName, value));

		public void StopCoroutine (IEnumerator routine) => Engine.routines.RemoveAll (c => c.routine == routine);

		public void StopCoroutine (Coroutine routine) => Engine.routines.Remove (routine);

		public void Invoke (string methodName, float time) => Engine.invokes.Add ((this, methodName, Time.time + time));
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal bool realtime;
		internal double until;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public class WaitForSecondsRealtime
	{
		internal readonly float seconds;
		public WaitForSecondsRealtime (float seconds) => this.seconds = seconds;
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Every frame is a fixed 0.02 s scaled by timeScale, unlike Unity's variable frame time.
		/// </summary>
		public static float deltaTime => Engine.frameTime * timeScale;
		internal static double time, realtime;
	}

	/// <summary>The host's side of the engine: the loaded scene's objects, the scenes by build index and the frames.</summary>
	public static class Engine
	{
		public const float frameTime = 0.02f;
		public static readonly List<GameObject> objects = new ();
		public static readonly Dictionary<int, Action> scenes = new ();
		internal static readonly List<Coroutine> routines = new ();
		internal static readonly List<(MonoBehaviour owner, string method, double time)> invokes = new ();
		internal static int frameCount, sceneToLoad = -1;

		/// <summary>Calls a method by name, private too, as Unity calls its messages; null when there is none.</summary>
		internal static object Send (object target, string methodName, params object[] args)
		{
			MethodInfo m = target.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m?.Invoke (target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		// Runs the coroutine up to its next yield and notes what it waits for.
		internal static void Step (Coroutine c)
		{
			routines.Remove (c);
			if (!c.routine.MoveNext ())
				return;
			object wait = c.routine.Current;
			c.frame = frameCount;
			c.realtime = wait is WaitForSecondsRealtime;
			c.until = wait is WaitForSeconds w ? Time.time + w.seconds : wait is WaitForSecondsRealtime r ? Time.realtime + r.seconds : 0;
			routines.Add (c);
		}

		public static void Frame ()
		{
			if (sceneToLoad >= 0)
			{
				objects.Clear ();
				routines.Clear ();
				invokes.Clear ();
				int index = sceneToLoad;
				sceneToLoad = -1;
				scenes [index] ();
			}
			frameCount++;
			Time.time += Time.deltaTime;
			Time.realtime += frameTime;
			var live = objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();
			foreach (var b in live.Where (b => !b.started))
			{
				b.started = true;
				Send (b, "Start");
			}
			foreach (var b in live)
				Send (b, "Update");
			foreach (var c in routines.ToList ())
			{
				if (!c.owner.gameObject.activeInHierarchy)
					routines.Remove (c);
				else if (routines.Contains (c) && c.frame < frameCount && (c.realtime ? Time.realtime : Time.time) >= c.until)
					Step (c);
			}
			foreach (var i in invokes.ToList ())
				if (Time.time >= i.time && invokes.Remove (i))
					Send (i.owner, i.method);
		}

		public static void Run (float seconds)
		{
			for (int i = (int)Math.Round (seconds / frameTime); i > 0; i--)
				Frame ();
		}
	}

	/// <summary>Kept in a small text file beside the program, so values survive a restart.</summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, string> Load () => File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => p [1]) : new ();

		static void Set (string key, IFormattable value)
		{
			var prefs = Load ();
			prefs [key] = value.ToString (null, CultureInfo.InvariantCulture);
			File.WriteAllLines (file, prefs.Select (p => p.Key + "=" + p.Value));
		}

		public static int GetInt (string key, int defaultValue = 0) => Load ().TryGetValue (key, out string v) ? int.Parse (v, CultureInfo.InvariantCulture) : defaultValue;

		public static float GetFloat (string key, float defaultValue = 0) => Load ().TryGetValue (key, out string v) ? float.Parse (v, CultureInfo.InvariantCulture) : defaultValue;

		public static void SetInt (string key, int value) => Set (key, value);

		public static void SetFloat (string key, float value) => Set (key, value);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static float Distance (Vector3 a, Vector3 b) => MathF.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

		public override string ToString () => $"({x}, {y}, {z})";
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new (1, 1, 1);
		public static Color grey => new (0.5f, 0.5f, 0.5f);

		public override string ToString () => $"RGBA({r}, {g}, {b}, {a})";
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
	}

	public static class Screen
	{
		/// <summary>
		/// An empty body: nothing changes, unlike Unity, which sets the screen resolution.
		/// </summary>
		public static void SetResolution (int width, int height, bool fullscreen)
		{
		}
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	/// <summary>OpenURL stands in for the phone's browser: it writes the address and opens nothing.</summary>
	public static class Application
	{
		public static event Action quitting;

		public static void OpenURL (string url) => Console.WriteLine ("Open URL: " + url);

		public static void Quit ()
		{
			Console.WriteLine ("Application.Quit");
			quitting?.Invoke ();
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// No sound plays, unlike Unity; a console line naming the source's object is written
		/// instead.
		/// </summary>
		public void Play () => Console.WriteLine ("Sound: " + name);

		public void PlayOneShot (AudioClip clip) => Console.WriteLine ("Sound: " + clip.name);
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, bool> bools = new ();

		public void SetBool (string name, bool value) => bools [name] = value;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Rigidbody : Component
	{
		public float drag;
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string header)
		{
		}
	}

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute (string tooltip)
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Image : Behaviour
	{
		public bool raycastTarget = true;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	[Serializable]
	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new ();

		public void AddListener (UnityAction call) => listeners.Add (call);

		public void Invoke ()
		{
			foreach (var call in listeners.ToList ())
				call ();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The scene registered under that build index replaces the loaded one at the next frame.</summary>
		public static void LoadSceneAsync (int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
	}
}

namespace UnityEngine.Advertisements
{
	// Only so that the game's using line compiles; nothing in it is called.
	internal class Advertisement
	{
	}
}
