// Test helpers: scenes built as the inspector would, and frames stepped on the Unity stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds test scenes in the same shape the inspector would give them, and resets the shared static
/// state between tests; tests run one at a time, so these statics are never touched from two tests
/// at once.
/// </summary>
static class Stage
{
	/// <summary>
	/// Root objects made by Go, kept so Reset can destroy them; children are left out because
	/// destroying a root also removes its children.
	/// </summary>
	static readonly List<GameObject> made = new List<GameObject>();

	// profiles go to a fresh folder of this run
	[ModuleInitializer]
	internal static void Init()
	{
		// The Guid in "N" form is 32 hex digits with no hyphens, so each run gets its own folder.
		string _dir = Path.Combine(Path.GetTempPath(), "tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(_dir);
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _dir);
	}

	public static string SavesDir { get { return s_SaveData.GetCrossPlatformAppDataPath() + "/Saves"; } }

	// an empty world: no objects, no profiles, no settings
	public static void Reset()
	{
		// The callback is cleared first so the scene load below cannot call back into a previous
		// test.
		Host.sceneLoaded = null;
		foreach (GameObject _go in made) UnityEngine.Object.DestroyImmediate(_go);
		made.Clear();
		SceneManager.LoadScene("Test");
		// A frame with zero elapsed time lets the scene load take effect without advancing game
		// time.
		Host.Step(0f);
		// These instances may outlive the scene load, so they are destroyed explicitly.
		if (s_Common.instance != null) UnityEngine.Object.DestroyImmediate(s_Common.instance.gameObject);
		if (s_MusicAndAmbience.instance != null) UnityEngine.Object.DestroyImmediate(s_MusicAndAmbience.instance.gameObject);
		// Deletes recursively, so saved profiles from earlier tests go too.
		if (Directory.Exists(SavesDir)) Directory.Delete(SavesDir, true);
		PlayerPrefs.DeleteAll();
		s_Common.ClearFlags();
		s_Common.isNewAwardNow = false;
		s_Common.showSplashScreen = true;
		Time.timeScale = 1f;
		s_SaveData.profiles.Clear();
		s_Player.saveData = new SaveData();
	}

	/// <summary>
	/// With a parent, the position is local to it and the object is not tracked; z is always 0, and
	/// the active state is set last.
	/// </summary>
	public static GameObject Go(string iName, Component iParent = null, float iX = 0f, float iY = 0f, bool iActive = true)
	{
		var _go = new GameObject(iName);
		if (iParent != null) _go.transform.parent = iParent.transform;
		else made.Add(_go);
		_go.transform.localPosition = new Vector3(iX, iY, 0f);
		_go.SetActive(iActive);
		return _go;
	}

	public static T Add<T>(string iName, Component iParent = null, float iX = 0f, float iY = 0f) where T : Component
	{
		return Go(iName, iParent, iX, iY).AddComponent<T>();
	}

	/// <summary>
	/// Each step is one frame of iDelta seconds, so Steps(30) advances 3 seconds.
	/// </summary>
	public static void Steps(int iCount, float iDelta = 0.1f)
	{
		for (int i = 0; i < iCount; i++) Host.Step(iDelta);
	}

	/// <summary>
	/// The pointer is moved before the press, so the single 0.1 s frame that follows sees both
	/// together.
	/// </summary>
	public static void Click(float iX, float iY, string iButton = "Fire1")
	{
		Host.mousePosition = new Vector3(iX, iY, 0f);
		Host.Press(iButton);
		Host.Step(0.1f);
	}

	public static BoxCollider2D Box(Component iOn, float iW, float iH)
	{
		BoxCollider2D _box = iOn.gameObject.AddComponent<BoxCollider2D>();
		_box.size = new Vector2(iW, iH);
		return _box;
	}

	// the persistent object with s_Common, its curve and its fade
	public static s_Common Common()
	{
		s_Common _common = Add<s_Common>("Common");
		_common.curves = new[] { AnimationCurve.Linear(0f, 0f, 1f, 1f) };
		_common.sFade = Add<s_Fade>("Fade", _common);
		_common.sFade.fadeRend = Add<SpriteRenderer>("FadeRect", _common.sFade);
		// The fade rectangle starts hidden.
		_common.sFade.fadeRend.gameObject.SetActive(false);
		return _common;
	}

	public static s_Button Button(string iName, Component iParent, float iX, float iY, Component iTarget, string iClick)
	{
		s_Button _b = Add<s_Button>(iName, iParent, iX, iY);
		_b.caption = Add<s_Caption>("caption", _b);
		_b.rend = _b.gameObject.AddComponent<SpriteRenderer>();
		_b.target = iTarget == null ? null : iTarget.gameObject;
		_b.clickMessage = iClick;
		// A 1 by 0.5 collider centred on the button, so Click at its position lands on it.
		Box(_b, 1f, 0.5f);
		return _b;
	}

	// the Loading scene's s_Loading
	public static s_Loading Loading()
	{
		s_Loading _l = Add<s_Loading>("Loading");
		_l.enLogo = Go("en", _l);
		_l.ruLogo = Go("ru", _l);
		_l.loadingTxt = Add<s_Caption>("loading", _l);
		_l.progressTxt = Add<s_Caption>("progress", _l);
		_l.versionTxt = Add<s_Caption>("version", _l);
		// The fade object starts inactive.
		_l.fadeRect = Go("fade", _l, 0f, 0f, false);
		return _l;
	}

	// the scene's message box: yes at (20, 0), no at (22, 0)
	public static s_Message Message()
	{
		s_Message _msg = Add<s_Message>("Message");
		// The panel starts hidden; the yes box spans x 19.5–20.5 and the no box spans 21.5–22.5,
		// so the two never overlap.
		_msg.obj = Go("panel", _msg, 0f, 0f, false);
		_msg.caption = Add<s_Caption>("text", _msg);
		_msg.buttonYes = Box(Go("yes", _msg, 20f, 0f).transform, 1f, 1f).gameObject;
		_msg.buttonNo = Box(Go("no", _msg, 22f, 0f).transform, 1f, 1f).gameObject;
		return _msg;
	}
}
