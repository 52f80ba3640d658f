// Stand-in for Unity, written from what src/ calls: game objects, components and transforms.
// A transform's position is the sum of the local positions up its chain; rotation and scale
// are kept but never compose.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool persistent;
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.go = this;
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Activating sends only Awake, and only to behaviours not yet awoken. Unity also sends
		/// OnEnable, and OnDisable on deactivation, which this stub never calls.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
			if (value) Awaken();
		}

		// Awake for each behaviour not yet awoken, here and in the active children
		internal void Awaken()
		{
			if (!activeInHierarchy) return;
			foreach (Component _c in components.ToArray())
			{
				if (_c is MonoBehaviour _m && !_m.awoken && !_m.destroyed)
				{
					_m.awoken = true;
					_m.Call("Awake");
				}
			}
			foreach (Transform _t in transform.children.ToArray()) _t.gameObject.Awaken();
		}

		public bool CompareTag(string iTag) { return tag == iTag; }

		public T GetComponent<T>()
		{
			foreach (Component _c in components)
			{
				if (_c is T _t) return _t;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>
		/// The new component gets no Awake here until the next Step, SetActive(true) or Instantiate
		/// wakes it. Unity calls Awake at once when the object is active.
		/// </summary>
		public Component AddComponent(Type iType)
		{
			var _c = (Component)Activator.CreateInstance(iType);
			_c.go = this;
			components.Add(_c);
			return _c;
		}

		/// <summary>
		/// A method name that no script defines is silently skipped here. Unity's SendMessage by
		/// default logs an error when nothing receives it.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (Component _c in components.ToArray())
			{
				if (_c is MonoBehaviour _m) _m.Call(methodName);
			}
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public bool CompareTag(string iTag) { return go.tag == iTag; }

		public T GetComponent<T>() { return go.GetComponent<T>(); }

		// this object's or the nearest parent's
		public T GetComponentInParent<T>()
		{
			for (Transform _tr = transform; _tr != null; _tr = _tr.parent)
			{
				T _c = _tr.gameObject.GetComponent<T>();
				if (_c != null) return _c;
			}
			return default(T);
		}

		// this object and its children, depth first; active ones only unless asked
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var _list = new List<T>();
			Collect(transform, _list, includeInactive);
			return _list.ToArray();
		}

		static void Collect<T>(Transform iTr, List<T> iList, bool iInactive)
		{
			if (!iInactive && !iTr.gameObject.activeInHierarchy) return;
			foreach (Component _c in iTr.gameObject.components)
			{
				if (_c is T _t) iList.Add(_t);
			}
			foreach (Transform _child in iTr.children) Collect(_child, iList, iInactive);
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTr;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Vector3 position
		{
			get { return parentTr == null ? localPosition : parentTr.position + localPosition; }
			set { localPosition = parentTr == null ? value : value - parentTr.position; }
		}

		public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }

		// keeps the world position, as Unity does
		public Transform parent
		{
			get { return parentTr; }
			set
			{
				Vector3 _world = position;
				Attach(value);
				position = _world;
			}
		}

		public Transform root { get { return parentTr == null ? this : parentTr.root; } }

		internal void Attach(Transform iParent)
		{
			if (parentTr != null) parentTr.children.Remove(this);
			parentTr = iParent;
			if (iParent != null) iParent.children.Add(this);
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}
}
