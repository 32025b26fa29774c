// Stand-in for the Unity engine: objects, game objects and components, written from what the
// game's scripts call. It is not Unity; it only lets the scripts compile and run here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static implicit operator bool(Object o) { return Alive(o); }

		/// <summary>A destroyed object equals null, as in Unity.</summary>
		public static bool operator ==(Object a, Object b) { return Alive(a) ? ReferenceEquals(a, b) : !Alive(b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		internal Object Clone() { Object copy = (Object)MemberwiseClone(); copy.destroyed = false; return copy; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj) Engine.destroys.Add((obj, Time.time + t)); }

		/// <summary>Copies a game object with its components and children into the scene; for a
		/// component, copies its game object and returns the copy's component of the same type.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Owner(original).Copy(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return original is Component ? copy.components.First(c => c.GetType() == original.GetType()) : copy;
		}

		public static void DontDestroyOnLoad(Object target) { Owner(target).kept = true; }

		public static T FindObjectOfType<T>() where T : Object { return Engine.Active<T>().FirstOrDefault(); }

		static GameObject Owner(Object o) { return o as GameObject ?? ((Component)o).gameObject; }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = Attach(new Transform());
			Engine.objects.Add(this);
		}

		internal bool active { get { return activeSelf && (ReferenceEquals(transform.parent, null) || transform.parent.gameObject.active); } }
		internal bool Kept { get { return kept || (!ReferenceEquals(transform.parent, null) && transform.parent.gameObject.Kept); } }

		/// <summary>
		/// This stub only sets the flag. Unity also calls OnEnable or OnDisable, and Awake on first
		/// activation.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		internal T Attach<T>(T c) where T : Component
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b)
			{
				b.awake = b.started = false;
				Engine.pending.Add(b);
			}
			return c;
		}

		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component c in components.Where(c => !(c is Transform)))
				copy.Attach((Component)c.Clone());
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Copy(copy.transform);
			return copy;
		}

		/// <summary>
		/// Here Awake and Start wait for the next Engine.Frame. Unity calls Awake inside
		/// AddComponent when the object is active.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() { return Attach(new T()); }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		/// <summary>Active objects only: this object first, then its children depth first.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found)
		{
			if (!active)
				return;
			found.AddRange(components.OfType<T>());
			foreach (Transform child in transform.children)
				child.gameObject.Collect(found);
		}

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.active && o.name == name); }

		/// <summary>
		/// A tag that is not defined finds nothing and gives null in this stub, unlike Unity, which
		/// throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o.active && o.tag == tag); }

		/// <summary>Calls the named method, with the value where it takes one, on each of the
		/// object's scripts: the host reports physics contacts this way.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
			{
				MethodInfo m = b.GetType().GetMethod(methodName, Engine.Any);
				if (m != null)
					m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		public void StartCoroutine(string methodName) { Engine.StartCoroutine(this, methodName); }

		public void StopCoroutine(string methodName) { Engine.StopCoroutine(this, methodName); }

		public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Time.time + time)); }

		internal object Call(string methodName)
		{
			MethodInfo m = GetType().GetMethod(methodName, Engine.Any, null, Type.EmptyTypes, null);
			return m == null ? null : m.Invoke(this, null);
		}
	}
}
