/*
 * Builds a main menu and a credits panel by hand, then drives the credits through timed steps.
 * Open fills the roll with captions copied from the two stored caption objects, and the roll then
 * rises while lines near its edges fade. A second Open resets the roll without adding more lines.
 * Esc closes the panel only after OnShowEvent has been called, and the back button also closes it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CreditsTests
{
	[Fact]
	public void TheCreditsRollFadeAtTheEdgesAndCloseAfterTheOpenAnimation()
	{
		Stage.Reset();
		s_MainMenu _menu = Stage.Add<s_MainMenu>("Menu");
		s_Credits _credits = Stage.Add<s_Credits>("Credits");
		_credits.creditsObj = Stage.Go("roll", _credits);
		_credits.sTr = _credits.creditsObj.transform;
		GameObject _store = Stage.Go("store", null, 0f, 0f, false);
		_credits.pTitle = Stage.Add<s_Caption>("title", _store.transform).gameObject;
		_credits.pName = Stage.Add<s_Caption>("name", _store.transform).gameObject;
		_credits.anim = _credits.gameObject.AddComponent<Animation>();
		_credits.buttonBack = Stage.Button("back", _credits, 5f, -4f, _credits, "Close");
		_credits.gameObject.SetActive(false);
		Host.Step(0.1f);

		// one caption a title and a name, down the roll
		_credits.Open();
		s_Caption[] _lines = _credits.sTr.GetComponentsInChildren<s_Caption>();
		Assert.Equal(new[] { "Made by", "Example Team", "Published by", "ExampleCompany", "Thanks for playing" }, _lines.Select(c => c.text));
		Assert.Equal(new[] { -0.1f, -0.6f, -1.7f, -2.2f, -2.7f }, _lines.Select(c => (float)System.Math.Round(c.transform.localPosition.y, 2)));
		Assert.Equal(("credits_open", "Back", false), (_credits.anim.playing, _credits.buttonBack.caption.text, _menu.updateInput));

		// the roll rises; lines fade over one unit past minY and maxY
		Host.Step(0.1f);
		// After 0.1 s the top line is fully shown, the second is half faded and the third is still
		// invisible.
		Assert.Equal(new[] { 1f, 0.5f, 0f }, _lines.Take(3).Select(c => (float)System.Math.Round(c.color.a, 2)));
		Host.Step(4.4f);
		Assert.Equal(new[] { 0.6f, 1f }, _lines.Take(2).Select(c => (float)System.Math.Round(c.color.a, 2)));
		_credits.Open();
		// Reopening adds no captions and puts the roll back at height 0; after 14 s more it has
		// risen to 1.
		Assert.Equal(5, _credits.sTr.GetComponentsInChildren<s_Caption>().Length);
		Assert.Equal(0f, _credits.sTr.localPosition.y);
		Host.Step(14f);
		Assert.Equal(1f, _credits.sTr.localPosition.y);

		// Esc only once the open animation is over
		Stage.Click(0f, 0f, "Cancel");
		Assert.True(_credits.gameObject.activeSelf);
		_credits.OnShowEvent();
		Stage.Click(0f, 0f, "Cancel");
		Assert.Equal((false, false, true), (_credits.gameObject.activeSelf, _credits.creditsObj.activeSelf, _menu.updateInput));

		_credits.Open();
		Stage.Click(5f, -4f);
		Assert.False(_credits.gameObject.activeSelf);
	}
}
