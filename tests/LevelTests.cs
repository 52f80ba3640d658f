using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	// a location scene as the inspector sets it; the prefabs sit under an inactive object
	static (s_Level, s_Game, AudioSource[]) Location()
	{
		U.Common();
		U.Add<s_Audio>("Audio");
		s_MusicAndAmbience _music = U.Add<s_MusicAndAmbience>("Music");
		_music.tracks = new[] { U.Add<AudioSource>("track0", _music), U.Add<AudioSource>("track1", _music) };
		s_Game _game = U.Add<s_Game>("Game");
		_game.sDeck = U.Add<s_Deck>("Deck", _game, -5f, -3f);
		_game.sWildCards = U.Add<s_WildCards>("Wild", _game, 3f, -3f);
		_game.sGui = U.Add<s_Gui>("Gui");
		_game.sGui.obj = U.Go("panel", _game.sGui, 0f, 0f, false);
		_game.sGui.moneyCaption = U.Add<s_Caption>("money", _game.sGui);
		_game.sGui.manaCaption = U.Add<s_Caption>("mana", _game.sGui);
		s_Prefabs _prefabs = U.Add<s_Prefabs>("Prefabs");
		GameObject _store = U.Go("store", _prefabs, 0f, 0f, false);
		_prefabs.pGroup = U.Go("group", _store.transform);
		_prefabs.pGroup.AddComponent<s_Group>();
		s_LevelCard _card = U.Add<s_LevelCard>("card", _store.transform);
		_card.faceRend = _card.gameObject.AddComponent<SpriteRenderer>();
		_card.freezedRend_front = U.Add<SpriteRenderer>("frost", _card);
		_card.freezedRend_back = U.Add<SpriteRenderer>("frostBack", _card);
		_card.webRend = U.Add<SpriteRenderer>("web", _card);
		_card.lightRend = U.Add<SpriteRenderer>("light", _card);
		_card.lightRend.color = new Color(1f, 1f, 1f, 0f);
		_card.numberTxt = U.Add<TMPro.TextMeshPro>("number", _card);
		_prefabs.pLevelCard = _card.gameObject;
		_prefabs.spider.spider = U.Add<s_Spider>("spider", _store.transform).gameObject;
		_prefabs.suitsSprites.suits = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
		s_Level _level = U.Add<s_Level>("Level");
		_level.tr = _level.transform;
		return (_level, _game, _music.tracks);
	}

	static s_LevelCard[][] Cards(s_Level iLevel)
	{
		return iLevel.tr.GetComponentsInChildren<s_Group>().Select(g => g.GetComponentsInChildren<s_LevelCard>()).ToArray();
	}

	// the level on screen, its start animations over
	static (s_Level, s_Game, s_LevelCard[], s_LevelCard[]) Started()
	{
		U.Reset();
		s_Player.New("Anna", string.Empty);
		s_Player.saveData.tutorial = false;
		var (_level, _game, _) = Location();
		_level.Load(0, 0);
		U.Steps(40);
		s_LevelCard[][] _cards = Cards(_level);
		return (_level, _game, _cards[0], _cards[1]);
	}

	[Fact]
	public void ALevelLoadsFromItsFileThenDealsItsCards()
	{
		foreach (bool _tutorial in new[] { false, true })
		{
			U.Reset();
			s_Player.New("Anna", string.Empty);
			s_Player.saveData.tutorial = _tutorial;
			s_Player.saveData.difficulty = _tutorial ? 2 : 0;
			TDifficultyData _d = s_Player.saveData.data[s_Player.saveData.difficulty];
			_d.upgrades[0] = _tutorial ? 0 : 1;
			_d.wildCards.AddRange(new[] { 3, 4, 5, 6, 7, 8, 9, 10 });
			var (_level, _game, _tracks) = Location();
			_level.Load(0, 0);

			Assert.Equal((20, 14, 1), (_level.cardsCount, _level.deckFixedCards[0].number, _level.deckFixedCards[0].suit));
			Assert.Equal(new[] { 0, 1, 1 }, _level.music);
			Assert.Single(_level.tr.GetComponentsInChildren<s_Spider>());
			s_LevelCard[][] _cards = Cards(_level);
			s_LevelCard[] _g0 = _cards[0], _g1 = _cards[1];
			Assert.Equal((4, 3), (_g0.Length, _g1.Length));
			Assert.Equal(new Vector3(-3.5f, 0.5f, -0.01f), _g0[1].transform.position);
			Assert.Equal((true, 1, 2, TCardKind.Key, 1), (_g0[0].cardInfo.freezed, _g0[1].cardInfo.locked, _g0[2].cardInfo.blocked, _g0[3].cardInfo.kind, _g0[3].money));
			Assert.Equal((TArmor.Suit0 | TArmor.Suit2, true, 2, true, 7, TCardKind.Wild), (_g1[0].cardInfo.armor, _g1[0].cardInfo.wrapped, _g1[0].mana, _g1[1].fixedCard, _g1[1].cardInfo.number, _g1[2].cardInfo.kind));
			Assert.Equal(new[] { _g0[1], _g0[2] }, _g0[0].blockLinks);
			Assert.Equal(new[] { _g0[3] }, _g0[2].blockLinks);

			// the first frame deals, fills the deck and starts the animations
			Host.Step(0.05f);
			s_LevelCard[] _table = _g0.Concat(_g1).ToArray();
			Assert.True(s_Common.inputIsBlocked);
			Assert.Equal(7, _level.startAnimCardsCount);
			Assert.Equal(new[] { TCardKind.Default, TCardKind.Default, TCardKind.Default, TCardKind.Key, TCardKind.Default, TCardKind.Default, TCardKind.Wild }, _table.Select(c => c.cardInfo.kind));
			Assert.Equal(new[] { true, false, false, false, false, false, false }, _table.Select(c => c.freezedRend_front.gameObject.activeSelf));
			Assert.All(_table, c => Assert.InRange(c.cardInfo.number, 2, 14));
			Assert.Equal(new[] { false, false, false, true, false, false, true }, _table.Select(c => c.Clickable && c.status == TCardStatus.Opened));
			Assert.Equal((150, 3), (_game.moneyMax, _game.manaMax));
			Assert.Equal(7, _game.sWildCards.cards.Count);
			Assert.Equal(new Vector3(3f + 6 * 0.6f, -3f, 0f), _game.sWildCards.cards[6].transform.position);
			Assert.True(_tracks[_tutorial ? 1 : 0].isPlaying);
			Assert.True(_game.sGui.obj.activeSelf);
			Assert.Equal(("100", "0/3"), (_game.sGui.moneyCaption.text, _game.sGui.manaCaption.text));
			s_LevelCard _top = _game.sDeck.GetTopCard();
			Assert.Equal(TCardStatus.Opened, _top.status);
			if (_tutorial)
			{
				// fixed cards and the fixed deck card keep their faces; difficulty 2 adds 13 to the deck
				Assert.Equal((7, 0), (_g1[1].cardInfo.number, _g1[1].cardInfo.suit));
				Assert.Equal((14, 1), (_top.cardInfo.number, _top.cardInfo.suit));
				Assert.Equal(25, _game.sDeck.GetDeckCards().Count);
			}
			else
			{
				Assert.Equal(7, _table.Select(c => (c.cardInfo.number, c.cardInfo.suit)).Distinct().Count());
				Assert.Equal(14, _game.sDeck.GetDeckCards().Count);
			}

			// the cards come home staggered, then the input is free
			int _frames = 0;
			while (s_Common.inputIsBlocked && _frames++ < 100) Host.Step(0.05f);
			Assert.InRange(_frames, 20, 99);
			Assert.All(_table.Concat(_game.sDeck.GetDeckCards()), c => Assert.False(c.isAnimating));
			Assert.Equal(new Vector3(-3.5f, 0.5f, -0.01f), _g0[1].transform.position);
		}
	}
}
