// Stand-in for the Unity engine: the player loop, which plays the host's part. It is not Unity;
// it calls the scripts' messages in Unity's order with plain physics, and no more.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		const double Early = 1e-5;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
		internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		internal static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static string levelToLoad;
		static readonly List<Routine> routines = new List<Routine>();
		static int frame;

		class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator steps;
			public object wait;
			public double until;
			public int frame;
			public bool stopped;
		}

		internal static IEnumerable<T> Active<T>()
		{
			return objects.ToArray().Where(o => o.active).SelectMany(o => o.components.OfType<T>().ToArray());
		}

		/// <summary>Runs one frame: Awake and Start for new scripts, a physics step and
		/// FixedUpdate, Update, due Invokes and coroutines, LateUpdate, then the destroys and the
		/// level load asked for.</summary>
		public static void Frame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.now += Time.deltaTime;

			MonoBehaviour[] fresh = pending.Where(Live).ToArray();
			foreach (MonoBehaviour b in fresh.Where(b => !b.awake))
			{
				b.awake = true;
				b.Call("Awake");
			}
			foreach (MonoBehaviour b in fresh.Where(Live))
			{
				pending.Remove(b);
				b.started = true;
				b.Call("Start");
			}

			Physics.Step(Time.deltaTime);
			Message("FixedUpdate");
			Message("Update");

			foreach (var call in invokes.Where(i => Due(i.due)).ToArray())
			{
				invokes.Remove(call);
				if (call.owner)
					call.owner.Call(call.method);
			}
			foreach (Routine r in routines.ToArray())
			{
				if (!r.owner || !r.owner.gameObject.active)
					routines.Remove(r);
				else if (r.wait is WaitForSeconds ? Due(r.until) : r.wait is WWW w ? w.isDone : r.frame < frame)
					Advance(r);
			}
			Message("LateUpdate");

			foreach (var d in destroys.Where(d => Due(d.due)).ToArray())
			{
				destroys.Remove(d);
				Remove(d.target);
			}
			AsyncOperation ready = loads.FirstOrDefault(l => l.allowSceneActivation);
			if (ready != null)
			{
				loads.Remove(ready);
				levelToLoad = ready.level;
			}
			if (levelToLoad != null)
			{
				foreach (GameObject o in objects.ToArray().Where(o => !o.Kept))
					Remove(o);
				Application.loadedLevelName = levelToLoad;
				levelToLoad = null;
			}
		}

		static bool Due(double due) { return Time.now + Early >= due; }

		static void Message(string method)
		{
			foreach (MonoBehaviour b in Active<MonoBehaviour>())
				if (b.started && Live(b))
					b.Call(method);
		}

		static bool Live(MonoBehaviour b) { return b.enabled && !b.destroyed && b.gameObject.active; }

		internal static void StartCoroutine(MonoBehaviour owner, string name)
		{
			Routine r = new Routine { owner = owner, name = name, steps = (IEnumerator)owner.Call(name) };
			routines.Add(r);
			Advance(r);
		}

		internal static void StopCoroutine(MonoBehaviour owner, string name)
		{
			foreach (Routine r in routines.Where(r => r.owner == owner && r.name == name))
				r.stopped = true;
		}

		/// <summary>Runs a coroutine to its next yield; one stopped meanwhile ends there.</summary>
		static void Advance(Routine r)
		{
			if (r.stopped || !r.steps.MoveNext() || r.stopped)
			{
				routines.Remove(r);
				return;
			}
			r.wait = r.steps.Current;
			r.frame = frame;
			if (r.wait is WaitForSeconds w)
				r.until = Time.now + w.seconds;
		}

		static void Remove(Object target)
		{
			target.destroyed = true;
			if (target is GameObject o)
			{
				objects.Remove(o);
				if (!ReferenceEquals(o.transform.parent, null))
					o.transform.parent.children.Remove(o.transform);
				foreach (Component c in o.components)
					c.destroyed = true;
				foreach (Transform child in o.transform.children.ToArray())
					Remove(child.gameObject);
			}
			else if (target is Component c)
				c.gameObject.components.Remove(c);
		}

		/// <summary>Takes an object out of the scene, so that it serves only as a prefab asset.</summary>
		public static void Prefab(GameObject prefab)
		{
			objects.Remove(prefab);
			pending.RemoveAll(prefab.components.Contains);
			foreach (Transform child in prefab.transform.children)
				Prefab(child.gameObject);
		}

		/// <summary>A fresh player: an empty scene, no PlayerPrefs, time 0 and timeScale 1.</summary>
		public static void Reset()
		{
			foreach (GameObject o in objects.ToArray())
				Remove(o);
			pending.Clear();
			invokes.Clear();
			destroys.Clear();
			loads.Clear();
			routines.Clear();
			levelToLoad = null;
			Application.loadedLevelName = null;
			PlayerPrefs.values.Clear();
			Input.held.Clear();
			Input.mousePosition = Vector3.zero;
			Time.now = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
		}
	}
}
