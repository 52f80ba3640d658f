/*
 * Builds the closed deck from card infos and plays its opening animation. CreateCard instantiates
 * the level-card prefab found on s_Prefabs, places it closed at a small per-index offset and
 * appends it to cards, so the last entry is the deck's last card. StartAnim flies the deck cards
 * and the open top card in from a shared start offset, and frees input once no card of the table
 * or the deck is still animating.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The closed deck and its open top card.
/// </summary>
public class s_Deck : MonoBehaviour {

	public List<s_LevelCard> cards = new List<s_LevelCard>();
	public s_LevelCard topCard;
	// where the open card lies, from the deck
	public Vector3 topCardOffset = new Vector3(1.5f, 0f, 0f);
	public Vector3 cardOffset = new Vector3(0.01f, 0.01f, 0f);

	public void CreateCard(TCardInfo iInfo, int iIndex) {
		s_Prefabs _prefabs = FindObjectOfType<s_Prefabs>();
		GameObject _go = Instantiate(_prefabs.pLevelCard);
		_go.transform.parent = transform;
		_go.transform.localPosition = cardOffset * iIndex;

		s_LevelCard _card = _go.GetComponent<s_LevelCard>();
		_card.status = TCardStatus.Closed;
		_card.UpdateZ(iIndex);
		_card.AssignCardInfo(iInfo);
		_card.CreateResources();
		cards.Add(_card);
	}

	public List<s_LevelCard> GetDeckCards() {
		return cards;
	}

	public s_LevelCard GetLastDeckCard() {
		// An empty deck gives null, which callers must handle.
		return cards.Count > 0 ? cards[cards.Count - 1] : null;
	}

	public s_LevelCard GetTopCard() {
		return topCard;
	}

	public void StartAnim() {
		StartCoroutine(IStartAnim());
	}

	IEnumerator IStartAnim() {
		List<s_LevelCard> _cards = new List<s_LevelCard>(cards);
		if (topCard != null) {
			_cards.Add(topCard);
		}
		int _count = _cards.Count;
		for (int i = 0; i < _count; i++) {
			_cards[i].SaveStartPos();
			StartCoroutine(_cards[i].IStartAnimation(s_Const.startAnimDeckCardDelay * i / _count, s_Const.startAnimStartPosForDeckCards, s_Const.startAnimDeckCardSpeed));
		}

		// input is free once every card of the table and the deck is home
		s_LevelCard[] _all = s_Level.instance.tr.GetComponentsInChildren<s_LevelCard>();
		// The loop yields before its first check, and each card's coroutine has already set
		// isAnimating when it was started, so the wait can't end before the cards move.
		bool _animating = true;
		while (_animating) {
			yield return null;
			_animating = false;
			foreach (s_LevelCard _card in _all) {
				_animating |= _card.isAnimating;
			}
			foreach (s_LevelCard _card in _cards) {
				_animating |= _card.isAnimating;
			}
		}
		s_Common.inputIsBlocked = false;
	}
}
