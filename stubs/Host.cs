// Stand-in for the Unity host's frame loop (not Unity API): it plays what Unity would for the
// objects that the example or a test builds as a scene does. On the first frame that a new
// component lives through, all the new ones get Awake and then Start, so that their inspector
// fields can be set first; then every enabled one gets Update, the coroutines step, and every
// enabled one gets LateUpdate; destroys that are due end the frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float wakeAt;
		}

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		static readonly List<MonoBehaviour> fresh = new List<MonoBehaviour> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>> ();
		static float now;
		static int frame;

		// Forgets every object, saved value and setting, as a new start of the game would.
		public static void Reset ()
		{
			objects.Clear ();
			behaviours.Clear ();
			fresh.Clear ();
			routines.Clear ();
			doomed.Clear ();
			now = 0f;
			PlayerPrefs.DeleteAll ();
			SceneManager.LoadScene ("");
			Screen.width = 1600;
			Screen.height = 900;
			Input.touches = new Touch[0];
		}

		public static void Frame (float deltaTime)
		{
			frame++;
			now += deltaTime;
			Time.deltaTime = deltaTime;
			while (fresh.Count > 0)
			{
				MonoBehaviour[] born = fresh.ToArray ();
				fresh.Clear ();
				foreach (MonoBehaviour b in born) Call (b, "Awake");
				foreach (MonoBehaviour b in born) Call (b, "Start");
			}
			foreach (MonoBehaviour b in behaviours.ToArray ()) if (b && b.enabled) Call (b, "Update");
			foreach (Routine r in routines.ToArray ()) if (r.frame < frame && now >= r.wakeAt) Step (r);
			foreach (MonoBehaviour b in behaviours.ToArray ()) if (b && b.enabled) Call (b, "LateUpdate");
			foreach (KeyValuePair<Object, float> d in doomed.ToArray ())
			{
				if (now < d.Value) continue;
				doomed.Remove (d);
				d.Key.destroyed = true;
				GameObject gone = d.Key as GameObject;
				if (gone == null) continue;
				objects.Remove (gone);
				behaviours.RemoveAll (b => b.gameObject == gone);
				foreach (Component c in gone.components) c.destroyed = true;
			}
		}

		// Plays frames of the given step until the given time has passed.
		public static void Run (float seconds, float deltaTime = 0.02f)
		{
			for (float t = 0f; t < seconds; t += deltaTime) Frame (deltaTime);
		}

		// A 2D trigger contact: each side hears OnTriggerEnter2D with the other's collider, when
		// both colliders are enabled.
		public static void Contact (GameObject a, GameObject b)
		{
			Collider2D ca = a.GetComponent<Collider2D> ();
			Collider2D cb = b.GetComponent<Collider2D> ();
			if (!ca || !cb || !ca.enabled || !cb.enabled) return;
			foreach (MonoBehaviour m in a.components.OfType<MonoBehaviour> ().ToArray ()) Call (m, "OnTriggerEnter2D", cb);
			foreach (MonoBehaviour m in b.components.OfType<MonoBehaviour> ().ToArray ()) Call (m, "OnTriggerEnter2D", ca);
		}

		internal static void Born (MonoBehaviour b)
		{
			behaviours.Add (b);
			fresh.Add (b);
		}

		internal static void DestroyLater (Object obj, float delay)
		{
			doomed.Add (new KeyValuePair<Object, float> (obj, now + delay));
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add (r);
			Step (r);
		}

		static void Step (Routine r)
		{
			if (!r.owner || !r.body.MoveNext ())
			{
				routines.Remove (r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = frame;
			r.wakeAt = now + (wait == null ? 0f : wait.seconds);
		}

		// Calls a message method, private ones too; a component without it is passed over.
		internal static object Call (MonoBehaviour b, string method, params object[] args)
		{
			MethodInfo m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m == null ? null : m.Invoke (b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
