// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform,
// Behaviour and MonoBehaviour, with the life cycle the scripts rely on (Awake, Start, Update,
// Invoke, coroutines, SendMessage, Instantiate, Destroy). Host (Host.cs) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		internal virtual Object Copy()
		{
			Object copy = (Object)MemberwiseClone();
			copy.destroyed = false;
			return copy;
		}

		public static Object Instantiate(Object original)
		{
			Transform t = original is Component c ? c.transform : ((GameObject)original).transform;
			return Instantiate(original, t.position, t.rotation);
		}

		/// <summary>Clones the whole tree; references inside the clone point into the clone.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Host.Clone(source, null, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Remap(map);
			// The clone is always made active here, even when the original was inactive, whereas
			// Unity gives the clone the original's active state.
			copy.SetActiveSilently(true);
			Host.Wake(copy);
			return map[original];
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			Host.Schedule(t, null, () => Host.DestroyNow(obj));
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Host.objects.ToArray())
			{
				if (go.activeInHierarchy)
				{
					T found = go.GetComponent<T>();
					if (found != null) return found;
				}
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; } = true;
		public GameObject gameObject { get { return this; } }

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Host.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			if (value) Host.Wake(this);
		}

		internal void SetActiveSilently(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			Host.Wake(this);
			return c;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T t && !c.destroyed) return t;
			}
			return default(T);
		}

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>()
		{
			List<T> list = new List<T>();
			Collect(list);
			return list.ToArray();
		}

		void Collect<T>(List<T> list)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components)
			{
				if (c is T t && !c.destroyed) list.Add(t);
			}
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Collect(list);
		}

		/// <summary>Calls the named method on every script of this object, with the value when it takes one.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
			{
				if (!b.destroyed && Host.Call(b, methodName, value)) received = true;
			}
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>Finds an active object by name or by a path of names such as "ExpBar/BarFiller".</summary>
		public static GameObject Find(string path)
		{
			string[] parts = path.Split('/');
			foreach (GameObject go in Host.objects)
			{
				Transform t = go.transform;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.gameObject.name == parts[i])
				{
					t = t.parent;
					i--;
				}
				if (i < 0 && go.activeInHierarchy) return go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		public Transform parent { get; internal set; }
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			// World position here is the parent's position plus localPosition, with the parent's
			// rotation and scale ignored. In Unity both of those apply, so a scaled or turned
			// parent gives other results.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void SetParent(Transform newParent)
		{
			Vector3 world = position;
			if (parent != null) parent.children.Remove(this);
			parent = newParent;
			if (newParent != null) newParent.children.Add(this);
			position = world;
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string path) { return Find(path); }

		/// <summary>
		/// Rotate only adds to eulerAngles and leaves rotation untouched, whereas in Unity
		/// rotation, eulerAngles and Rotate all act on the one orientation.
		/// </summary>
		public void Rotate(Vector3 euler) { eulerAngles += euler; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class YieldInstruction { }

	public class Coroutine : YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal override Object Copy()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Copy();
			copy.awoken = copy.started = false;
			return copy;
		}

		public void Invoke(string methodName, float time)
		{
			Host.Schedule(time, this, () => Host.Call(this, methodName, null), methodName);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.Schedule(time, this, () => Host.Call(this, methodName, null), methodName, repeatRate);
		}

		public void CancelInvoke() { Host.Cancel(this, null); }

		public void CancelInvoke(string methodName) { Host.Cancel(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Host.StartRoutine(this, routine);
			// The Coroutine returned is a fresh empty object not tied to the routine. Unlike
			// Unity, this stub has no StopCoroutine that could take it.
			return new Coroutine();
		}

		public static void print(object message) { Debug.Log(message); }
	}
}
