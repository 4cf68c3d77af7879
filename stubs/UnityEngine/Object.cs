// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only the members that the game's scripts, the example and the tests
// call. The engine is not rebuilt; Engine.cs runs the frames for the host.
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

		internal virtual bool Alive { get { return !destroyed; } }

		static bool Dead(Object o)
		{
			return o is null || !o.Alive;
		}

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			if (Dead(a) || Dead(b))
				return Dead(a) && Dead(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !Dead(o);
		}

		public override string ToString()
		{
			return name;
		}

		public static void Destroy(Object obj)
		{
			// Only a GameObject is handed on: a Component or other Object reaches Engine.Destroy
			// as null, while Unity destroys the component or asset itself.
			Engine.Destroy(obj as GameObject);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target is Component c ? c.gameObject : (GameObject)target;
			g.Root.kept = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject g in Engine.objects)
				if (g.Live)
					foreach (Component c in g.components)
						if (c is T found)
							return found;
			return null;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			// The original is cast to GameObject, so passing a Component throws
			// InvalidCastException here. Unity instead clones the component's whole GameObject and
			// returns the matching copy of the component.
			return (T)(Object)Engine.Instantiate((GameObject)(Object)original);
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool prefab, kept;
		bool active = true;

		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal GameObject Root { get { return transform.parent is null ? this : transform.parent.gameObject.Root; } }

		/// <summary>Seen by lookups and frames: active, and not part of a prefab.</summary>
		internal bool Live { get { return activeInHierarchy && !Root.prefab; } }

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			active = value;
			Refresh(true);
		}

		internal void Refresh(bool children)
		{
			foreach (Component c in components.ToArray())
				if (c is Behaviour b)
					b.Refresh();
			if (children)
				foreach (Transform child in transform.children.ToArray())
					child.gameObject.Refresh(true);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		/// <summary>
		/// Searches inactive children too, and this object even when it is inactive, whereas
		/// Unity's overload without includeInactive returns only components on active GameObjects.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
				if (found == null)
					found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is Behaviour b)
				b.Refresh();
			return c;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.Find(g => g.Live && g.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal override bool Alive { get { return !destroyed && gameObject.Alive; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool on, awoken, started;

		/// <summary>Calls OnEnable or OnDisable when the change makes it start or stop running.</summary>
		public bool enabled
		{
			get { return isEnabled; }
			set { isEnabled = value; Refresh(); }
		}

		/// <summary>Awake once and OnEnable when it starts running, OnDisable when it stops.</summary>
		internal void Refresh()
		{
			bool now = isEnabled && !Engine.loading && gameObject.Live;
			if (now == on)
				return;
			on = now;
			if (now)
			{
				if (!awoken)
				{
					awoken = true;
					Engine.Send(this, "Awake");
				}
				Engine.Send(this, "OnEnable");
			}
			else
			{
				Engine.Send(this, "OnDisable");
				if (!gameObject.activeInHierarchy)
					Engine.StopRoutines(this, null);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message)
		{
			Debug.Log(message);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartRoutine(this, routine);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.StopRoutines(this, methodName);
		}

		public void StopAllCoroutines()
		{
			Engine.StopRoutines(this, null);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.Invoke(this, methodName, time);
		}
	}

	/// <summary>position and eulerAngles are the world's: the parent's composed with the local ones.</summary>
	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localEulerAngles;

		public Vector3 position
		{
			get { return parentTransform is null ? localPosition : parentTransform.position + Turn(localPosition, parentTransform.eulerAngles, false); }
			set { localPosition = parentTransform is null ? value : Turn(value - parentTransform.position, parentTransform.eulerAngles, true); }
		}

		/// <summary>The parent's angles plus the local ones.</summary>
		public Vector3 eulerAngles
		{
			get { return parentTransform is null ? localEulerAngles : parentTransform.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parentTransform is null ? value : value - parentTransform.eulerAngles; }
		}

		public Transform parent { get { return parentTransform; } }

		public Vector3 forward { get { return Turn(new Vector3(0, 0, 1), eulerAngles, false); } }

		/// <summary>Turns v by the angles as the engine does, about z, then x, then y; or back.</summary>
		static Vector3 Turn(Vector3 v, Vector3 angles, bool back)
		{
			double k = (back ? -1 : 1) * Math.PI / 180;
			double x = angles.x * k, y = angles.y * k, z = angles.z * k;
			Vector3 AboutZ(Vector3 u) { return new Vector3((float)(u.x * Math.Cos(z) - u.y * Math.Sin(z)), (float)(u.x * Math.Sin(z) + u.y * Math.Cos(z)), u.z); }
			Vector3 AboutX(Vector3 u) { return new Vector3(u.x, (float)(u.y * Math.Cos(x) - u.z * Math.Sin(x)), (float)(u.y * Math.Sin(x) + u.z * Math.Cos(x))); }
			Vector3 AboutY(Vector3 u) { return new Vector3((float)(u.x * Math.Cos(y) + u.z * Math.Sin(y)), u.y, (float)(-u.x * Math.Sin(y) + u.z * Math.Cos(y))); }
			return back ? AboutZ(AboutX(AboutY(v))) : AboutY(AboutX(AboutZ(v)));
		}

		/// <summary>
		/// worldPositionStays is ignored: localPosition and localEulerAngles are kept, so the world
		/// pose moves with the new parent. Unity does that only when the flag is false.
		/// </summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
			gameObject.Refresh(true);
		}

		/// <summary>
		/// Adds to the local Euler angles, while Unity composes the turn as a rotation in local
		/// space, so results can differ once more than one axis is turned.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localEulerAngles = localEulerAngles + new Vector3(xAngle, yAngle, zAngle);
		}

		public void Rotate(Vector3 eulers)
		{
			Rotate(eulers.x, eulers.y, eulers.z);
		}

		/// <summary>Turns to face the target.</summary>
		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			double flat = Math.Sqrt(d.x * d.x + d.z * d.z);
			eulerAngles = new Vector3((float)(-Math.Atan2(d.y, flat) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
		}
	}
}
