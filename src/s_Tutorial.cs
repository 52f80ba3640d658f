/*
 * Shows at most one tutorial prefab at a time, and each prefab at most once, tracked in static
 * fields. CheckForTutorial picks the prefab for the screen in front and instantiates it;
 * CheckForTutorialAction closes it when the awaited action arrives, which lets a later check show
 * another.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A tutorial prefab: shown once a run for its screen, closed by the action it waits for.
/// </summary>
public class s_Tutorial : MonoBehaviour {

	public TTutorialAction action;

	static s_Tutorial shown;
	static List<s_Tutorial> shownPrefabs = new List<s_Tutorial>();

	public static void CheckForTutorial() {
		if (!s_Player.saveData.tutorial || shown != null || s_CommonPrefabs.instance == null) {
			return;
		}

		// the screen in front
		TTutorialsPrefabs _tutorials = s_CommonPrefabs.instance.tutorials;
		// The map tutorial applies only when the building screen is closed and no level is loaded;
		// a level number not listed shows nothing.
		s_Tutorial _prefab = _tutorials.map_0;
		if (s_BuildingScreen.instance != null && s_BuildingScreen.instance.obj.activeSelf) {
			_prefab = _tutorials.building;
		} else if (s_Level.instance != null) {
			switch (s_Level.instance.level) {
				case 0: _prefab = _tutorials.level_0; break;
				case 1: _prefab = _tutorials.level_1; break;
				case 2: _prefab = _tutorials.level_2; break;
				case 4: _prefab = _tutorials.level_4; break;
				case 5: _prefab = _tutorials.level_5; break;
				case 7: _prefab = _tutorials.level_7; break;
				case 9: _prefab = _tutorials.level_9; break;
				case 12: _prefab = _tutorials.level_12; break;
				default: _prefab = null; break;
			}
		}

		if (_prefab != null && !shownPrefabs.Contains(_prefab)) {
			// Recording the prefab before instantiating means it never shows again, even after it
			// closes.
			shownPrefabs.Add(_prefab);
			shown = Instantiate(_prefab);
			s_Common.isTutorialNow = true;
		}
	}

	public static void CheckForTutorialAction(TTutorialAction iAction) {
		if (shown != null && shown.action == iAction) {
			Destroy(shown.gameObject);
			shown = null;
			s_Common.isTutorialNow = false;
		}
	}
}
