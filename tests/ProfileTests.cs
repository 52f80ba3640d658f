/*
 * Builds the main menu's profile dialog, name-entry panel and message box by hand, then checks
 * profiles from end to end. The first fact clicks, types and drags through the dialog as a player
 * would. The second round-trips save files on disk, including a shortened one and a damaged one.
 * The third works on one profile's progress data without any scene. Text returns a message's text
 * so that assertions can compare it with the shown caption.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ProfileTests
{
	static string Text(TMessageName iName) { return s_TextData.messages[(int)iName].text; }

	// the main menu's profile dialog, as the inspector sets it
	static (s_ChoosePlayer, s_Message, s_EnterName, s_MainMenu) Menu()
	{
		Stage.Common();
		Stage.Add<s_Audio>("Audio");
		s_CommonPrefabs _prefabs = Stage.Add<s_CommonPrefabs>("Prefabs");
		_prefabs.pNewAward = Stage.Add<s_Awards>("award", Stage.Go("prefabs", null, 0f, 0f, false).transform).gameObject;
		s_MainMenu _menu = Stage.Add<s_MainMenu>("Menu");
		_menu.welcomeCaption = Stage.Add<s_Caption>("welcome", _menu);
		s_EnterName _enter = _menu.sEnterName = Stage.Add<s_EnterName>("EnterName");
		_enter.obj = Stage.Go("panel", _enter, 0f, 0f, false);
		_enter.nameCaption = Stage.Add<s_Caption>("name", _enter.obj.transform);
		_enter.buttonOk = Stage.Box(Stage.Go("ok", _enter, 10f, -5f).transform, 1f, 1f).gameObject;

		s_ChoosePlayer _cp = Stage.Add<s_ChoosePlayer>("ChoosePlayer");
		_cp.tag = "ChoosePlayer";
		Stage.Box(_cp, 8f, 8f);
		_cp.sAlpha = _cp.gameObject.AddComponent<s_Alpha>();
		_cp.objTr = _cp.transform;
		_cp.shadowRend = Stage.Add<SpriteRenderer>("shadow");
		_cp.titleCaption = Stage.Add<s_Caption>("title", _cp);
		_cp.namesText = new s_Caption[11];
		// There are eleven name lines, 0.4 apart, from y 2.2 down to -1.8. LineY(0) = -2 + 0.4 *
		// 10.5 = 2.2 hits the first one.
		for (int i = 0; i < 11; i++) _cp.namesText[i] = Stage.Add<s_Caption>("line", _cp, 0f, 2.2f - 0.4f * i);
		_cp.sBtn_choose = Stage.Button("choose", _cp, -2f, -3f, _cp, "ChooseCurrent");
		_cp.sBtn_create = Stage.Button("create", _cp, 0f, -3f, _cp, "CreateNew");
		_cp.sBtn_delete = Stage.Button("delete", _cp, 2f, -3f, _cp, "DeleteCurrent");
		_cp.lightObj = Stage.Go("light", _cp);
		_cp.lightTr = _cp.lightObj.transform;
		_cp.scrollButton = Stage.Button("scroll", _cp, 3.5f, 1f, null, "");
		_cp.sVertTb = Stage.Add<s_VerticalTrackBar>("trackbar", _cp, 3.5f, 0f);
		_cp.sVertTb.tag = "Trackbar";
		_cp.sVertTb.thumb = _cp.scrollButton.transform;
		Stage.Box(_cp.sVertTb, 0.5f, 2f);
		// The name area starts at x -3 and y -2 and is 3 wide and 2.4 high.
		_cp.rect = new Rect(-3f, -2f, 3f, 2.4f);
		(_cp.defaultColor, _cp.lightedColor, _cp.chosenColor) = (Color.white, new Color(1f, 1f, 0f), new Color(0f, 1f, 0f));
		_cp.gameObject.SetActive(false);
		return (_cp, Stage.Message(), _enter, _menu);
	}

	// the height of a visible line's middle
	static float LineY(int iLine) { return -2f + 0.4f * (10.5f - iLine); }

	[Fact]
	public void TheProfileDialogCreatesChoosesScrollsAndDeletesProfiles()
	{
		Stage.Reset();
		var (_cp, _msg, _enter, _menu) = Menu();
		Host.Step(0.1f);
		_cp.Open();
		Stage.Steps(10);
		// With no profiles, every line is hidden and the choose and delete buttons are disabled.
		Assert.DoesNotContain(_cp.namesText, t => t.gameObject.activeSelf);
		Assert.True(_cp.sBtn_choose.Disabled && _cp.sBtn_delete.Disabled);

		// no closing without a profile, by Esc or a click outside
		Stage.Click(0f, 0f, "Cancel");
		// Esc asks for a profile first. A click at (22, 0) dismisses the message, and one at (30,
		// 30) raises it again; Esc then closes only the message.
		Assert.Equal(Text(TMessageName.NoProfiles), _msg.caption.text);
		Stage.Click(22f, 0f);
		Assert.Null(s_Message.instance);
		Stage.Click(30f, 30f);
		Assert.NotNull(s_Message.instance);
		Stage.Click(0f, 0f, "Cancel");
		Assert.True(_cp.gameObject.activeSelf && !_msg.obj.activeSelf);

		// create: a default name, then one typed; an empty one is not taken
		Stage.Click(0f, -3f);
		// The create button opens name entry filled with a default name; the second default gets a
		// number.
		Assert.Equal("Player", _enter.nameCaption.text);
		Host.Type("\n");
		Host.Step(0.1f);
		// Enter accepts the default at once: one .sav file appears, and the menu greets the new
		// player.
		Assert.Single(Directory.GetFiles(Stage.SavesDir, "*.sav"));
		Assert.Equal(("Welcome, Player!", "Player"), (_menu.welcomeCaption.text, _cp.namesText[0].text));
		Stage.Click(0f, -3f);
		Assert.Equal("Player 1", _enter.nameCaption.text);
		// Eight backspaces clear the eight-letter default. Enter on the empty name leaves the
		// panel open.
		Host.Type("\b\b\b\b\b\b\b\b\n");
		Host.Step(0.1f);
		Assert.True(_enter.obj.activeSelf);
		Host.Type("Anna!");
		Host.Step(0.1f);
		Stage.Click(10f, -5f);
		Assert.False(_enter.obj.activeSelf);
		// The typed name is accepted with the OK button at (10, -5), and the list then holds it
		// without the '!'.
		Assert.Equal(2, _cp.names.Count);

		// one click picks a line, a second chooses it; an award she earned shows after
		s_Player.saveData.awards[0] = 1;
		s_SaveData.SaveCurrentProfile();
		int _line = _cp.names.IndexOf("Anna");
		Stage.Click(0f, LineY(_line));
		Host.Step(0.1f);
		Assert.Equal((_cp.chosenColor, 13f), (_cp.namesText[_line].color, _cp.namesText[_line].fontSize));
		Assert.False(_cp.sBtn_choose.Disabled || _cp.sBtn_delete.Disabled);
		// Clearing saveData shows that the second click loads the profile from its file and
		// records it as the last profile.
		s_Player.saveData = null;
		Stage.Click(0f, LineY(_line));
		Assert.Equal("Anna", s_Player.saveData.playerName);
		Assert.Equal(s_Player.saveData.fileName, PlayerPrefs.GetString("lastProfile", ""));
		Assert.False(_menu.updateInput);
		Stage.Steps(10);
		Assert.False(_cp.gameObject.activeSelf);
		Assert.True(_menu.updateInput);
		Assert.Equal(2, s_Player.saveData.awards[0]);
		Assert.True(s_Common.isNewAwardNow);

		// more names than lines: the trackbar shows later names
		Assert.True(_cp.scrollButton.Disabled);
		for (int i = 0; i < 10; i++) s_SaveData.CreateNewProfile("P" + i);
		_cp.Open();
		Stage.Steps(10);
		Assert.Equal((false, 1f), (_cp.scrollButton.Disabled, _cp.scrollButton.rend.color.a));
		// a drag held down the trackbar, let go beside the dialog
		Host.Hold("Fire1");
		// The thumb is pulled from 0.9 down to -1, and the last move goes to x 4.5, off the
		// trackbar. Releasing there keeps the dialog open, with the list scrolled by one line.
		foreach (float _y in new[] { 0.9f, -1f, -1.1f })
		{
			Host.mousePosition = new Vector3(_y < -1f ? 4.5f : 3.5f, _y, 0f);
			Host.Step(0.1f);
		}
		Host.Release("Fire1");
		Host.Step(0.1f);
		Assert.Equal((true, _cp.names[1]), (_cp.gameObject.activeSelf, _cp.namesText[0].text));

		// delete asks first
		string _name = _cp.names[1], _file = s_SaveData.profiles[1].file;
		Stage.Click(0f, LineY(0));
		Stage.Click(2f, -3f);
		Assert.Equal(Text(TMessageName.DeleteProfile), _msg.caption.text);
		Stage.Click(20f, 0f);
		Assert.False(File.Exists(_file));
		// Twelve minus one leaves eleven, with nothing chosen.
		Assert.Equal((11, -1), (_cp.names.Count, _cp.chosenProfile));
		Assert.DoesNotContain(_name, _cp.names);

		// a create stands the list as a delete does
		Stage.Click(0f, LineY(0));
		Stage.Click(0f, -3f);
		Host.Type("\n");
		Host.Step(0.1f);
		// The list is back to twelve; the choice is cleared, choose is disabled and scrolling is
		// available.
		Assert.Equal((12, -1, true, false), (_cp.names.Count, _cp.chosenProfile, _cp.sBtn_choose.Disabled, _cp.scrollButton.Disabled));

		// fifteen profiles at most
		for (int i = 0; i < 3; i++) s_SaveData.CreateNewProfile("Q" + i);
		// Three more profiles make fifteen. Reloading the list lets the create button see the
		// count and show a message instead of name entry.
		s_SaveData.LoadProfilesList();
		Stage.Click(0f, -3f);
		Assert.Equal(Text(TMessageName.ProfilesCount), _msg.caption.text);
		Assert.False(_enter.obj.activeSelf);
	}

	[Fact]
	public void SaveDataRoundTripsGrowsOldSavesAndReportsBadOrMissingFiles()
	{
		Stage.Reset();
		s_Message _msg = Stage.Message();
		Host.Step(0.1f);
		s_SaveData.CreateNewProfile("Anna");
		string _file = s_Player.saveData.fileName;
		s_Player.saveData.data[1].money = 250;
		s_Player.saveData.data[1].wildCards.Add(9);
		s_SaveData.SaveCurrentProfile();
		SaveData _loaded = s_SaveData.LoadProfileData(_file, true);
		// Saving and loading keep the name, the file, and difficulty 1's money and wild cards.
		Assert.Equal(("Anna", _file, 250, 9), (_loaded.playerName, _loaded.fileName, _loaded.data[1].money, _loaded.data[1].wildCards[0]));

		// a save from the time of two difficulties gets the third
		Array.Resize(ref s_Player.saveData.data, 2);
		s_SaveData.SaveCurrentProfile();
		_loaded = s_SaveData.LoadProfileData(_file, true);
		Assert.Equal((3, 100, 3, 200, 3), (_loaded.data.Length, _loaded.data[2].money, _loaded.data[2].mana, _loaded.data[2].levels.Length, _loaded.data[2].buildings[4].completed.Length));

		// a profile never saved gets a file of its own
		s_Player.New("Bob", string.Empty);
		// A profile made with an empty file name is saved to a new file, giving two, and becomes
		// the last profile in PlayerPrefs.
		s_SaveData.SaveCurrentProfile();
		Assert.Equal(2, Directory.GetFiles(Stage.SavesDir, "*.sav").Length);
		Assert.Equal(s_SaveData.lastProfile, PlayerPrefs.GetString("lastProfile", ""));

		// After the first save is overwritten with plain text, loading returns null and shows the
		// bad-profile message, and the list then skips that file.
		File.WriteAllText(_file, "not a profile");
		Assert.Null(s_SaveData.LoadProfileData(_file, true));
		Assert.Equal(Text(TMessageName.BadProfile), _msg.caption.text);
		s_SaveData.LoadProfilesList();
		Assert.Equal("Bob", Assert.Single(s_SaveData.profiles).name);
		// Esc closes that message before the missing-file case shows its own.
		Stage.Click(0f, 0f, "Cancel");
		Assert.Null(s_SaveData.LoadProfileData(_file + ".gone", true));
		Assert.Equal(Text(TMessageName.ProfileNotFound), _msg.caption.text);
	}

	[Fact]
	public void PlayerProgressFollowsItsRules()
	{
		s_Player.New("Anna", "anna.sav");
		Assert.All(s_Player.saveData.data, d => Assert.Equal((100, 3), (d.money, d.mana)));
		TDifficultyData _d = s_Player.saveData.data[0];
		// A fresh profile has level 0 and location 0 open.
		Assert.Equal((0, 0), (s_Player.GetLastOpenedLevel(0), s_Player.GetLastOpenedLocation(0)));

		// a level's value v gives v-1 stars, at most 3
		for (int i = 0; i < 45; i++) _d.levels[i] = 1 + i % 5;
		// Values 1 to 5 repeat and give 0, 1, 2, 3 and 3 stars, so 9 per five levels; nine such
		// runs give 81, and level 45 is next.
		Assert.Equal((45, 81), (s_Player.GetLastOpenedLevel(0), s_Player.GetStarsCollected(0)));
		// the next location opens once this one is complete
		Assert.Equal(0, s_Player.GetLastOpenedLocation(0));
		_d.locationsCompleted[0] = true;
		Assert.Equal(1, s_Player.GetLastOpenedLocation(0));
		for (int i = 0; i < 200; i++) _d.levels[i] = 2;
		Array.Fill(_d.locationsCompleted, true);
		// With all 200 levels passed, the last opened level stays at index 199; with every
		// location complete, the last opened location is 4.
		Assert.Equal((199, 4), (s_Player.GetLastOpenedLevel(0), s_Player.GetLastOpenedLocation(0)));

		_d.upgrades[1] = 2;
		_d.upgrades[3] = 1;
		// Upgrade 1 at 2 gives 3f, and the collected count adds the levels: 2 + 1 = 3.
		Assert.Equal((3f, 3), (s_Player.GetUpgradeValue(1), s_Player.GetUpgradesCollected(0)));

		// a building group keeps its highest
		s_Player.SaveBuildingsGroupMaxCompleted(0, 1, 2);
		s_Player.SaveBuildingsGroupMaxCompleted(0, 1, 0);
		// Saving 2 and then 0 leaves 3 stored; buildings up to index 2 count as completed, index 3
		// does not.
		Assert.Equal((3, true, false), (_d.buildings[0].completed[1], s_Player.ThisBuildingWasCompleted(0, 1, 2), s_Player.ThisBuildingWasCompleted(0, 1, 3)));

		// matched cards; more groups start the level anew
		s_Player.InitializeMatchedCardGroup(5, 2, 1, 4);
		// Saving 3 in group 1 marks card 3 but not card 2. Reinitializing with the same 2 groups
		// keeps the mark; reinitializing with 3 groups clears it.
		s_Player.SaveMatchedCardGroupMaxCompleted(5, 1, 3);
		Assert.Equal((true, false), (s_Player.ThisCardWasMatched(5, 1, 3), s_Player.ThisCardWasMatched(5, 1, 2)));
		s_Player.InitializeMatchedCardGroup(5, 2, 1, 4);
		Assert.True(s_Player.ThisCardWasMatched(5, 1, 3));
		s_Player.InitializeMatchedCardGroup(5, 3, 1, 4);
		Assert.False(s_Player.ThisCardWasMatched(5, 1, 3));
	}
}
