// Stand-in for Unity, written from what src/ calls: the engine's own side, which a program or a
// test drives. It runs the [RuntimeInitializeOnLoadMethod]s, steps frames (Awake, Start, Update,
// coroutines, destruction, scene loads), takes the input for the next frame and calls a hook
// with each scene's name as it loads, so the hook can build that scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static AsyncOperation asyncLoad;
		internal static string pendingScene;
		internal static int frame;
		internal static HashSet<string> buttons = new HashSet<string>(), nextButtons = new HashSet<string>(), held = new HashSet<string>();
		internal static string typed = string.Empty, nextTyped = string.Empty;

		public static Vector3 mousePosition;
		public static Action<string> sceneLoaded;
		public static string sceneName = string.Empty;

		public static bool loading { get { return pendingScene != null || asyncLoad != null; } }

		public static void RunInitializeOnLoadMethods(Assembly iAssembly)
		{
			foreach (Type _t in iAssembly.GetTypes())
			{
				foreach (MethodInfo _m in _t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (_m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false)) _m.Invoke(null, null);
				}
			}
		}

		// a button pressed, or text typed, in the next frame
		public static void Press(string iButton) { nextButtons.Add(iButton); }

		// a button pressed in the next frame and held down until released
		public static void Hold(string iButton) { nextButtons.Add(iButton); held.Add(iButton); }

		public static void Release(string iButton) { held.Remove(iButton); }

		public static void Type(string iText) { nextTyped += iText; }

		public static void Step(float iDeltaTime)
		{
			frame++;
			Time.unscaledDeltaTime = iDeltaTime;
			Time.deltaTime = iDeltaTime * Time.timeScale;
			buttons = nextButtons;
			nextButtons = new HashSet<string>();
			typed = nextTyped;
			nextTyped = string.Empty;

			foreach (GameObject _go in objects.ToArray()) _go.Awaken();
			foreach (MonoBehaviour _m in Running())
			{
				if (_m.awoken && !_m.started)
				{
					_m.started = true;
					_m.Call("Start");
				}
			}
			foreach (MonoBehaviour _m in Running())
			{
				if (_m.started) _m.Call("Update");
			}
			foreach (Coroutine _c in coroutines.ToArray())
			{
				if (_c.waitsForSeconds) _c.timer -= Time.deltaTime;
				if (_c.Ready(false)) _c.Resume(false);
			}
			if (asyncLoad != null)
			{
				// a scene loads over time: progress up to 0.9, then it activates
				if (asyncLoad.progress < 0.9f) asyncLoad.progress = Mathf.Min(0.9f, asyncLoad.progress + iDeltaTime * 0.5f);
				else pendingScene = asyncLoad.scene;
			}
			foreach (Coroutine _c in coroutines.ToArray())
			{
				if (_c.Ready(true)) _c.Resume(true);
			}
			foreach (Object _o in destroyQueue.ToArray()) DestroyNow(_o);
			destroyQueue.Clear();
			if (pendingScene != null) LoadNow();
			coroutines.RemoveAll(c => c.done);
			buttons.Clear();
			typed = string.Empty;
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			return objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray())
				.Where(m => !m.destroyed && m.enabled && m.gameObject.activeInHierarchy);
		}

		// every object not kept by DontDestroyOnLoad goes, then the hook builds the new scene
		static void LoadNow()
		{
			string _scene = pendingScene;
			pendingScene = null;
			foreach (GameObject _go in objects.ToArray())
			{
				if (_go.transform.parent == null && !_go.persistent) DestroyNow(_go);
			}
			if (asyncLoad != null)
			{
				asyncLoad.progress = 1f;
				asyncLoad.isDone = true;
				asyncLoad = null;
			}
			sceneName = _scene;
			if (sceneLoaded != null) sceneLoaded(_scene);
		}

		internal static void DestroyNow(Object iObj)
		{
			if (iObj == null) return;
			if (iObj is GameObject _go)
			{
				foreach (Transform _child in _go.transform.children.ToArray()) DestroyNow(_child.gameObject);
				foreach (Component _c in _go.components) _c.destroyed = true;
				_go.transform.Attach(null);
				objects.Remove(_go);
			}
			else if (iObj is Component _c)
			{
				_c.gameObject.components.Remove(_c);
			}
			iObj.destroyed = true;
		}
	}

	namespace SceneManagement
	{
		public static class SceneManager
		{
			public static void LoadScene(string sceneName) { Host.pendingScene = sceneName; }

			public static AsyncOperation LoadSceneAsync(string sceneName)
			{
				Host.asyncLoad = new AsyncOperation { scene = sceneName };
				return Host.asyncLoad;
			}
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Host.mousePosition; } }
		public static string inputString { get { return Host.typed; } }

		public static bool GetButtonDown(string buttonName) { return Host.buttons.Contains(buttonName); }

		public static bool GetButton(string buttonName) { return Host.buttons.Contains(buttonName) || Host.held.Contains(buttonName); }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float unscaledDeltaTime;
		public static float timeScale = 1f;
	}
}
