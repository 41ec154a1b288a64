// The host's side of the engine stand-in (not Unity API): the levels in build order, the frame
// loop, the next frame's input, contacts, Resources and prefabs. It also holds what Unity does
// behind the scenes: messages found by name through reflection, coroutines, the end-of-frame
// Destroy, Instantiate's deep copy and the level load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly List<KeyValuePair<GameObject, GameObject>> contacts = new List<KeyValuePair<GameObject, GameObject>>();
		static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<Component> unwoken;
		internal static int pendingLevel = -1;
		internal static double time;
		internal static int frameCount;

		// True once Application.Quit was called.
		public static bool quit;

		// The labels that OnGUI drew in the last frame.
		public static readonly List<string> guiLabels = new List<string>();

		public static string dataPath
		{
			get { return Application.persistentDataPath; }
			set { Application.persistentDataPath = value; }
		}

		// The objects of the level at the top of their hierarchy, active ones only.
		public static List<GameObject> Roots()
		{
			return objects.FindAll(go => go.transform.parent == null && go.Live);
		}

		public static void AddLevel(string name, Action build)
		{
			levels.Add(new KeyValuePair<string, Action>(name, build));
		}

		internal static int LevelIndex(string name)
		{
			return levels.FindIndex(l => l.Key == name);
		}

		// Loads a level at once, as at the start of the program.
		public static void LoadLevel(int index)
		{
			foreach(GameObject go in objects.ToArray())
			{
				if(!go.transform.root.gameObject.kept && !go.transform.root.gameObject.prefab && go.transform.parent == null)
				{
					DestroyNow(go);
				}
			}
			Application.loadedLevel = index;
			Application.loadedLevelName = levels[index].Key;
			Time.timeSinceLevelLoad = 0f;
			Build(levels[index].Value);
		}

		// Runs the build with messages held back, then wakes what it made, as the engine's loader
		// does once every field is set.
		static void Build(Action build)
		{
			unwoken = new List<Component>();
			try
			{
				build();
			}
			finally
			{
				List<Component> made = unwoken;
				unwoken = null;
				foreach(Component c in made)
				{
					Wake(c);
				}
			}
		}

		// An object held outside the level: it doesn't run and Find doesn't see it.
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.prefab = true;
			return go;
		}

		public static void Register(string path, Object asset)
		{
			resources[path] = asset;
		}

		public static void Key(string name)
		{
			Input.nextKeys.Add((KeyCode)Enum.Parse(typeof(KeyCode), name, true));
		}

		public static void Touch(float dx, float dy)
		{
			Input.nextTouches.Add(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(dx, dy) });
		}

		// A contact between two objects, delivered in the next frame.
		public static void Contact(GameObject a, GameObject b)
		{
			contacts.Add(new KeyValuePair<GameObject, GameObject>(a, b));
		}

		public static void Run(float seconds)
		{
			int count = (int)Math.Round(seconds / FrameTime);
			for(int i = 0; i < count && !quit; ++i)
			{
				Frame();
			}
		}

		public static void Frame()
		{
			frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Time.realtimeSinceStartup += FrameTime;
			time += Time.deltaTime;
			Input.NextFrame();

			StartDue();
			foreach(var pair in contacts.ToArray())
			{
				Touching(pair.Key, pair.Value);
			}
			contacts.Clear();
			Broadcast("Update");
			foreach(Coroutine routine in routines.ToArray())
			{
				if(routine.owner.IsGone)
				{
					routines.Remove(routine);
				}
				else if(frameCount >= routine.resumeFrame && time + 1e-6 >= routine.resumeAt && !Step(routine))
				{
					routines.Remove(routine);
				}
			}
			Broadcast("LateUpdate");
			guiLabels.Clear();
			Broadcast("OnGUI");
			foreach(Rigidbody body in FindAll<Rigidbody>())
			{
				if(!body.isKinematic)
				{
					body.transform.position += body.velocity * Time.deltaTime;
				}
			}
			for(int i = 0; i < destroys.Count; ++i)
			{
				if(destroys[i].Value <= time + 1e-6)
				{
					Object obj = destroys[i].Key;
					destroys.RemoveAt(i--);
					if(obj is GameObject)
					{
						DestroyNow((GameObject)obj);
					}
					else
					{
						RemoveComponent((Component)obj);
					}
				}
			}
			if(pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				LoadLevel(level);
			}
		}

		// Forgets every object, level and setting, as a new run of the program.
		public static void Reset()
		{
			foreach(GameObject go in objects)
			{
				go.destroyed = true;
			}
			objects.Clear();
			scripts.Clear();
			routines.Clear();
			destroys.Clear();
			contacts.Clear();
			levels.Clear();
			resources.Clear();
			guiLabels.Clear();
			Input.nextKeys.Clear();
			Input.nextTouches.Clear();
			Input.NextFrame();
			pendingLevel = -1;
			quit = false;
			time = 0;
			Time.timeScale = 1f;
			Time.timeSinceLevelLoad = 0f;
		}

		static void StartDue()
		{
			bool any = true;
			while(any)
			{
				any = false;
				foreach(MonoBehaviour script in scripts.ToArray())
				{
					if(!script.started && script.Live)
					{
						script.started = true;
						any = true;
						Send(script, "Start", new object[0]);
					}
				}
			}
		}

		static void Broadcast(string message)
		{
			foreach(MonoBehaviour script in scripts.ToArray())
			{
				if(script.started && script.Live)
				{
					Send(script, message, new object[0]);
				}
			}
		}

		static IEnumerable<T> FindAll<T>() where T : Component
		{
			var found = new List<T>();
			foreach(GameObject go in objects.ToArray())
			{
				T c = go.GetComponent<T>();
				if(c != null && go.Live)
				{
					found.Add(c);
				}
			}
			return found;
		}

		// When either collider is a trigger both get OnTriggerEnter, else both get OnCollisionEnter;
		// a missing or switched-off collider touches nothing.
		static void Touching(GameObject a, GameObject b)
		{
			Collider ca = a == null ? null : a.GetComponent<Collider>();
			Collider cb = b == null ? null : b.GetComponent<Collider>();
			if(ca == null || cb == null || !ca.enabled || !cb.enabled)
			{
				Debug.Log("No contact: a collider is missing or off");
				return;
			}
			if(ca.isTrigger || cb.isTrigger)
			{
				SendToAll(a, "OnTriggerEnter", new object[] { cb });
				SendToAll(b, "OnTriggerEnter", new object[] { ca });
			}
			else
			{
				SendToAll(a, "OnCollisionEnter", new object[] { new Collision(cb) });
				SendToAll(b, "OnCollisionEnter", new object[] { new Collision(ca) });
			}
		}

		// As in Unity, SendMessage and the contact messages reach a disabled script of an active object too.
		internal static bool SendToAll(GameObject go, string message, object[] args)
		{
			bool received = false;
			if(!go.Live)
			{
				return false;
			}
			foreach(Component c in go.components.ToArray())
			{
				if(c is MonoBehaviour && !c.IsGone)
				{
					received |= Send((MonoBehaviour)c, message, args);
				}
			}
			return received;
		}

		// Finds the method by name and argument count on the class or a base class, private ones
		// too; a routine it returns is started as a coroutine. An exception is logged, as Unity does.
		static bool Send(MonoBehaviour script, string message, object[] args)
		{
			MethodInfo method = FindMethod(script.GetType(), message, args.Length);
			if(method == null)
			{
				return false;
			}
			try
			{
				IEnumerator routine = method.Invoke(script, args) as IEnumerator;
				if(routine != null)
				{
					StartCoroutine(script, routine);
				}
			}
			catch(TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			string key = type.FullName + "." + name + "/" + argCount;
			MethodInfo found;
			if(methods.TryGetValue(key, out found))
			{
				return found;
			}
			for(Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach(MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if(m.Name == name && m.GetParameters().Length == argCount)
					{
						found = m;
						break;
					}
				}
			}
			methods[key] = found;
			return found;
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = go;
			go.components.Add(c);
			if(c is MonoBehaviour)
			{
				scripts.Add((MonoBehaviour)c);
			}
			if(unwoken != null)
			{
				unwoken.Add(c);
			}
			else
			{
				Wake(c);
			}
			return c;
		}

		// Awake and OnEnable, once the component is live.
		static void Wake(Component c)
		{
			if(c is MonoBehaviour && c.Live)
			{
				if(!c.awoken)
				{
					c.awoken = true;
					Send((MonoBehaviour)c, "Awake", new object[0]);
				}
				Send((MonoBehaviour)c, "OnEnable", new object[0]);
			}
		}

		internal static void ChangedLive(Component c, bool wasLive)
		{
			if(unwoken != null || !(c is MonoBehaviour) || wasLive == c.Live)
			{
				return;
			}
			if(c.Live)
			{
				Wake(c);
			}
			else
			{
				Send((MonoBehaviour)c, "OnDisable", new object[0]);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var coroutine = new Coroutine(owner, routine);
			if(Step(coroutine))
			{
				routines.Add(coroutine);
			}
			return coroutine;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			routines.RemoveAll(routine => routine.owner == owner);
		}

		// Runs the routine to its next yield: WaitForSeconds counts game time, anything else waits
		// for the next frame.
		static bool Step(Coroutine coroutine)
		{
			try
			{
				if(!coroutine.routine.MoveNext())
				{
					return false;
				}
			}
			catch(Exception e)
			{
				Debug.LogError(e);
				return false;
			}
			WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
			coroutine.resumeFrame = frameCount + 1;
			coroutine.resumeAt = wait == null ? 0 : time + wait.seconds;
			return true;
		}

		internal static void Destroy(Object obj, float delay)
		{
			if(obj != null)
			{
				destroys.Add(new KeyValuePair<Object, double>(obj, time + delay));
			}
		}

		static void RemoveComponent(Component c)
		{
			if(c.IsGone)
			{
				return;
			}
			if(c is MonoBehaviour && c.awoken)
			{
				Send((MonoBehaviour)c, "OnDestroy", new object[0]);
			}
			c.destroyed = true;
			c.gameObject.components.Remove(c);
			scripts.Remove(c as MonoBehaviour);
		}

		// Children go first; OnDestroy runs, the coroutines stop, and the object counts as null.
		static void DestroyNow(GameObject go)
		{
			if(go.destroyed)
			{
				return;
			}
			foreach(Transform child in go.transform.children.ToArray())
			{
				DestroyNow(child.gameObject);
			}
			foreach(Component c in go.components.ToArray())
			{
				RemoveComponent(c);
			}
			go.destroyed = true;
			go.transform.parent = null;
			objects.Remove(go);
		}

		// Copies the whole hierarchy; references into it, in fields or arrays, point at the copies.
		internal static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			List<Component> outer = unwoken;
			unwoken = new List<Component>();
			GameObject copy = Copy(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach(var pair in map)
			{
				if(pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
				}
			}
			List<Component> made = unwoken;
			unwoken = outer;
			foreach(Component c in made)
			{
				if(outer != null)
				{
					outer.Add(c);
				}
				else
				{
					Wake(c);
				}
			}
			return map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.activeSelfFlag = source.activeSelfFlag;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach(Component c in source.components)
			{
				if(!(c is Transform))
				{
					map[c] = AddComponent(copy, c.GetType());
				}
			}
			foreach(Transform child in source.transform.children)
			{
				Copy(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if(from is Behaviour)
			{
				((Behaviour)to).enabled = ((Behaviour)from).enabled;
			}
			for(Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach(FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if(field.IsPublic || field.IsDefined(typeof(SerializeField), false))
					{
						field.SetValue(to, MapValue(field.GetValue(from), map));
					}
				}
			}
		}

		static object MapValue(object value, Dictionary<Object, Object> map)
		{
			Object copy;
			if(value is Object && map.TryGetValue((Object)value, out copy))
			{
				return copy;
			}
			Array array = value as Array;
			if(array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
			{
				Array mapped = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for(int i = 0; i < array.Length; ++i)
				{
					mapped.SetValue(MapValue(array.GetValue(i), map), i);
				}
				return mapped;
			}
			return value;
		}
	}
}
