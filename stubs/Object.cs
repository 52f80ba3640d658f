// Stand-in for Unity, written from what src/ calls: the base of every engine object, with
// Unity's null for destroyed objects and Instantiate's copy of a whole hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objName = string.Empty;

		public virtual string name { get { return objName; } set { objName = value; } }

		// a destroyed object compares equal to null, as in Unity
		public static bool operator ==(Object a, Object b)
		{
			bool _aNull = (object)a == null || a.destroyed;
			bool _bNull = (object)b == null || b.destroyed;
			if (_aNull || _bNull) return _aNull && _bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		/// <summary>
		/// Equals compares references only, so a destroyed object's Equals(null) is false, while
		/// Unity's Equals treats a destroyed object as null.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject _go = original as GameObject ?? ((Component)(Object)original).gameObject;
			return Copy(original, _go.transform.position);
		}

		/// <summary>
		/// The rotation argument is ignored here, unlike Unity, which gives the copy that rotation.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Copy(original, position);
		}

		public static void Destroy(Object obj) { Host.destroyQueue.Add(obj); }

		public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject _go = target as GameObject ?? ((Component)target).gameObject;
			_go.transform.root.gameObject.persistent = true;
		}

		// the first component of type T on an active object
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject _go in Host.objects.ToArray())
			{
				if (!_go.activeInHierarchy) continue;
				foreach (Component _c in _go.components)
				{
					if (_c is T _t) return _t;
				}
			}
			return null;
		}

		// copies the hierarchy of original, then every component's serialized fields, with
		// references into the hierarchy pointing at the copies
		static T Copy<T>(T original, Vector3 position) where T : Object
		{
			GameObject _root = original as GameObject ?? ((Component)(Object)original).gameObject;
			var _map = new Dictionary<Object, Object>();
			var _pairs = new List<KeyValuePair<Component, Component>>();
			GameObject _copy = CopyObject(_root, null, _map, _pairs);
			foreach (var _pair in _pairs)
			{
				for (Type _t = _pair.Key.GetType(); _t != typeof(Component) && _t != null; _t = _t.BaseType)
				{
					foreach (FieldInfo _f in _t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (IsSerialized(_f)) _f.SetValue(_pair.Value, CopyValue(_f.GetValue(_pair.Key), _map, 0));
					}
				}
			}
			_copy.transform.position = position;
			_copy.Awaken();
			return (T)_map[original];
		}

		static GameObject CopyObject(GameObject iSource, Transform iParent, Dictionary<Object, Object> iMap, List<KeyValuePair<Component, Component>> iPairs)
		{
			// Every copy keeps its source's name, while Unity renames the clone's root with a
			// (Clone) suffix.
			var _go = new GameObject(iSource.name);
			_go.tag = iSource.tag;
			_go.active = iSource.active;
			iMap[iSource] = _go;
			Transform _src = iSource.transform, _tr = _go.transform;
			iMap[_src] = _tr;
			_tr.localPosition = _src.localPosition;
			_tr.localEulerAngles = _src.localEulerAngles;
			_tr.localScale = _src.localScale;
			if (iParent != null) _tr.Attach(iParent);
			foreach (Component _c in iSource.components)
			{
				if (_c is Transform) continue;
				Component _nc = _go.AddComponent(_c.GetType());
				iMap[_c] = _nc;
				iPairs.Add(new KeyValuePair<Component, Component>(_c, _nc));
			}
			foreach (Transform _child in _src.children.ToArray())
			{
				CopyObject(_child.gameObject, _tr, iMap, iPairs);
			}
			return _go;
		}

		static bool IsSerialized(FieldInfo iField)
		{
			if (iField.IsNotSerialized || iField.IsInitOnly) return false;
			return iField.IsPublic;
		}

		static object CopyValue(object iValue, Dictionary<Object, Object> iMap, int iDepth)
		{
			if (iValue == null) return null;
			if (iValue is Object _o) return iMap.TryGetValue(_o, out Object _m) ? _m : _o;
			Type _t = iValue.GetType();
			if (_t.IsPrimitive || _t.IsEnum || iValue is string || iDepth > 8) return iValue;
			if (iValue is Array _a)
			{
				Array _na = Array.CreateInstance(_t.GetElementType(), _a.Length);
				for (int i = 0; i < _a.Length; i++) _na.SetValue(CopyValue(_a.GetValue(i), iMap, iDepth + 1), i);
				return _na;
			}
			if (iValue is IList _l && _t.IsGenericType)
			{
				var _nl = (IList)Activator.CreateInstance(_t);
				foreach (object _e in _l) _nl.Add(CopyValue(_e, iMap, iDepth + 1));
				return _nl;
			}
			// An instance of a non-serializable class, or a delegate, ends up shared with the
			// original's field. Unity does not serialize such a field, so its clone keeps whatever
			// its own construction set.
			if (!_t.IsValueType && (!_t.IsSerializable || iValue is Delegate)) return iValue;
			// a boxed struct from GetValue is already a copy; a serializable class is made anew
			object _n = _t.IsValueType ? iValue : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(_t);
			foreach (FieldInfo _f in _t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				_f.SetValue(_n, CopyValue(_f.GetValue(iValue), iMap, iDepth + 1));
			}
			return _n;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Method)]
	public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
}
