// Stand-in for the Unity player: the host API that the example and the tests use to load a scene
// (Awake, then Start), step frames on a simulated clock, press a key and click a button. It also
// keeps the game clock's timers (Invoke, Destroy with a delay) and the running coroutines. As the
// Unity player does, an exception that a script throws in a call the player makes is logged and
// play goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
	/// <summary>
	/// Drives a simulated frame loop: each Step advances the clock by frameTime times timeScale,
	/// starts behaviours not yet started, calls Update, then fires due timers and resumes
	/// coroutines. Each script call goes through Play, so a script that throws is logged. Objects,
	/// timers and routines are shared static state that Reset clears before a new scene.
	/// </summary>
	public static class Host
	{
		/// <summary>Seconds of game time one frame lasts.</summary>
		public static float frameTime = 0.05f;
		public static bool quit;
		public static bool loaded;
		public static readonly List<string> log = new List<string>();
		internal static readonly List<GameObject> objects = new List<GameObject>();

		class Timer
		{
			public float at, repeat;
			public Object owner;
			public string method;
			public Action action;
			public bool cancelled;
		}

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float until;
			public int frame;
		}

		static readonly List<Timer> timers = new List<Timer>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int frame;

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		/// <summary>Empties the scene and the clock, for a new scene.</summary>
		public static void Reset()
		{
			objects.Clear();
			timers.Clear();
			routines.Clear();
			log.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			quit = loaded = false;
			frame = 0;
		}

		/// <summary>Loads the scene built so far: Awake on every active object, then Start.</summary>
		public static void Load()
		{
			loaded = true;
			foreach (GameObject go in objects.ToArray()) Wake(go);
			StartAll(Behaviours());
		}

		public static void Step()
		{
			frame++;
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			MonoBehaviour[] behaviours = Behaviours();
			StartAll(behaviours);
			foreach (MonoBehaviour b in behaviours)
			{
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Play(() => Call(b, "Update", null));
			}
			RunTimers();
			RunRoutines();
			Input.down = KeyCode.None;
		}

		public static void Wait(float seconds)
		{
			float end = Time.time + seconds - frameTime / 2;
			while (Time.time < end && !quit) Step();
		}

		public static void PressKey(KeyCode key)
		{
			Input.down = key;
			Step();
		}

		/// <summary>Clicks a button as a player would: only an active, interactable button answers.</summary>
		public static bool Click(Button button)
		{
			if (button == null || !button.gameObject.activeInHierarchy || !button.enabled || !button.interactable) return false;
			Play(button.onClick.Invoke);
			Step();
			return true;
		}

		static MonoBehaviour[] Behaviours()
		{
			return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToArray();
		}

		static void StartAll(MonoBehaviour[] behaviours)
		{
			foreach (MonoBehaviour b in behaviours)
			{
				if (!b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Play(() => Call(b, "Start", null));
				}
			}
		}

		internal static void Wake(GameObject go)
		{
			if (!loaded || !go.activeInHierarchy) return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (!b.awoken && !b.destroyed)
				{
					b.awoken = true;
					Play(() => Call(b, "Awake", null));
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) Wake(child.gameObject);
		}

		/// <summary>Calls a method of the script by name; false when it has none.</summary>
		internal static bool Call(object target, string name, object value)
		{
			Type type = target.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
				{
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1)
						.OrderBy(m => m.GetParameters().Length == (value == null ? 0 : 1) ? 0 : 1).FirstOrDefault();
				}
				methods[(type, name)] = method;
			}
			if (method == null) return false;
			try
			{
				method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		/// <summary>Makes a call into a script; an exception is logged with its type, message and stack. False when it threw.</summary>
		static bool Play(Action call)
		{
			try
			{
				call();
				return true;
			}
			catch (Exception e)
			{
				Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
				return false;
			}
		}

		internal static void Schedule(float delay, Object owner, Action action, string method = null, float repeat = 0)
		{
			timers.Add(new Timer { at = Time.time + delay, owner = owner, action = action, method = method, repeat = repeat });
		}

		internal static void Cancel(Object owner, string method)
		{
			foreach (Timer t in timers)
			{
				if (t.owner == (object)owner && (method == null || t.method == method)) t.cancelled = true;
			}
		}

		static void RunTimers()
		{
			while (true)
			{
				Timer next = timers.Where(t => t.at <= Time.time + 1e-4f).OrderBy(t => t.at).FirstOrDefault();
				if (next == null) return;
				timers.Remove(next);
				if (next.cancelled || ((object)next.owner != null && next.owner.destroyed)) continue;
				if (next.repeat > 0)
				{
					next.at += next.repeat;
					timers.Add(next);
				}
				Play(next.action);
			}
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine r = new Routine { owner = owner, steps = steps };
			if (Advance(r)) routines.Add(r);
		}

		static bool Advance(Routine r)
		{
			bool more = false;
			if (!Play(() => more = r.steps.MoveNext()) || !more) return false;
			object current = r.steps.Current;
			r.frame = frame + 1;
			// Only WaitForSeconds holds a coroutine for time, while any other yielded value waits
			// just one frame; a yielded nested coroutine is not waited on, unlike Unity, which
			// resumes only when that coroutine finishes.
			r.until = current is WaitForSeconds w ? Time.time + w.seconds : 0;
			return true;
		}

		static void RunRoutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
				{
					routines.Remove(r);
				}
				else if (frame >= r.frame && Time.time + 1e-4f >= r.until && !Advance(r))
				{
					routines.Remove(r);
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				c.gameObject.components.Remove(c);
			}
			obj.destroyed = true;
		}

		internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.SetActiveSilently(source.activeSelf);
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.rotation = source.transform.rotation;
			if (parent != null)
			{
				go.transform.parent = parent;
				parent.children.Add(go.transform);
			}
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component copy = (Component)c.Copy();
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) Clone(child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>Points the clone's fields that referred into the original at the clone's own objects.</summary>
		internal static void Remap(Dictionary<Object, Object> map)
		{
			foreach (Component copy in map.Values.OfType<Component>().Where(c => !(c is Transform)).ToArray())
			{
				for (Type t = copy.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(copy);
						// Only fields holding an Object or an Object array are remapped, so a List
						// of Objects keeps pointing into the original, unlike Unity's Instantiate,
						// which also remaps serialized lists.
						if (value is Object o && map.TryGetValue(o, out Object mapped))
						{
							f.SetValue(copy, mapped);
						}
						else if (value is Object[] array && array.Any(e => e != null && map.ContainsKey(e)))
						{
							Array clone = (Array)array.Clone();
							for (int i = 0; i < array.Length; i++)
							{
								if (array[i] != null && map.TryGetValue(array[i], out Object m)) clone.SetValue(m, i);
							}
							f.SetValue(copy, clone);
						}
					}
				}
			}
		}
	}
}
