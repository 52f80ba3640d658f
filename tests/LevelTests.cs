/*
 * Builds a location scene by hand (audio, music tracks, game, deck, wild-card slots, GUI, prefabs
 * and the level) and checks a level from loading through play to its finish. Location wires these
 * objects together, Cards reads the dealt cards group by group, and Started loads level 0 of
 * location 0 with the tutorial off and lets the start animations run out. The first fact follows
 * loading and dealing with the tutorial off and then on. The second drives the level's queries,
 * hints, random numbers, undo snapshots, wild-card collection and finishing animation on those
 * dealt cards.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	// a location scene as the inspector sets it; the prefabs sit under an inactive object
	static (s_Level, s_Game, AudioSource[]) Location()
	{
		Stage.Common();
		Stage.Add<s_Audio>("Audio");
		s_MusicAndAmbience _music = Stage.Add<s_MusicAndAmbience>("Music");
		_music.tracks = new[] { Stage.Add<AudioSource>("track0", _music), Stage.Add<AudioSource>("track1", _music) };
		s_Game _game = Stage.Add<s_Game>("Game");
		_game.sDeck = Stage.Add<s_Deck>("Deck", _game, -5f, -3f);
		_game.sWildCards = Stage.Add<s_WildCards>("Wild", _game, 3f, -3f);
		_game.sGui = Stage.Add<s_Gui>("Gui");
		_game.sGui.obj = Stage.Go("panel", _game.sGui, 0f, 0f, false);
		_game.sGui.moneyCaption = Stage.Add<s_Caption>("money", _game.sGui);
		_game.sGui.manaCaption = Stage.Add<s_Caption>("mana", _game.sGui);
		s_Prefabs _prefabs = Stage.Add<s_Prefabs>("Prefabs");
		GameObject _store = Stage.Go("store", _prefabs, 0f, 0f, false);
		_prefabs.pGroup = Stage.Go("group", _store.transform);
		_prefabs.pGroup.AddComponent<s_Group>();
		s_LevelCard _card = Stage.Add<s_LevelCard>("card", _store.transform);
		_card.faceRend = _card.gameObject.AddComponent<SpriteRenderer>();
		_card.freezedRend_front = Stage.Add<SpriteRenderer>("frost", _card);
		_card.freezedRend_back = Stage.Add<SpriteRenderer>("frostBack", _card);
		_card.webRend = Stage.Add<SpriteRenderer>("web", _card);
		_card.lightRend = Stage.Add<SpriteRenderer>("light", _card);
		// The light sprite starts transparent, so a later hint can be read as an alpha above zero.
		_card.lightRend.color = new Color(1f, 1f, 1f, 0f);
		_card.numberTxt = Stage.Add<TMPro.TextMeshPro>("number", _card);
		_prefabs.pLevelCard = _card.gameObject;
		_prefabs.spider.spider = Stage.Add<s_Spider>("spider", _store.transform).gameObject;
		_prefabs.suitsSprites.suits = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
		s_Level _level = Stage.Add<s_Level>("Level");
		_level.tr = _level.transform;
		return (_level, _game, _music.tracks);
	}

	static s_LevelCard[][] Cards(s_Level iLevel)
	{
		// Each group's cards come in hierarchy order, so index i of a group matches the (group,
		// index) pairs that GetCard and the undo lists use.
		return iLevel.tr.GetComponentsInChildren<s_Group>().Select(g => g.GetComponentsInChildren<s_LevelCard>()).ToArray();
	}

	// the level on screen, its start animations over
	static (s_Level, s_Game, s_LevelCard[], s_LevelCard[]) Started()
	{
		Stage.Reset();
		s_Player.New("Anna", string.Empty);
		s_Player.saveData.tutorial = false;
		var (_level, _game, _) = Location();
		_level.Load(0, 0);
		// Forty steps let the start animations run out before the cards are read.
		Stage.Steps(40);
		s_LevelCard[][] _cards = Cards(_level);
		return (_level, _game, _cards[0], _cards[1]);
	}

	[Fact]
	public void ALevelLoadsFromItsFileThenDealsItsCards()
	{
		foreach (bool _tutorial in new[] { false, true })
		{
			Stage.Reset();
			s_Player.New("Anna", string.Empty);
			s_Player.saveData.tutorial = _tutorial;
			// The tutorial pass uses difficulty 2 with upgrade 0 at 0; the plain pass uses
			// difficulty 0 with upgrade 0 at 1.
			s_Player.saveData.difficulty = _tutorial ? 2 : 0;
			TDifficultyData _d = s_Player.saveData.data[s_Player.saveData.difficulty];
			_d.upgrades[0] = _tutorial ? 0 : 1;
			_d.wildCards.AddRange(new[] { 3, 4, 5, 6, 7, 8, 9, 10 });
			var (_level, _game, _tracks) = Location();
			_level.Load(0, 0);

			// Level 0 holds 20 cards, and its fixed deck card is a 14 of suit 1.
			Assert.Equal((20, 14, 1), (_level.cardsCount, _level.deckFixedCards[0].number, _level.deckFixedCards[0].suit));
			Assert.Equal(new[] { 0, 1, 1 }, _level.music);
			Assert.Single(_level.tr.GetComponentsInChildren<s_Spider>());
			s_LevelCard[][] _cards = Cards(_level);
			s_LevelCard[] _g0 = _cards[0], _g1 = _cards[1];
			Assert.Equal((4, 3), (_g0.Length, _g1.Length));
			Assert.Equal(new Vector3(-3.5f, 0.5f, -0.01f), _g0[1].transform.position);
			// Group 0 is a frozen card, a card locked once, a card blocked twice and a key worth 1
			// money. Card 0 blocks cards 1 and 2, and card 2 blocks card 3.
			Assert.Equal((true, 1, 2, TCardKind.Key, 1), (_g0[0].cardInfo.freezed, _g0[1].cardInfo.locked, _g0[2].cardInfo.blocked, _g0[3].cardInfo.kind, _g0[3].money));
			// Group 1 is a card armored on suits 0 and 2, wrapped and worth 2 mana; then a fixed
			// 7; then a wild card.
			Assert.Equal((TArmor.Suit0 | TArmor.Suit2, true, 2, true, 7, TCardKind.Wild), (_g1[0].cardInfo.armor, _g1[0].cardInfo.wrapped, _g1[0].mana, _g1[1].fixedCard, _g1[1].cardInfo.number, _g1[2].cardInfo.kind));
			Assert.Equal(new[] { _g0[1], _g0[2] }, _g0[0].blockLinks);
			Assert.Equal(new[] { _g0[3] }, _g0[2].blockLinks);

			// the first frame deals, fills the deck and starts the animations
			Host.Step(0.05f);
			s_LevelCard[] _table = _g0.Concat(_g1).ToArray();
			Assert.True(s_Common.inputIsBlocked);
			// Seven table cards animate in: four from group 0 and three from group 1.
			Assert.Equal(7, _level.startAnimCardsCount);
			Assert.Equal(new[] { TCardKind.Default, TCardKind.Default, TCardKind.Default, TCardKind.Key, TCardKind.Default, TCardKind.Default, TCardKind.Wild }, _table.Select(c => c.cardInfo.kind));
			Assert.Equal(new[] { true, false, false, false, false, false, false }, _table.Select(c => c.freezedRend_front.gameObject.activeSelf));
			Assert.All(_table, c => Assert.InRange(c.cardInfo.number, 2, 14));
			// Only the key and the wild card start both opened and clickable.
			Assert.Equal(new[] { false, false, false, true, false, false, true }, _table.Select(c => c.Clickable && c.status == TCardStatus.Opened));
			Assert.Equal((150, 3), (_game.moneyMax, _game.manaMax));
			Assert.Equal(7, _game.sWildCards.cards.Count);
			// Wild slots step 0.6 in x from the slot object at x 3, so the seventh card (index 6)
			// sits at 3 + 3.6 = 6.6.
			Assert.Equal(new Vector3(3f + 6 * 0.6f, -3f, 0f), _game.sWildCards.cards[6].transform.position);
			// The tutorial run starts track 1, the plain run track 0.
			Assert.True(_tracks[_tutorial ? 1 : 0].isPlaying);
			Assert.True(_game.sGui.obj.activeSelf);
			// Money shows its starting 100 against a cap of 150, and mana shows 0 of 3.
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
				// Without the tutorial, all seven table faces differ.
				Assert.Equal(7, _table.Select(c => (c.cardInfo.number, c.cardInfo.suit)).Distinct().Count());
				Assert.Equal(14, _game.sDeck.GetDeckCards().Count);
			}

			// the cards come home staggered, then the input is free
			int _frames = 0;
			while (s_Common.inputIsBlocked && _frames++ < 100) Host.Step(0.05f);
			// Each frame is 0.05 s, so input frees between 1 s and 4.95 s after the deal.
			Assert.InRange(_frames, 20, 99);
			Assert.All(_table.Concat(_game.sDeck.GetDeckCards()), c => Assert.False(c.isAnimating));
			Assert.Equal(new Vector3(-3.5f, 0.5f, -0.01f), _g0[1].transform.position);
		}
	}

	[Fact]
	public void ALevelAnswersItsCallsByItsRules()
	{
		var (_level, _game, _g0, _g1) = Started();
		// _a is group 0's key card and _b is group 1's wild card; every check below reuses them.
		s_LevelCard _a = _g0[3], _b = _g1[2], _top = _game.sDeck.GetTopCard();

		// hints: matches and wild cards, keys while a lock is free, fire and torches for each other
		(bool, bool, bool) Hints(TCardKind iA, int iNumberA, TCardKind iB, int iLockedA = 0)
		{
			(_a.cardInfo.kind, _a.cardInfo.number, _a.cardInfo.locked, _b.cardInfo.kind, _b.cardInfo.number) = (iA, iNumberA, iLockedA, iB, 3);
			// Hints sets _a's kind, number and locks and _b's kind, with _b's number fixed at 3.
			// It then runs the hint check and reads a highlight as a scale above 1 and the light
			// as _b's alpha. Ten steps let the hint settle before the next case.
			_level.CheckForSkipedMove();
			var _hints = (_a.transform.localScale.x > 1.0001f, _b.transform.localScale.x > 1.0001f, _b.lightRend.color.a > 0f);
			Stage.Steps(10);
			return _hints;
		}
		_top.cardInfo.number = 8;
		// A top card of 8 and _a at 9 match, so both cards grow and the wild card's light comes
		// on.
		Assert.Equal((true, true, true), Hints(TCardKind.Default, 9, TCardKind.Wild));
		// After two more checks one step apart and ten settling steps, the wild card is back at
		// scale 1.
		_level.CheckForSkipedMove(); Host.Step(0.1f); _level.CheckForSkipedMove(); Stage.Steps(10);
		Assert.Equal(1f, _b.transform.localScale.x);
		// With _a locked once and no match, only the key _b grows, and the light stays off.
		Assert.Equal((false, true, false), Hints(TCardKind.Default, 3, TCardKind.Key, 1));
		Assert.Equal((true, true, true), Hints(TCardKind.Fire, 3, TCardKind.Torch));
		Assert.Equal((false, false, false), Hints(TCardKind.Fire, 3, TCardKind.Key));
		// With no top card nothing is hinted, even the match and wild card that were hinted above.
		_game.sDeck.topCard = null;
		Assert.Equal((false, false, false), Hints(TCardKind.Default, 9, TCardKind.Wild));
		_game.sDeck.topCard = _top;

		// Numbers one apart match, and 14 and 2 match across the wrap, but 13 and 2 do not. A top
		// card of 15 matches 5.
		foreach (var (_n, _t, _match) in new[] { (7, 8, true), (8, 7, true), (7, 9, false), (14, 2, true), (2, 14, true), (13, 2, false), (5, 15, true) })
		{
			(_a.cardInfo.number, _top.cardInfo.number) = (_n, _t);
			Assert.Equal(_match, _game.CompareCards(_a, _top));
		}

		// counts and lists
		(_a.cardInfo.kind, _b.cardInfo.kind, _top.cardInfo.number) = (TCardKind.Key, TCardKind.Wild, 8);
		// Seven table cards are left. Locking _a moves it from the available keys to the locks.
		Assert.Equal((7, 1, 1, 0), (_level.GetLevelCardsLeft(), _level.GetLevelWildCardsCount(), _level.GetAvaliableKeys(), _level.GetAvaliableLocks()));
		_a.cardInfo.locked = 1;
		Assert.Equal((0, 1), (_level.GetAvaliableKeys(), _level.GetAvaliableLocks()));
		(_a.cardInfo.locked, _a.cardInfo.kind, _b.cardInfo.kind) = (0, TCardKind.Torch, TCardKind.Fire);
		Assert.Equal((1, 1), (_level.GetAvaliableTorches(), _level.GetAvaliableFireCards()));
		// Passing true drops _g0[0], the card loaded frozen. The simple lists keep only _g0[0] and
		// the fixed 7, _g1[1].
		Assert.Equal(new[] { _g0[0], _g0[1], _g0[2], _g1[0], _g1[1] }, _level.GetClosedLevelCards(false));
		Assert.Equal(new[] { _g0[1], _g0[2], _g1[0], _g1[1] }, _level.GetClosedLevelCards(true));
		Assert.Equal(new[] { _g0[0], _g1[1] }, _level.GetClosedSimpleLevelCards(false));
		Assert.Equal(new[] { _g1[1] }, _level.GetClosedSimpleLevelCards(true));
		Assert.Equal(new[] { _g0[1], _g0[2] }, _level.GetBlockedByThisCard(_a));
		(_a.cardInfo.kind, _b.cardInfo.kind) = (TCardKind.Default, TCardKind.Wild);
		// _a is the only opened simple card; excluding it leaves none, and the random pick returns
		// null.
		Assert.Equal(new[] { _a }, _level.GetOpenedSimpleCards(null));
		Assert.Empty(_level.GetOpenedSimpleCards(new List<s_LevelCard> { _a }));
		Assert.Null(_level.GetRandomOpenedSimpleCard(new List<s_LevelCard> { _a }));
		Assert.Equal(6, _level.GetAllSimpleCards().Count);
		// Shuffle candidates fall from 19 to 18 once the top card's number is 15.
		Assert.Equal(19, _level.GetCardsForShuffle().Count);
		_top.cardInfo.number = 15;
		Assert.Equal(18, _level.GetCardsForShuffle().Count);
		Assert.Equal(new[] { _b }, _level.GetOpenedWildCards());
		// GetCard returns null for an index or a group past the end.
		Assert.Equal((_a, null, null), (_level.GetCard(0, 3), _level.GetCard(0, 4), _level.GetCard(2, 0)));

		// a number next to an open simple card, wrapping past the ace and the 2
		foreach (var (_n, _expected) in new[] { (5, new[] { 4, 6 }), (14, new[] { 2, 13 }), (2, new[] { 3, 14 }) })
		{
			_a.cardInfo.number = _n;
			// Sixty draws collect the values seen; each is a neighbour of _a's number, and 14 and
			// 2 count as neighbours.
			Assert.Equal(_expected, Enumerable.Range(0, 60).Select(i => _level.GetRandomProperNum()).Distinct().OrderBy(n => n));
		}
		_a.cardInfo.kind = TCardKind.Key;
		// With no open simple card, draws fall anywhere from 2 to 14.
		Assert.All(Enumerable.Range(0, 60), i => Assert.InRange(_level.GetRandomProperNum(), 2, 14));

		// undo snapshots bring states back
		List<TUndoBlocked> _blocked = _level.GetBlockedCards();
		// The first entry is _g0[2] with its 2 blocks. Each UnBlockCards call removes one block
		// and stops at 0 (2, 1, 0, 0), and the snapshot puts 2 back.
		Assert.Equal((0, 2, 2), (_blocked[0].group, _blocked[0].index, _blocked[0].blocked));
		_level.UnBlockCards();
		Assert.Equal(1, _g0[2].cardInfo.blocked);
		_level.UnBlockCards();
		_level.UnBlockCards();
		Assert.Equal(0, _g0[2].cardInfo.blocked);
		_level.RestoreBlockedCards(_blocked);
		Assert.Equal(2, _g0[2].cardInfo.blocked);

		List<TUndoArmor> _armored = _level.GetArmoredCards();
		Assert.Equal((1, 0, TArmor.Suit0 | TArmor.Suit2), (_armored[0].group, _armored[0].index, _armored[0].armor));
		// FreeArmor(n) clears suit n's bit. 0 leaves Suit2, 1 changes nothing here, and 2 leaves
		// no armor, so the card drops out of the list.
		_level.FreeArmor(0);
		_level.FreeArmor(1);
		Assert.Equal(TArmor.Suit2, _g1[0].cardInfo.armor);
		_level.FreeArmor(2);
		Assert.Empty(_level.GetArmoredCards());
		_level.RestoreArmoredCards(_armored);
		Assert.Equal(TArmor.Suit0 | TArmor.Suit2, _g1[0].cardInfo.armor);

		List<TUndoWrappedCard> _wrapped = _level.GetWrappedCards();
		Assert.Equal((1, 0, true), (_wrapped[0].group, _wrapped[0].index, _wrapped[0].wrapped));
		_level.UnwrapAllCards();
		Assert.Equal((false, false), (_g1[0].cardInfo.wrapped, _g1[0].webRend.gameObject.activeSelf));
		_level.RestoreWrappedCards(_wrapped);
		// Restoring shows the web at full alpha at once, while WrapAllCards fades it in over the
		// following steps.
		Assert.Equal((true, true, 1f), (_g1[0].cardInfo.wrapped, _g1[0].webRend.gameObject.activeSelf, _g1[0].webRend.color.a));
		_level.WrapAllCards();
		Assert.True(_g1[0].webRend.color.a < 0.5f);
		Stage.Steps(10);
		Assert.Equal(1f, _g1[0].webRend.color.a);

		// opened wild cards go to the wild slots; the card under one turns
		_level.CollectAllOpenedWildCards();
		// Collecting takes _b out of group 1, leaving 2 cards. It stores _b's number 3 as
		// difficulty 0's only wild card and starts the card under it turning.
		Assert.Equal(2, _level.tr.GetComponentsInChildren<s_Group>()[1].cards.Count);
		Assert.Equal(new[] { 3 }, s_Player.saveData.data[0].wildCards);
		Assert.Equal(3, Assert.Single(_game.sWildCards.cards).cardInfo.number);
		Assert.True(_g1[1].Clickable && _g1[1].isRotating);
		Stage.Steps(10);
		Assert.Equal((false, TCardStatus.Opened), (_b.gameObject.activeSelf, _g1[1].status));

		// the finish sends each card off, a group's cards 0.35 s apart
		Vector3 _home = _g0[2].transform.position;
		_level.FinishLevelCardsAnim();
		Stage.Steps(5);
		// Five steps in, group 0's first card has flown up while its third is still at home;
		// thirty more steps empty the level.
		Assert.True(_g0[0].transform.position.y > 1.5f && _g0[2].transform.position == _home);
		Stage.Steps(30);
		Assert.Equal(0, _level.GetLevelCardsLeft());
	}
}
