/*
 * Drives the building screen through the stub host. Location builds the screen by hand on a
 * freshly saved profile. The tests then step frames, click at world points and check mana,
 * captions, prices, saved data and the scene requested. Static flags outlive a test, so they are
 * set before each use and exitToCredits is restored at the end.
 */
using UnityEngine;
using Xunit;

public class BuildingTests
{
	// a location with its building screen: three build buttons of two buildings each, prices
	// 2+i then 4+i; a profile saved with the given buildings done and mana
	static (s_BuildingScreen, s_Message, s_Game) Location(int iMana, params int[] iCompleted)
	{
		// Reset comes first so objects and statics from an earlier test or loop pass don't leak
		// in. Mana and counts are written before any scene object is added.
		Stage.Reset();
		s_SaveData.CreateNewProfile("Anna");
		s_Player.saveData.data[0].mana = iMana;
		// One count per build button. The asserts expect count n to offer buildingTargets[n] at
		// prices[n], with 2 meaning both buildings are done.
		s_Player.saveData.data[0].buildings[0].completed = iCompleted;
		s_Game.buildingMode = true;
		Stage.Common();
		Stage.Add<s_Audio>("Audio");
		Stage.Add<s_Location>("Location");
		s_Game _game = Stage.Add<s_Game>("Game");
		s_Message _msg = Stage.Message();
		s_BuildingScreen _bs = Stage.Add<s_BuildingScreen>("BuildingScreen");
		_bs.obj = Stage.Go("obj", _bs, 0f, 0f, false);
		_bs.buildPanelObj = Stage.Go("buildPanel", _bs.obj.transform, 0f, -1f);
		_bs.manaPanelObj = Stage.Go("manaPanel", _bs.obj.transform, 0f, 4f);
		_bs.manaCaption = Stage.Add<s_Caption>("mana", _bs.manaPanelObj.transform);
		_bs.nextCaption = Stage.Add<s_Caption>("next", _bs.obj.transform);
		_bs.leftButton = Stage.Button("left", _bs.obj.transform, -8f, 0f, _bs, "LeftButtonClick");
		_bs.rightButton = Stage.Button("right", _bs.obj.transform, 8f, 0f, _bs, "RightButtonClick");
		_bs.buttonMenu = Stage.Button("menu", _bs.obj.transform, -6f, -4f, _bs, "MenuButtonClick");
		_bs.buttonContinue = Stage.Button("continue", _bs.obj.transform, 6f, -4f, _bs, "PlayButtonClick");
		for (int n = 1; n <= 3; n++)
		{
			// A row of n buttons is spaced 3 apart around the centre: n=3 gives x -3, 0 and 3, and
			// n=1 gives 0, which the position asserts rely on.
			for (int i = 0; i < n; i++) _bs.dummyBtnsPosition[n - 1].list[i] = Stage.Go("dummy", _bs, (i - (n - 1) / 2f) * 3f, 0f).transform;
		}
		(_bs.defaultPriceColor, _bs.naPriceColor) = (Color.white, new Color(1f, 0f, 0f));
		_bs.buildButtons = new s_BuildButton[3];
		for (int i = 0; i < 3; i++)
		{
			s_BuildButton _b = _bs.buildButtons[i] = Stage.Add<s_BuildButton>("build", _bs.buildPanelObj.transform);
			(_b.index, _b.buildingScreen, _b.target, _b.clickMessage, _b.overMessage) = (i, _bs, _b.gameObject, "Build", "PreviewUpdate");
			Stage.Box(_b, 1f, 1f);
			_b.iconRend = _b.gameObject.AddComponent<SpriteRenderer>();
			_b.pricePanelRend = Stage.Add<SpriteRenderer>("panel", _b);
			_b.priceTxt = Stage.Add<TMPro.TextMeshPro>("price", _b);
			(_b.prices, _b.icons) = (new[] { 2 + i, 4 + i }, new[] { new Sprite(), new Sprite() });
			_b.buildingTargets = new s_Building[2];
			for (int j = 0; j < 2; j++)
			{
				s_Building _building = _b.buildingTargets[j] = Stage.Add<s_Building>("building", null, 20f + i, j);
				_building.buildingObj = Stage.Go("house", _building, 0f, 0f, false);
				_building.previewRend = Stage.Add<SpriteRenderer>("preview", _building);
				_building.previewRend.gameObject.SetActive(false);
			}
		}
		return (_bs, _msg, _game);
	}

