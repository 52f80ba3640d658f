/*
 * Holds one card's info and status and shows them: UpdateCard draws the suit sprite and number
 * when opened, the back sprite otherwise, plus frost and web overlays. Callers change status or
 * the info's counters and then refresh through UpdateCard. Position animations run relative to
 * startPos, so SaveStartPos must be called first; IStartAnimation and IFinishAnim raise
 * isAnimating while they run, which s_Deck polls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One card: on the table, in the deck or in a wild slot.
/// </summary>
public class s_LevelCard : MonoBehaviour {

	public TCardInfo cardInfo;
	public TCardStatus status = TCardStatus.Closed;
	public int groupIndex, index, indexInGroup, money, mana, z;
	public bool fixedCard, forceRotated, isAnimating, isRotating, isTurnedOver;
	// the cards lying on this one
	public List<s_LevelCard> blockLinks = new List<s_LevelCard>();

	public SpriteRenderer faceRend, lightRend;
	public SpriteRenderer freezedRend_front, freezedRend_back, webRend;
	public TMPro.TextMeshPro numberTxt;
	public Sprite backSprite;
	// the size on the table, which hints and turns come back to
	public Vector3 startScale;

	bool clickable;
	Vector3 startPos;

	public bool Clickable {
		get {
			return clickable;
		}
		set {
			clickable = value;
		}
	}

	public void AssignCardInfo(TCardInfo iInfo) {
		// a fixed card keeps its own face while fixed cards are in force
		if (!fixedCard || (!s_Player.saveData.tutorial && !s_Common.fixedCardsAlways)) {
			cardInfo.number = iInfo.number;
			cardInfo.suit = iInfo.suit;
		}
		cardInfo.kind = iInfo.kind;
	}

	public void CreateResources() {
		UpdateCard();
	}

	// shows the card's info: its face or its back, frost and web
	public void UpdateCard() {
		bool _opened = status == TCardStatus.Opened;
		if (faceRend != null) {
			s_Prefabs _prefabs = FindObjectOfType<s_Prefabs>();
			// Suit indexes the suits sprite array directly, so it must stay within that array;
			// without s_Prefabs the back shows even when opened.
			faceRend.sprite = _opened && _prefabs != null ? _prefabs.suitsSprites.suits[cardInfo.suit] : backSprite;
		}
		if (numberTxt != null) {
			numberTxt.text = _opened ? cardInfo.number.ToString() : string.Empty;
		}
		if (freezedRend_front != null) {
			freezedRend_front.gameObject.SetActive(cardInfo.freezed);
			freezedRend_back.gameObject.SetActive(cardInfo.freezed);
		}
		if (webRend != null) {
			webRend.gameObject.SetActive(cardInfo.wrapped);
		}
	}

	public void UpdateZ(int iZ) {
		z = iZ;
		Vector3 _pos = transform.localPosition;
		// Only z changes, lowered by 0.01 per step: iZ 5 gives -0.05, below index 4's -0.04.
		transform.localPosition = new Vector3(_pos.x, _pos.y, -0.01f * iZ);
	}

	public void SaveStartPos() {
		startPos = transform.localPosition;
	}

	public void InitializeLevelCard() {
		startScale = transform.localScale;
		UpdateCard();
		s_Level.instance.startAnimCardsCount++;
	}

	public IEnumerator IStartAnimation(float iDelay, Vector3 iFrom) {
		return IStartAnimation(iDelay, iFrom, s_Const.startAnimCardSpeed);
	}

	public IEnumerator IStartAnimation(float iDelay, Vector3 iFrom, float iSpeed) {
		isAnimating = true;
		// The card jumps to the offset before the delay, then slides home linearly; at t 0.25 it
		// is still three quarters of iFrom away.
		transform.localPosition = startPos + iFrom;
		yield return new WaitForSeconds(iDelay);
		float t = 0f;
		while (t < 1f) {
			t += Time.deltaTime * iSpeed;
			if (t > 1f) {
				t = 1f;
			}
			transform.localPosition = startPos + iFrom * (1f - t);
			yield return null;
		}
		isAnimating = false;
	}

	// this deck card becomes the open top card
	public void OpenFromDeckInstant() {
		s_Deck _deck = s_Game.instance.sDeck;
		_deck.cards.Remove(this);
		_deck.topCard = this;
		status = TCardStatus.Opened;
		transform.localPosition = _deck.topCardOffset;
		UpdateCard();
	}

	public bool isAvaliable(bool iLocked) {
		// iLocked true ignores the lock counter; blocked must be zero or less and no armor bit may
		// remain.
		return gameObject.activeSelf && Clickable && status == TCardStatus.Opened && cardInfo.blocked <= 0 && !isArmored() && (iLocked || cardInfo.locked <= 0);
	}

	// the hint: a short pulse, lit with iLight
	public IEnumerator ISkipedAnim(bool iLight) {
		Vector3 _scale = startScale;
		float t = 0f;
		while (t < 1f) {
			t += Time.deltaTime * s_Const.cardLightOnSpeed;
			ShowPulse(_scale, t > 1f ? 1f : t, iLight);
			yield return null;
		}
		while (t > 0f) {
			t -= Time.deltaTime * s_Const.cardLightOutSpeed;
			ShowPulse(_scale, t < 0f ? 0f : t, iLight);
			yield return null;
		}
	}

	void ShowPulse(Vector3 iScale, float iK, bool iLight) {
		// Scale is always rebuilt from iScale, peaking 10% larger; iK 0.5 gives 1.05 times.
		transform.localScale = iScale * (1f + 0.1f * iK);
		if (iLight && lightRend != null) {
			lightRend.color = new Color(1f, 1f, 1f, iK);
		}
	}

	public IEnumerator IFinishAnim(float iDelay) {
		isAnimating = true;
		yield return new WaitForSeconds(iDelay);
		float t = 0f;
		while (t < 1f) {
			t += Time.deltaTime * s_Const.finishAnimCardSpeed;
			// Moves out towards startPos plus the level cards' start offset, the entry path
			// reversed, then hides the card.
			transform.localPosition = startPos + s_Const.startAnimStartPosForLevelCards * (t > 1f ? 1f : t);
			yield return null;
		}
		isAnimating = false;
		gameObject.SetActive(false);
	}

	public void UnBlock() {
		if (cardInfo.blocked > 0) {
			cardInfo.blocked--;
		}
		UpdateCard();
	}

	public void FreeArmor(int iSuit) {
		// Clears one suit bit: suit 2 clears 4, so Suit0|Suit2 (5) becomes Suit0 (1).
		cardInfo.armor &= ~(TArmor)(1 << iSuit);
		UpdateCard();
	}

	public bool isArmored() {
		return cardInfo.armor != TArmor.None;
	}

	public IEnumerator IWrap() {
		webRend.gameObject.SetActive(true);
		float t = 0f;
		while (t < 1f) {
			t += Time.deltaTime;
			webRend.color = new Color(1f, 1f, 1f, t > 1f ? 1f : t);
			yield return null;
		}
	}

	public void UnwrapWeb() {
		cardInfo.wrapped = false;
		UpdateCard();
	}

	// a wild card leaves the table for a wild slot
	public IEnumerator IMatchWildCard() {
		s_Level.instance.RemoveFromGroups(this);
		List<int> _wildCards = s_Player.saveData.data[s_Player.saveData.difficulty].wildCards;
		// The slot is added only below wildCardsMax; past that the number is dropped, yet the card
		// still leaves the table.
		if (_wildCards.Count < s_Const.wildCardsMax) {
			_wildCards.Add(cardInfo.number);
			s_Game.instance.sWildCards.CreateCard(new TCardInfo(0, cardInfo.number, TCardKind.Wild), s_Game.instance.sWildCards.cards.Count);
		}
		yield return null;

		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_card_matchWild);
		Vector3 _scale = transform.localScale;
		float t = 0f;
		while (t < 1f) {
			t += Time.deltaTime * s_Const.matchLevelCardSpeed;
			// Shrinks linearly towards matchLevelCardScale; with that at 0.5, t 0.5 gives 0.75 of
			// the size.
			float _k = 1f - (1f - s_Const.matchLevelCardScale) * (t > 1f ? 1f : t);
			transform.localScale = _scale * _k;
			yield return null;
		}
		gameObject.SetActive(false);
	}
}
