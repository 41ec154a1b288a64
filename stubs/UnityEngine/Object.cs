// A plain stand-in for Unity 4's object model: objects, game objects, components and transforms,
// with only the members the game calls. The frame, messages and coroutines are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's objects, game objects, components and transforms over the shared
	/// Engine.objects list, with Engine doing the adding, destroying, messaging and coroutine work;
	/// the Object operators make a destroyed object compare equal to null.
	/// </summary>
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool IsGone { get { return destroyed; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.IsGone;
			bool bNull = (object)b == null || b.IsGone;
			if(aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public override bool Equals(object other) { return ReferenceEquals(this, other); }

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public static Object Instantiate(Object original) { return Engine.Instantiate(original); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Engine.Instantiate(original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		// Takes effect at the end of the frame, or after t seconds of game time.
		public static void Destroy(Object obj, float t = 0f) { Engine.Destroy(obj, t); }

		public static void DestroyObject(Object obj) { Engine.Destroy(obj, 0f); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool kept;
		internal bool prefab;

		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeSelf { get { return activeSelfFlag; } }

		public bool activeInHierarchy
		{
			get { return activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		// Active in the level: not destroyed, not a prefab, and active with all its parents.
		internal bool Live { get { return !destroyed && !transform.root.gameObject.prefab && activeInHierarchy; } }

		public void SetActive(bool value)
		{
			if(activeSelfFlag == value)
			{
				return;
			}
			var before = new List<KeyValuePair<Component, bool>>();
			foreach(Component c in GetComponentsInChildren<Component>(true))
			{
				before.Add(new KeyValuePair<Component, bool>(c, c.Live));
			}
			activeSelfFlag = value;
			foreach(var pair in before)
			{
				Engine.ChangedLive(pair.Key, pair.Value);
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Engine.AddComponent(this, typeof(T));
		}

		public T GetComponent<T>() where T : Component
		{
			foreach(Component c in components)
			{
				if(c is T && !c.destroyed)
				{
					return (T)c;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			var found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool includeInactive) where T : Component
		{
			if(!includeInactive && !activeInHierarchy)
			{
				return;
			}
			foreach(Component c in components)
			{
				if(c is T && !c.destroyed)
				{
					found.Add((T)c);
				}
			}
			foreach(Transform child in transform.children)
			{
				child.gameObject.Collect(found, includeInactive);
			}
		}

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		// Calls the method on every script of this object, disabled ones too, with the argument when given.
		public void SendMessage(string methodName, object value = null)
		{
			if(!Engine.SendToAll(this, methodName, value == null ? new object[0] : new[] { value }))
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		// Active objects only, the first made first.
		public static GameObject Find(string name)
		{
			foreach(GameObject go in Engine.objects.ToArray())
			{
				if(go.name == name && go.Live)
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			// Any tag is taken here, and a tag that no live object carries gives null; Unity
			// instead throws for a tag that is not defined in its tag settings.
			foreach(GameObject go in Engine.objects.ToArray())
			{
				if(go.tag == tag && go.Live)
				{
					return go;
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal bool awoken;
		internal bool started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal override bool IsGone { get { return destroyed || gameObject.destroyed; } }

		internal virtual bool Live { get { return !destroyed && gameObject.Live; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;

		internal override bool Live { get { return enabledFlag && base.Live; } }

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				bool wasLive = Live;
				enabledFlag = value;
				Engine.ChangedLive(this, wasLive);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		// Runs the routine at once up to its first yield; it goes on in later frames until it ends
		// or this object is destroyed.
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public void StopAllCoroutines() { Engine.StopCoroutines(this); }

		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal double resumeAt;
		internal int resumeFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}
	}

	// Position and rotation are kept relative to the parent; scale is kept but not applied.
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		// Setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if(parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if(value != null)
				{
					value.children.Add(this);
				}
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		// A direct child by name, active or not.
		public Transform FindChild(string name)
		{
			// Only a child's own name is compared here; Unity's Transform lookup also follows a
			// slash-separated path into deeper children.
			foreach(Transform child in children)
			{
				if(child.name == name && !child.gameObject.destroyed)
				{
					return child;
				}
			}
			return null;
		}

		// The Rotate calls turn in this object's own space.
		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if(direction.sqrMagnitude > 1e-10f)
			{
				rotation = Quaternion.LookRotation(direction);
			}
		}
	}
}