	[Fact]
	public void BuildingSpendsManaShowsTheBuildingSavesAndShowsTheScreenAgain()
	{
		// With mana 3, button 0 offers 2 and is affordable. Button 2, with count 1, offers 6 and
		// is disabled, and sits at x 3.
		var (_bs, _msg, _game) = Location(3, 0, 0, 1);
		s_BuildButton[] _buttons = _bs.buildButtons;
		Stage.Steps(12);
		Assert.False(_game.gameObject.activeSelf || s_Game.buildingMode);
		Assert.Equal(("3", new Vector3(0f, -1f, 0f)), (_bs.manaCaption.text, _bs.buildPanelObj.transform.localPosition));
		Assert.True(_buttons[2].buildingTargets[0].buildingObj.activeSelf);
		Assert.Equal(new Vector3(3f, -1f, 0f), _buttons[2].transform.position);
		Assert.Equal(("2", false, Color.white), (_buttons[0].priceTxt.text, _buttons[0].Disabled, _buttons[0].priceTxt.color));
		Assert.Equal(("6", true, _bs.naPriceColor), (_buttons[2].priceTxt.text, _buttons[2].Disabled, _buttons[2].priceTxt.color));
		Assert.Equal(2, _bs.GetLowestBuildingPrice());

		// the panels slide out, the building grows in, the screen comes back
		Stage.Click(-3f, -1f);
		// The click at (-3, -1) hits button 0. Its price is taken at once, so 3 - 2 leaves 1, and
		// input stays blocked while the screen animates.
		Assert.Equal((1, true), (s_Player.saveData.data[0].mana, s_Common.inputIsBlocked));
		Stage.Steps(11);
		Assert.True(_buttons[0].buildingTargets[0].buildingObj.activeSelf && !_bs.obj.activeSelf);
		Stage.Steps(22);
		Assert.True(_bs.obj.activeSelf);
		// Reading the file back checks that button 0's count went from 0 to 1 in the saved
		// profile.
		Assert.Equal(new[] { 1, 0, 1 }, s_SaveData.LoadProfileData(s_Player.saveData.fileName, true).data[0].buildings[0].completed);
		Assert.Equal(("1", "4", true), (_bs.manaCaption.text, _buttons[0].priceTxt.text, _buttons[0].Disabled));
		Stage.Steps(12);

		// a disabled one does nothing
		Stage.Click(3f, -1f);
		// (3, -1) is button 2 at price 6, so mana stays 1 and input stays free.
		Assert.Equal((1, false, true), (s_Player.saveData.data[0].mana, s_Common.inputIsBlocked, _bs.obj.activeSelf));

		// a hovered button shows its next building's preview, which fades after
		SpriteRenderer _preview = _buttons[1].buildingTargets[0].previewRend;
		// (0, -1) is over button 1, whose count is 0, so its first building previews. y 10 is over
		// no button.
		Host.mousePosition = new Vector3(0f, -1f, 0f);
		Stage.Steps(5);
		Assert.True(_preview.gameObject.activeSelf);
		Assert.Equal(0.5f * s_Const.buildPreview_intensity, _preview.color.a, 3);
		Host.mousePosition = new Vector3(0f, 10f, 0f);
		Stage.Steps(6);
		Assert.False(_preview.gameObject.activeSelf);
	}

	[Fact]
	public void ALocationCompletesAndItsScreenLeadsOnByItsRules()
	{
		// the last building completes the location
		var (_bs, _msg, _game) = Location(9, 2, 2, 1);
		Stage.Steps(12);
		Assert.Equal(new Vector3(0f, -1f, 0f), _bs.buildButtons[2].transform.position);
		Assert.Equal(6, _bs.GetLowestBuildingPrice());
		Stage.Click(0f, -1f);
		Stage.Steps(45);
		Assert.True(s_Player.saveData.data[0].locationsCompleted[0]);
		Assert.Equal(s_TextData.messages[(int)TMessageName.LocationComplete].text, _msg.caption.text);
		Assert.True(s_Common.inputIsBlocked && _msg.obj.activeSelf);
		// With nothing left to build, the lowest price is expected to be 99999.
		Assert.Equal(99999, _bs.GetLowestBuildingPrice());
		Assert.False(_bs.buildButtons[2].gameObject.activeSelf);

		// a done location whose flag was lost gets it back when its screen opens
		(_bs, _msg, _game) = Location(0, 2, 2, 2);
		Stage.Steps(12);
		Assert.True(s_Player.saveData.data[0].locationsCompleted[0] && _msg.obj.activeSelf);

		// the next location's caption: this one done, the next not, its first level not reached
		_bs.UpdateNextCaption();
		// With no level entries set, the caption names level 40. Once the first 40 entries hold 2,
		// it hides.
		Assert.Equal((true, "The next location opens at level 40"), (_bs.nextCaption.gameObject.activeSelf, _bs.nextCaption.text));
		for (int i = 0; i < 40; i++) s_Player.saveData.data[0].levels[i] = 2;
		_bs.UpdateNextCaption();
		Assert.False(_bs.nextCaption.gameObject.activeSelf);

		// the arrows, menu and continue change the scene through the fade and loading screen
		foreach (var (_x, _y, _opened, _credits, _scene) in new[] {
			(-8f, 0f, true, false, ""), (8f, 0f, false, false, ""), (8f, 0f, true, false, "Location_1"),
			(-6f, -4f, true, false, "MainMenu"), (6f, -4f, true, false, "Map"), (6f, -4f, true, true, "MainMenu") })
		{
			(_bs, _msg, _game) = Location(0, 0, 0, 0);
			// The passes are: left arrow; right arrow before this location is done; right arrow
			// after; menu; continue; and continue with exitToCredits set, which goes to MainMenu
			// instead of Map.
			s_Player.saveData.data[0].locationsCompleted[0] = _opened;
			for (int i = 0; i < 40; i++) s_Player.saveData.data[0].levels[i] = 2;
			s_Player.exitToCredits = _credits;
			// newScene is cleared so a scene from the previous pass cannot satisfy the check.
			s_Loading.newScene = string.Empty;
			Stage.Steps(12);
			Stage.Click(_x, _y);
			// Input is expected to be blocked exactly when a scene change starts.
			Assert.Equal(_scene != "", s_Common.inputIsBlocked);
			Stage.Steps(8);
			Assert.Equal(_scene, s_Loading.newScene);
			Assert.Equal(_scene.StartsWith("Location"), s_Game.buildingMode);
		}
		// This is reset so later tests don't start with exits routed to credits.
		s_Player.exitToCredits = false;
	}
}
