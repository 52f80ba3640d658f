// The start: does the host's part of Unity's player. It runs the start-up methods, builds the
// startup scene as the inspector would, steps frames until no scene is loading and prints what a
// person would see. The scenes' own content is not part of src/.
using System;
using UnityEngine;

Host.sceneLoaded = iScene => Console.WriteLine("Scene loaded: " + iScene);
Host.RunInitializeOnLoadMethods(typeof(s_Common).Assembly);

// the persistent object with s_Common, its curves and its fade
s_Common _common = new GameObject("Common").AddComponent<s_Common>();
_common.curves = new[] { AnimationCurve.Linear(0f, 0f, 1f, 1f) };
s_Fade _fade = new GameObject("Fade").AddComponent<s_Fade>();
_fade.transform.parent = _common.transform;
_fade.fadeRend = new GameObject("FadeRect").AddComponent<SpriteRenderer>();
_fade.fadeRend.transform.parent = _fade.transform;
_fade.fadeRend.gameObject.SetActive(false);
_common.sFade = _fade;
new GameObject("ChangeResolution").AddComponent<s_ChangeResolution>();

do {
	Host.Step(1f / 60f);
} while (Host.loading);

Console.WriteLine("Resolution: {0}x{1}, fullscreen: {2}", Screen.width, Screen.height, Screen.fullScreen);
Console.WriteLine("Quality: {0}", s_Common.lowQuality ? "low" : "high");
