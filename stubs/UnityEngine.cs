// Stand-in for the Unity engine (UnityEngine and UnityEngine.SceneManagement): Unity is the host
// program and cannot run here, so this plain replacement holds only the members that src/ calls.
// Host.cs beside it plays the frames that Unity would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object tests false, as a missing one does.
		public static implicit operator bool (Object obj) { return obj != null && !obj.destroyed; }

		public static void Destroy (Object obj, float t = 0f) { Host.DestroyLater (obj, t); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Host.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			// Unity runs Awake inside AddComponent; here the behaviour waits for the next
			// Host.Frame, so fields set after the call are in place before Awake.
			if (behaviour != null) Host.Born (behaviour);
			return component;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public static GameObject Find (string name) { return Host.objects.FirstOrDefault (o => o.name == name); }

		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) { return Host.objects.FirstOrDefault (o => o.tag == tag); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine (IEnumerator routine) { Host.StartCoroutine (this, routine); }

		public void StartCoroutine (string methodName) { StartCoroutine ((IEnumerator)Host.Call (this, methodName)); }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize;
		public bool orthographic;
	}

	public class Collider2D : Behaviour { }

	public class CircleCollider2D : Collider2D { }

	public class TextAsset : Object
	{
		public string text;
		public TextAsset (string text) { this.text = text; }
	}

	public class AudioClip : Object
	{
		public AudioClip (string name) { this.name = name; }
	}

	// A sound device: the stand-in only records which clips it was asked to play.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public readonly List<AudioClip> Played = new List<AudioClip> ();

		public void Play () { Played.Add (clip); }
		public void PlayOneShot (AudioClip clip) { Played.Add (clip); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp (t, 0f, 1f);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		/// <summary>
		/// Exact comparison, unlike Unity, where == also holds for nearly equal vectors.
		/// </summary>
		public static bool operator == (Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object other) { return other is Vector3 && this == (Vector3)other; }
		public override int GetHashCode () { return HashCode.Combine (x, y, z); }
		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public float magnitude { get { return MathF.Sqrt (x * x + y * y); } }

		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color (1f, 1f, 1f, 1f); } }
	}

	public static class Mathf
	{
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Math.Clamp (t, 0f, 1f); }
		public static float Min (float a, float b) { return Math.Min (a, b); }
		public static float Max (float a, float b) { return Math.Max (a, b); }
		public static float Round (float f) { return MathF.Round (f); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	// The host sets the screen's size.
	public static class Screen
	{
		/// <summary>
		/// Settable here; in Unity both are read-only.
		/// </summary>
		public static int width { get; set; } = 1600;
		public static int height { get; set; } = 900;
	}

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	// The host sets the touches of the frame.
	public static class Input
	{
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch (int index) { return touches [index]; }
	}

	// Kept in memory; an unknown key reads 0.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, float> floats = new Dictionary<string, float> ();

		public static float GetFloat (string key) { return floats.TryGetValue (key, out float value) ? value : 0f; }
		public static void SetFloat (string key, float value) { floats [key] = value; }
		public static void DeleteAll () { floats.Clear (); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	// No scene files exist: loading a scene makes its name the active one.
	public static class SceneManager
	{
		static string active = "";

		public static Scene GetActiveScene () { return new Scene { name = active }; }
		/// <summary>
		/// The name switches at once; Unity finishes the load in the next frame, so GetActiveScene
		/// right after the call would still give the old scene.
		/// </summary>
		public static void LoadScene (string sceneName) { active = sceneName; }
		/// <summary>
		/// Returns nothing and switches at once, unlike Unity's, which returns an AsyncOperation.
		/// </summary>
		public static void LoadSceneAsync (string sceneName) { active = sceneName; }
	}
}
