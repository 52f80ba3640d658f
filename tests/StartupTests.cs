/*
 * Drives startup twice. The first pass, with the splash flag set and windowed mode, must load only
 * SplashScreen at 1536 by 864. The second pass has no splash and a weak graphics card. It must
 * load Loading, then MainMenu once the fade-in finishes, at 1920 by 1080 fullscreen with low
 * quality and no sleep.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartupTests
{
	[Fact]
	public void StartUpSetsTheScreenThenShowsTheSplashOrLoadsTheMenu()
	{
		Stage.Reset();
		var _scenes = new List<string>();
		Host.sceneLoaded = s => _scenes.Add(s);
		PlayerPrefs.SetInt("fullscreen", 0);
		Host.RunInitializeOnLoadMethods(typeof(s_Common).Assembly);
		Stage.Common();
		Stage.Add<s_ChangeResolution>("Resolution");
		Host.Step(0.1f);

		Assert.Equal(new[] { "SplashScreen" }, _scenes);
		Assert.Equal((1536, 864, false), (Screen.width, Screen.height, Screen.fullScreen));
		Assert.False(s_Common.lowQuality);

		// no splash: the loading screen, then the menu; a weak card means low quality
		_scenes.Clear();
		s_Common.showSplashScreen = false;
		SystemInfo.graphicsShaderLevel = 20;
		PlayerPrefs.SetInt("fullscreen", 1);
		s_SaveData.LoadCommonData();
		// Whenever Loading loads, the callback builds its objects as that scene would hold them.
		Host.sceneLoaded = s => { _scenes.Add(s); if (s == "Loading") Stage.Loading(); };
		Stage.Add<s_ChangeResolution>("Resolution");
		Stage.Steps(2);
		Assert.Equal(new[] { "Loading" }, _scenes);
		Object.FindObjectOfType<s_Loading>().FinishFadeIn();
		Stage.Steps(30);
		// Reset leaves this value alone, so it is restored here for later tests.
		SystemInfo.graphicsShaderLevel = 50;

		Assert.Equal(new[] { "Loading", "MainMenu" }, _scenes);
		Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
		Assert.True(s_Common.lowQuality);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}
}
