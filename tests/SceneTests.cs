/*
 * Checks scene changes and global settings through the shared common object. The first fact
 * changes scene while the game is paused. The overlay darkens on unscaled time, and the Loading
 * scene arrives when it is nearly opaque. Its fade-in event starts the target load while the
 * progress caption counts to 100%. The second fact round-trips common settings and checks the
 * volume, screen, cursor, flag, button-template and shadowed-text helpers.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SceneTests
{
	[Fact]
	public void ChangeSceneFadesOutThenLoadsTheTargetThroughTheLoadingScreen()
	{
		Stage.Reset();
		s_Common _common = Stage.Common();
		s_MusicAndAmbience _music = Stage.Add<s_MusicAndAmbience>("Music");
		AudioSource _track = _music.gameObject.AddComponent<AudioSource>();
		_music.tracks = new[] { _track };
		var _scenes = new List<string>();
		s_Loading _loading = null;
		// Each scene load is recorded, and a Loading screen is built when that scene comes in.
		Host.sceneLoaded = s => { _scenes.Add(s); if (s == "Loading") _loading = Stage.Loading(); };
		Host.Step(0.1f);
		_music.StartPlaying();
		Stage.Steps(10);
		// Music must be audible before the change so that its drop in volume can be seen.
		float _volume = _track.volume;
		Assert.True(_volume > 0f);

		// the fade runs on unscaled time, so a paused game fades too
		Time.timeScale = 0f;
		s_Common.debugLanguage = "en";
		s_Fade.ChangeScene("Map", s_Const.fadeMiddle);
		Assert.True(s_Common.inputIsBlocked);
		var _alphas = new List<float>();
		while (_scenes.Count == 0 && _alphas.Count < 20)
		{
			_alphas.Add(_common.sFade.fadeRend.color.a);
			Host.Step(0.1f);
		}
		// Alpha grows by 0.15 per 0.1 s step while timeScale is 0. The Loading scene is requested
		// after the seventh sample, 0.9.
		Assert.Equal(new[] { 0f, 0.15f, 0.3f, 0.45f, 0.6f, 0.75f, 0.9f }, _alphas.ConvertAll(a => (float)System.Math.Round(a, 2)));
		Assert.Equal(new[] { "Loading" }, _scenes);
		Assert.False(s_Common.inputIsBlocked);
		// Loading restores timeScale to 1 and frees input.
		Assert.Equal(1f, Time.timeScale);
		// the overlay stays opaque until the Loading scene has started
		Assert.Equal((true, 1f), (_common.sFade.fadeRend.gameObject.activeSelf, _common.sFade.fadeRend.color.a));

		Host.Step(0.1f);
		// On Loading's first frame its own fade rectangle takes over, the shared overlay hides and
		// the music is quieter.
		Assert.True(_loading.fadeRect.activeSelf && !_common.sFade.fadeRend.gameObject.activeSelf);
		Assert.True(_track.volume < _volume);
		Assert.True(_loading.enLogo.activeSelf && !_loading.ruLogo.activeSelf);
		Assert.Equal(("Loading", "1.1"), (_loading.loadingTxt.text, _loading.versionTxt.text));

		// the fade-in animation's event starts the load
		_loading.FinishFadeIn();
		var _progress = new List<string>();
		s_Caption _caption = _loading.progressTxt;
		while (_scenes.Count == 1 && _progress.Count < 100)
		{
			Host.Step(0.1f);
			_progress.Add(_caption.text);
		}
		Assert.Equal(new[] { "Loading", "Map" }, _scenes);
		// Progress passes 86% and reads 100% on the frame the target loads.
		Assert.Contains("86%", _progress);
		Assert.Equal("100%", _progress[_progress.Count - 1]);

		// the logo follows the language, or the system's when none is set
		foreach (var (_language, _system, _ru) in new[] { ("ru", SystemLanguage.English, true), ("", SystemLanguage.Russian, true), ("", SystemLanguage.English, false) })
		{
			s_Common.debugLanguage = _language;
			Application.systemLanguage = _system;
			s_Loading _l = Stage.Loading();
			Host.Step(0.1f);
			Assert.Equal((_ru, !_ru), (_l.ruLogo.activeSelf, _l.enLogo.activeSelf));
		}
		s_Common.debugLanguage = "ru";
		Application.systemLanguage = SystemLanguage.English;

		// a plain fade-out stays black, and a fade in from black hides its renderer at the end
		_common.sFade.FadeOut(2f, false);
		Stage.Steps(6);
		// A plain fade-out loads no scene, so the count stays at two loads.
		Assert.Equal((true, 1f, 2), (_common.sFade.fadeRend.gameObject.activeSelf, _common.sFade.fadeRend.color.a, _scenes.Count));
		_common.sFade.FadeIn(2f);
		Assert.Equal(1f, _common.sFade.fadeRend.color.a);
		Stage.Steps(3);
		// Three steps take the fade-in from 1 to 0.4.
		Assert.Equal(0.4f, _common.sFade.fadeRend.color.a, 3);
		Stage.Steps(3);
		Assert.False(_common.sFade.fadeRend.gameObject.activeSelf);
	}

	[Fact]
	public void SettingsAndHelpersFollowTheirRules()
	{
		Stage.Reset();
		s_SaveData.LoadCommonData();
		// With nothing saved, the defaults are music 0.65, sfx 0.9, full screen on and the game
		// cursor off.
		Assert.Equal((0.65f, 0.9f, true, false), (s_SaveData.music, s_SaveData.sfx, s_SaveData.fullscreen, s_SaveData.cursor));
		(s_SaveData.music, s_SaveData.sfx, s_SaveData.fullscreen, s_SaveData.cursor) = (0.125f, 1f, false, true);
		s_SaveData.SaveCommonData();
		(s_SaveData.music, s_SaveData.sfx, s_SaveData.fullscreen, s_SaveData.cursor) = (0f, 0f, true, false);
		s_SaveData.LoadCommonData();
		Assert.Equal((0.125f, 1f, false, true), (s_SaveData.music, s_SaveData.sfx, s_SaveData.fullscreen, s_SaveData.cursor));

		// volumes in dB
		Assert.Equal(-40f, s_Common.GetMusicVolume(), 3);
		Assert.Equal(0f, s_Common.GetSfxVolume(), 3);
		s_SaveData.sfx = 0f;
		Assert.Equal(-80f, s_Common.GetSfxVolume(), 3);

		s_Common.ChangeFullScreen(false);
		// Windowed mode is 1536 by 864 and uses the system sleep setting; full screen is 1920 by
		// 1080 and never sleeps.
		Assert.Equal((1536, 864, false, SleepTimeout.SystemSetting), (Screen.width, Screen.height, Screen.fullScreen, Screen.sleepTimeout));
		s_Common.ChangeFullScreen(true);
		Assert.Equal((1920, 1080, true, SleepTimeout.NeverSleep), (Screen.width, Screen.height, Screen.fullScreen, Screen.sleepTimeout));

		// the game's cursor or the system's
		s_Cursor _cursor = Stage.Add<s_Cursor>("Cursor");
		_cursor.obj = Stage.Go("sprite", _cursor, 0f, 0f, false);
		Host.Step(0.1f);
		Host.mousePosition = new Vector3(3f, 4f, 0f);
		s_Common.ChangeCursor(true);
		// The game cursor hides the system one and moves to the mouse at once; HideCursor hides
		// both.
		Assert.Equal((false, true, new Vector3(3f, 4f, 0f)), (Cursor.visible, _cursor.obj.activeSelf, _cursor.transform.position));
		s_Common.ChangeCursor(false);
		Assert.Equal((true, false), (Cursor.visible, _cursor.obj.activeSelf));
		s_Common.ChangeCursor(true);
		s_Common.HideCursor();
		Assert.Equal((false, false), (Cursor.visible, _cursor.obj.activeSelf));

		s_Common.inputIsBlocked = s_Common.isTutorialNow = true;
		s_Common.ClearFlags();
		Assert.False(s_Common.inputIsBlocked || s_Common.isTutorialNow);

		// the first button of a template, null slots skipped
		s_CommonPrefabs _prefabs = Stage.Add<s_CommonPrefabs>("Prefabs");
		s_Button _a = Stage.Add<s_Button>("a", _prefabs), _b = Stage.Add<s_Button>("b", _prefabs), _c = Stage.Add<s_Button>("c", _prefabs);
		_a.template = 100;
		_prefabs.pButtonsDefault = new[] { null, _a, _b, _c };
		// With a at template 100, asking for 250 returns b, and asking for 7 returns null.
		Assert.Same(_b, _prefabs.GetButtonIndex(250));
		Assert.Null(_prefabs.GetButtonIndex(7));

		// a text with its shadow
		s_Text_SM2 _text = Stage.Add<s_Text_SM2>("Text");
		_text.txtObj = Stage.Add<TMPro.TextMeshPro>("txt", _text);
		_text.txtObj_shadow = Stage.Add<TMPro.TextMeshPro>("shadow", _text);
		_text.txtObj.color = new Color(1f, 0f, 0f, 0.8f);
		_text.txtObj_shadow.color = new Color(0f, 0f, 0f, 0.5f);
		Host.Step(0.1f);
		_text.Text = "Hi";
		Assert.Equal(("Hi", "Hi"), (_text.txtObj.text, _text.txtObj_shadow.text));
		_text.AlphaRelative = 1.5f;
		// AlphaRelative clamps to 0..1 and scales each text's own base alpha: at 0.5, 0.8 becomes
		// 0.4 and 0.5 becomes 0.25, with the colour unchanged.
		Assert.Equal((1f, 0.8f, 0.5f), (_text.AlphaRelative, _text.txtObj.color.a, _text.txtObj_shadow.color.a));
		_text.AlphaRelative = 0.5f;
		Assert.Equal((0.4f, 0.25f, 1f), (_text.txtObj.color.a, _text.txtObj_shadow.color.a, _text.txtObj.color.r));
		_text.AlphaRelative = -1f;
		Assert.Equal((0f, 0f, 0f), (_text.AlphaRelative, _text.txtObj.color.a, _text.txtObj_shadow.color.a));
		_text.ForceMeshUpdate();
		// ForceMeshUpdate rebuilds each mesh once.
		Assert.Equal((1, 1), (_text.txtObj.meshUpdates, _text.txtObj_shadow.meshUpdates));
	}
}
