// Stand-in for Unity, written from what src/ calls: scripts and their coroutines. A coroutine
// runs to its first yield at once, then resumes each frame as its yield asks; it ends with its
// object's destruction or deactivation.
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var _c = new Coroutine(this, routine);
			Host.coroutines.Add(_c);
			_c.Resume(false);
			return _c;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine _c in Host.coroutines)
			{
				if (_c.owner == this) _c.done = true;
			}
		}

		public static void print(object message) { Debug.Log(message); }

		// calls the method by name as Unity's messages do; an IEnumerator result runs as a coroutine
		internal void Call(string iMethod)
		{
			for (Type _t = GetType(); _t != typeof(MonoBehaviour); _t = _t.BaseType)
			{
				MethodInfo _m = _t.GetMethod(iMethod, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (_m == null) continue;
				try
				{
					if (_m.Invoke(this, null) is IEnumerator _e) StartCoroutine(_e);
				}
				catch (TargetInvocationException _ex)
				{
					ExceptionDispatchInfo.Capture(_ex.InnerException).Throw();
				}
				return;
			}
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public float progress;
		public bool isDone;
		internal string scene;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal bool done;
		internal float timer;
		IEnumerator routine;
		object wait;
		int frame;
		bool atEnd;

		internal Coroutine(MonoBehaviour iOwner, IEnumerator iRoutine)
		{
			owner = iOwner;
			routine = iRoutine;
		}

		internal bool waitsForSeconds { get { return wait is WaitForSeconds && frame != Host.frame; } }

		// whether its wait is over in this part of the frame
		internal bool Ready(bool iEndOfFrame)
		{
			if (done) return false;
			if (wait is WaitForEndOfFrame) return iEndOfFrame && !(frame == Host.frame && atEnd);
			if (iEndOfFrame || frame == Host.frame) return false;
			if (wait is WaitForSeconds) return timer <= 0f;
			if (wait is AsyncOperation _op) return _op.isDone;
			if (wait is Coroutine _c) return _c.done;
			return true;
		}

		internal void Resume(bool iEndOfFrame)
		{
			if (owner == null || !owner.gameObject.activeInHierarchy)
			{
				done = true;
				return;
			}
			frame = Host.frame;
			atEnd = iEndOfFrame;
			if (!routine.MoveNext())
			{
				done = true;
				return;
			}
			wait = routine.Current;
			if (wait is WaitForSeconds _w) timer = _w.seconds;
			if (wait is IEnumerator _e) wait = owner.StartCoroutine(_e);
		}
	}
}
