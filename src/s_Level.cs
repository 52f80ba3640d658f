using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;

public class s_Level : MonoBehaviour {

	public static s_Level instance;
	public int level;
	public int[] music = new int[] {0, 0, 1};
	public Transform tr;
	public int cardsCount = 52;
	public List<TCardInfo> randomCardsInfo = new List<TCardInfo>();
	public int startAnimCardsCount;
	public TCardInfo[] deckFixedCards;
	public string fileName = string.Empty;

	// one structure for every group
	private s_Group[] groups;

	void Start() {
		instance = this;

		// block input only for once
		s_Common.inputIsBlocked = true;

		InitializeGameMusic ();

		tr = transform;
		GenerateCards();
		RecalculateClickableObjects(true);

		s_Game.instance.sDeck.StartAnim ();

		// show gui after level load
		s_Game.instance.sGui.ShowGui ();
	}

	/// <summary>
	/// Fills randomCardsInfo with up to iCount cards drawn from shuffled 52-card sets.
	/// GetFixedLevelCards reads groups[].cards, so groups must be assigned before this runs.
	/// </summary>
	private void InitializeRandomCardsInfo(int iCount){
		// The whole set of random cards
		var _cardList = new List<TCardInfo>();
		int _suit = 0;
		int _num = 2;
		// Builds one card per suit and rank: the suit cycles 0..3 and the number steps up after
		// every fourth card, so the 52 cards cover numbers 2 to 14 in all four suits.
		for (int i = 0; i < 52; i++) {
			_cardList.Add(new TCardInfo(_suit, _num));
			_suit++;
			if (_suit > 3) {
				_suit = 0;
				_num++;
				// This reset never fires within the loop, because 52 cards reach number 14 on the
				// last suit and the loop ends before _num can pass 14.
				if (_num > 14) {
					_num = 0;
				}
			}
		}
		// get the fixed cards that listed on scene map
		List<TCardInfo> _FixedCardList = GetFixedLevelCards();
		randomCardsInfo.Clear();
		F.Shuffle (ref _cardList);

		int _index = 0;
		for (int i = 0; i < iCount; i++) {
			// Fixed cards are skipped only in the tutorial or when fixedCardsAlways is set, so the
			// random pool then holds no duplicates of cards placed by the layout. Skipped cards
			// still advance _index, so randomCardsInfo can end up shorter than iCount.
			if(!IsInList(_cardList[_index],_FixedCardList) || (!s_Player.saveData.tutorial && !s_Common.fixedCardsAlways)){
				randomCardsInfo.Add (_cardList[_index]);
			}
			_index++;

			// After one full pass the deck is reshuffled and the fixed list is cleared, so a
			// second pass through the 52 cards can repeat fixed cards and everything else.
			if(_index >= 52) {
				_index = 0;
				// reshuffle
				F.Shuffle (ref _cardList);
				_FixedCardList.Clear ();
			}
		}
	}

	private void GenerateCards(){

		// if player normal mode
		if(s_Player.saveData.difficulty == 2) {
			// increase cards count on the scene
			int _deckIncrease = cardsCount - getInitialLevelCardsCount();
			cardsCount += _deckIncrease;
		}

		// add extra cards by upgrade
		cardsCount += (int)s_Player.GetUpgradeValue(0);

		groups = tr.GetComponentsInChildren<s_Group>();
		int _groupsCount = groups.Length;
		// Must run after groups is set. The cards lists still hold the previous contents here,
		// because they are cleared only in the loop below.
		InitializeRandomCardsInfo(cardsCount);

		// Inject card info
		int _cardInfoIndex = 0;
			int _cardsCount = 0;
			for(int i = 0; i < _groupsCount; i++) {

				// reset all cards from group
				groups[i].cards.Clear();

				// iterate all levelcards from group and put in array
				s_LevelCard[] _groupLevelCards = groups[i].GetComponentsInChildren<s_LevelCard>();
				int _groupCardCount = _groupLevelCards.Length;

				//InitializeMatchedCardGroup
				s_Player.InitializeMatchedCardGroup(level,_groupsCount,i,_groupCardCount);

				for(int j = 0; j < _groupCardCount; ++j) {
					_cardsCount++;
					// add card in array
					groups[i].cards.Add( _groupLevelCards[j] );

					// reset index
					if(_cardInfoIndex > randomCardsInfo.Count - 1) {
						_cardInfoIndex = 0;
					}

				if(groups[i].cards[j].cardInfo.freezed){
					groups[i].cards[j].freezedRend_front.gameObject.SetActive(true);
					groups[i].cards[j].freezedRend_back.gameObject.SetActive(true);
				}else{
					groups[i].cards[j].freezedRend_front.gameObject.SetActive(false);
					groups[i].cards[j].freezedRend_back.gameObject.SetActive(false);
				}
				
				// TCardInfo is copied out, changed and written back. The copy is needed because
				// the list indexer returns a value, and it keeps the layout's kind on the dealt
				// card.
				var _cardInfo = randomCardsInfo[_cardInfoIndex];
				_cardInfo.kind = groups[i].cards[j].cardInfo.kind;
				randomCardsInfo[_cardInfoIndex] = _cardInfo;

					// keep clickables
					groups[i].cards[j].Clickable = (j == _groupCardCount - 1);

					// inject card info
					groups[i].cards[j].groupIndex = i;
					groups[i].cards[j].index = (_groupCardCount - j - 1);
					groups[i].cards[j].indexInGroup = j;
					groups[i].cards[j].AssignCardInfo( randomCardsInfo[_cardInfoIndex] );
					groups[i].cards[j].CreateResources();

					// inject mana and money
					s_Game.instance.moneyMax += groups[i].cards[j].money * s_Const.bonusCoins;
					s_Game.instance.manaMax += groups[i].cards[j].mana;

					// Coins and mana from cards already matched in a saved run are counted as
					// collected, so the totals resume where the player left off.
					if(s_Player.ThisCardWasMatched(level, i, groups[i].cards[j].index)) {
						s_Game.instance.moneyCollected += groups[i].cards[j].money * s_Const.bonusCoins;
						s_Game.instance.manaCollected += groups[i].cards[j].mana;
					}

					_cardInfoIndex++;
				}// end card iteration

		} // end level in group iteration
		// show all cards with some animation
		for(int i = 0; i < _groupsCount; ++i) {
			for(int j = 0, jlen = groups[i].cards.Count; j < jlen; ++j) {
				// calculate the max delay 
				float _delay = ((float)startAnimCardsCount / _cardsCount) * s_Const.startAnimCardDelay;
				// save start pos
				groups[i].cards[j].SaveStartPos();
				groups[i].cards[j].InitializeLevelCard();
				StartCoroutine(  groups[i].cards[j].IStartAnimation( _delay, s_Const.startAnimStartPosForLevelCards ) );
			}
		}

		// check if we need to add deck cards
		int _addCount = cardsCount - _cardInfoIndex;

		// if yes, add now
		if(_addCount > 0) {
			for(int i = 0; i < _addCount; ++i) {
				// reset index
				if(_cardInfoIndex > randomCardsInfo.Count - 1) {
					_cardInfoIndex = 0;
				}
				s_Game.instance.sDeck.CreateCard(randomCardsInfo[_cardInfoIndex], i);
				
				_cardInfoIndex++;
			}

			// if we a re have tutorial or we need to force fixed cards
			if(s_Player.saveData.tutorial || s_Common.fixedCardsAlways) {
				// put extra info
				if(deckFixedCards != null) {

					int _deckFixedCardsCount = deckFixedCards.Length;
					// don't ever replace more than we need
					if(_deckFixedCardsCount > _addCount) {
						// Caps the count so the index _addCount - i - 1 never goes below zero.
						_deckFixedCardsCount = _addCount;
					}

					List<s_LevelCard> _deckLevelCards = s_Game.instance.sDeck.GetDeckCards();
					for(int i = 0; i < _deckFixedCardsCount; i++) {
						// steal nums
						_deckLevelCards[_addCount - i - 1].cardInfo.number = deckFixedCards[i].number;
						_deckLevelCards[_addCount - i - 1].cardInfo.suit = deckFixedCards[i].suit;


						// update card on scene
						_deckLevelCards[_addCount - i - 1].UpdateCard();
					}
				}
			}

			// open the last deck card instantly
			s_LevelCard _lastDeckCard = s_Game.instance.sDeck.GetLastDeckCard();
			if(_lastDeckCard != null) {
				_lastDeckCard.OpenFromDeckInstant();
			}
		}



		// WildCards
		int _addCountWild = s_Player.saveData.data[s_Player.saveData.difficulty].wildCards.Count;
		for(int i = 0; i < _addCountWild; i++) {
			// At most wildCardsMax wild slots are created, even if the save data holds more.
			if(i < s_Const.wildCardsMax) {
				int _num = s_Player.saveData.data[s_Player.saveData.difficulty].wildCards[i];
				s_Game.instance.sWildCards.CreateCard(new TCardInfo(0, _num, TCardKind.Wild), i);
			}
		}

	}

	// we need to know how many cards already have on the level
	private int getInitialLevelCardsCount() {
		int _currentCardsCount = 0;

		// grab all groups
		s_Group[] _groups = tr.GetComponentsInChildren<s_Group>();

		int _length = _groups.Length;
		for(int i = 0; i < _length; ++i) {
			s_LevelCard[] _levelCards = _groups[i].GetComponentsInChildren<s_LevelCard>();
			_currentCardsCount += _levelCards.Length;
		}

		return _currentCardsCount;
	}

	public void RecalculateClickableObjects(bool iInstant) { 
		int _groupMax = groups.Length;
		for(int i = 0; i < _groupMax; i++) {
			if(groups[i] != null) {
				groups[i].RecalculateClickableObjects(iInstant);
			}
		}
	}

	public void RemoveFromGroups(s_LevelCard iLevCard) {
		int _groupMax = groups.Length;
		for(int i = 0; i < _groupMax; i++) {
			if(groups[i] != null) {
				groups[i].RemoveCard(iLevCard);
			}
		}
	}

	/// <summary>
	/// Plays a hint animation on every available card that has a legal move against the deck's top
	/// card. Keys animate with false, while the other kinds use true. Nothing happens when there is
	/// no top card.
	/// </summary>
	public void CheckForSkipedMove() {
		// Check if we have Locks & Torches & fire
		int _lockLength = GetAvaliableLocks();
		int _torchLength = GetAvaliableTorches();
		int _fireLength = GetAvaliableFireCards();
		
		
		s_LevelCard _topCard = s_Game.instance.sDeck.GetTopCard();
		
		if(_topCard != null) {
			int _groupLength = groups.Length;
			for(int i = 0; i < _groupLength; i++) {
				int _cardLength = groups[i].cards.Count;
				
				for(int j = 0; j < _cardLength; j++) {
					// check
					s_LevelCard _card = groups[i].cards[j];
					
					// check main conditions
					if(_card != null && _card.isAvaliable(false)) {
						
						// first most simple test:
						// if we have match cards
						if(s_Game.instance.CompareCards(_card, _topCard)) {
							StartCoroutine( _card.ISkipedAnim(true) );
						}
						// if we have wild cards
						else if(_card.cardInfo.kind == TCardKind.Wild) {
							StartCoroutine( _card.ISkipedAnim(true) );
						}
						// if we have keys, then unlock 
						else if(_lockLength > 0 && _card.cardInfo.kind == TCardKind.Key) {
							StartCoroutine( _card.ISkipedAnim(false) );
						}
						// if we have torches, then fire cards can be used
						else if(_torchLength > 0 && _card.cardInfo.kind == TCardKind.Fire) {
							StartCoroutine( _card.ISkipedAnim(true) );
						}
						// if we have fire cards, then torches can be used
						else if(_fireLength > 0 && _card.cardInfo.kind == TCardKind.Torch) {
							StartCoroutine( _card.ISkipedAnim(true) );
						}
					}
					
				}
			}
		}
	}

	// get all cards prepared for spawn from location structure
	private List<TCardInfo> GetFixedLevelCards() {
		List<TCardInfo> _listFixedCard = new List<TCardInfo>();

		int _groupLength = groups.Length;
		for(int i = 0; i < _groupLength; ++i) {
			int _cardLength = groups[i].cards.Count;
			for(int j = 0; j < _cardLength; ++j) {
				// check for null objects
				s_LevelCard _card = groups[i].cards[j];
				if(_card != null) {
					// check for is fixed
					if(_card.fixedCard) {
						// add in list
						_listFixedCard.Add(_card.cardInfo);
					}
				}
			}
		}

		// check fixed deck
		if(deckFixedCards != null) {
			int _deckFixedCardsCount = deckFixedCards.Length;
			for(int i = 0; i < _deckFixedCardsCount; ++i) {
				// add in list
				_listFixedCard.Add(deckFixedCards[i]);
			}
		}

		return _listFixedCard;
	}

	/// <summary>
	/// Matches only on number and suit. Kind and the other flags are ignored.
	/// </summary>
	private bool IsInList(TCardInfo iElement, List<TCardInfo> iList) {
		// if we hace a list
		if(iList != null) {
			if(iList.Count > 0) {
				int _max = iList.Count;
				for(int i = 0; i < _max; ++i) {
					// check for same number
					if(iList[i].number == iElement.number) {
						// check for same suit
						if(iList[i].suit == iElement.suit) {
							return true;
						}
					}
				}
			}
		}

		return false;
	}

	public s_LevelCard GetCard(int iGroup, int iIndex) {
		s_LevelCard _st = null;

		// Returns null for an index out of range or a missing group. A negative index is not
		// guarded.
		if(groups.Length > iGroup && groups[iGroup] != null) {
			if(groups[iGroup].cards.Count > iIndex) {
				_st = groups[iGroup].cards[iIndex];
			}
		}
		
		return _st;
	}

	// return level cards left
	public int GetLevelCardsLeft() {
		int _cardsLeft = 0;

		// count group cards
		int _groupLength = groups.Length;
		for(int i = 0; i < _groupLength; ++i) {

			int _cardLength = groups[i].cards.Count;
			for(int j = 0; j < _cardLength; ++j) {
				
				// check for null objects
				s_LevelCard _card = groups[i].cards[j];
				if(_card != null && _card.gameObject.activeSelf) {
					_cardsLeft++;
				}
			}
		}

		return _cardsLeft;
	}

	public int GetLevelWildCardsCount() {
		int _Count = 0;

		// count group cards
		int _groupLength = groups.Length;
		for(int i = 0; i < _groupLength; ++i) {

			int _cardLength = groups[i].cards.Count;
			for(int j = 0; j < _cardLength; ++j) {
				
				// check for null objects
				s_LevelCard _card = groups[i].cards[j];
				if(_card != null && _card.gameObject.activeSelf && _card.cardInfo.kind == TCardKind.Wild) {
					_Count++;
				}
			}
		}
		
		return _Count;
	}

	public int GetAvaliableLocks() {
		int _count = 0;
		int _groupLength = groups.Length;
		for(int i = 0; i < _groupLength; ++i) {

			int _cardLength = groups[i].cards.Count;
			for(int j = 0; j < _cardLength; ++j) {

				s_LevelCard _card = groups[i].cards[j];
				if(_card.gameObject.activeSelf) {
					// check for locked 
					if(_card.isAvaliable(true) && _card.cardInfo.locked > 0) {
						++_count;
					}
				}
			}
		}

		return _count;
	}

	public int GetAvaliableKeys() {
		int _count = 0;
		int _groupLength = groups.Length;
		for(int i = 0; i < _groupLength; ++i) {
			
			int _cardLength = groups[i].cards.Count;
			for(int j = 0; j < _cardLength; ++j) {
				
				s_LevelCard _card = groups[i].cards[j];
				if(_card.gameObject.activeSelf) {
					// check for keys 
					if(_card.isAvaliable(false) && _card.cardInfo.kind == TCardKind.Key) {
						++_count;
					}
				}
			}
		}
		
		return _count;
	}

	public int GetAvaliableTorches() {
		int _count = 0;
		int _groupLength = groups.Length;
		for(int i = 0; i < _groupLength; ++i) {
			
			int _cardLength = groups[i].cards.Count;
			for(int j = 0; j < _cardLength; ++j) {
				
				s_LevelCard _card = groups[i].cards[j];
				if(_card.gameObject.activeSelf) {
					// check for torches 
					if(_card.isAvaliable(false) && _card.cardInfo.kind == TCardKind.Torch) {
						++_count;
					}
				}
			}
		}
		
		return _count;
	}

	public int GetAvaliableFireCards() {
		int _count = 0;
		int _groupLength = groups.Length;
		for(int i = 0; i < _groupLength; ++i) {
			
			int _cardLength = groups[i].cards.Count;
			for(int j = 0; j < _cardLength; ++j) {
				
				s_LevelCard _card = groups[i].cards[j];
				if(_card.gameObject.activeSelf) {
					// check for fire cards 
					if(_card.isAvaliable(false) && _card.cardInfo.kind == TCardKind.Fire) {
						++_count;
					}
				}
			}
		}
		
		return _count;
	}

	public List<s_LevelCard> GetClosedLevelCards(bool excludeFreezed) {
		// grab all closed cards
		List<s_LevelCard> _list = new List<s_LevelCard>();
		int _groupLength = groups.Length;
		for(int i = 0; i < _groupLength; ++i) {
			int _cardLength = groups[i].cards.Count;
			for(int j = 0; j < _cardLength; ++j) {
				s_LevelCard _card = groups[i].cards[j];

				// check for closed
				if(_card.status == TCardStatus.Closed && !_card.forceRotated && !_card.isAnimating && !_card.isRotating && !_card.isTurnedOver) {
					// check for any kind of freezing
					if(!_card.cardInfo.freezed || !excludeFreezed) {
						_list.Add(_card);
					}
				}
			}
		}

		return _list;
	}

	public List<s_LevelCard> GetClosedSimpleLevelCards(bool excludeFreezed) {
		// grab all closed cards
		List<s_LevelCard> _list = new List<s_LevelCard>();
		int _groupLength = groups.Length;
		for(int i = 0; i < _groupLength; ++i) {
			int _cardLength = groups[i].cards.Count;
			for(int j = 0; j < _cardLength; ++j) {
				s_LevelCard _card = groups[i].cards[j];
				// check for closed
				if(_card.status == TCardStatus.Closed && !_card.forceRotated && !_card.isAnimating && !_card.isRotating && !_card.isTurnedOver) {
					// check for any kind of freezing
					if(!_card.cardInfo.freezed || !excludeFreezed) {
						// Simple Cards
						if( (_card.cardInfo.kind == TCardKind.Default) && _card.cardInfo.locked <= 0 && _card.cardInfo.blocked <= 0 && !_card.isArmored()) {
							_list.Add(_card);
						}
					}
				}
			}
		}
		
		return _list;
	}

	// return list of cards previously blocked by iCard
	public List<s_LevelCard> GetBlockedByThisCard(s_LevelCard iCard) {
		List<s_LevelCard> _list = new List<s_LevelCard>();
		int _groupLength = groups.Length;
		for(int i = 0; i < _groupLength; ++i) {
			int _cardLength = groups[i].cards.Count;
			for(int j = 0; j < _cardLength; ++j) {
				s_LevelCard _card = groups[i].cards[j];

				// iterate card's blocklinks
				int _length = _card.blockLinks.Count;
				for(int k = 0; k < _length; ++k) {
					// check for link
					if(_card.blockLinks[k] == iCard) {
						// add card in list
						_list.Add(_card);
					}
				}
			}
		}

		return _list;
	}

	public void FinishLevelCardsAnim() {
		int _groupLength = groups.Length;
		for(int i = 0; i < _groupLength; ++i) {
			
			int _cardLength = groups[i].cards.Count;
			for(int j = 0; j < _cardLength; ++j) {
				
				groups[i].cards[j].SaveStartPos();
				// The delay grows by 0.35 s per position, so each group's cards leave one after
				// another. Card 3 starts after 1.05 s.
				StartCoroutine(groups[i].cards[j].IFinishAnim(j * 0.35f));
			}
		}
	}

	public void UnBlockCards() {
		int _groupLength = groups.Length;
		for(int i = 0; i < _groupLength; ++i) {
			int _cardLength = groups[i].cards.Count;
			for(int j = 0; j < _cardLength; ++j) {
				// check for null objects
				if(groups[i].cards[j] != null) {
					// unblock it
					groups[i].cards[j].UnBlock();
				}
			}
		}
	}

	public void FreeArmor(int iSuit) {
		int _groupLength = groups.Length;
		for(int i = 0; i < _groupLength; ++i) {
			int _cardLength = groups[i].cards.Count;
			for(int j = 0; j < _cardLength; ++j) {
				groups[i].cards[j].FreeArmor(iSuit);
			}
		}
	}

	public void WrapAllCards() {
		int _groupLength = groups.Length;
		for(int i = 0; i < _groupLength; ++i) {
			int _cardLength = groups[i].cards.Count;
			for(int j = 0; j < _cardLength; ++j) {
				if(groups[i].cards[j].cardInfo.wrapped) {
					StartCoroutine( groups[i].cards[j].IWrap() );
				}
			}
		}
	}

	public void UnwrapAllCards() {
		int _groupLength = groups.Length;
		for(int i = 0; i < _groupLength; ++i) {
			int _cardLength = groups[i].cards.Count;
			for(int j = 0; j < _cardLength; ++j) {
				groups[i].cards[j].UnwrapWeb();
			}
		}
	}

	public void CollectAllOpenedWildCards() {
		List<s_LevelCard> _wildCards = GetOpenedWildCards();
		int _length = _wildCards.Count;
		if(_length > 0) {
			for(int i = 0; i < _length; ++i) {
				StartCoroutine( _wildCards[i].IMatchWildCard() );
			}

			RecalculateClickableObjects(false);
		}
	}

	#region UNDO SECTION

	public List<TUndoBlocked> GetBlockedCards() {
		// list of blocked cards
		List<TUndoBlocked> _list = new List<TUndoBlocked>();
		int _groupLength = groups.Length;
		for(int i = 0; i < _groupLength; ++i) {
			int _cardLength = groups[i].cards.Count;
			for(int j = 0; j < _cardLength; ++j) {
				s_LevelCard _card = groups[i].cards[j];

				// if card blocked
				if(_card.cardInfo.blocked > 0) {
					// Cards are stored by group and card index, so RestoreBlockedCards needs the
					// same group order and card lists to be valid when it runs.
					_list.Add( new TUndoBlocked(i, j, _card.cardInfo.blocked) );
				}
			}
		}

		return _list;
	}
	public List<TUndoArmor> GetArmoredCards() {
		// list of armored cards
		List<TUndoArmor> _list = new List<TUndoArmor>();
		int _groupLength = groups.Length;
		for(int i = 0; i < _groupLength; ++i) {
			int _cardLength = groups[i].cards.Count;
			for(int j = 0; j < _cardLength; ++j) {
				s_LevelCard _card = groups[i].cards[j];
				
				// if card armored
				if(_card.isArmored()) {
					_list.Add( new TUndoArmor(i, j, _card.cardInfo.armor) );
				}
			}
		}
		
		return _list;
	}
	public List<TUndoWrappedCard> GetWrappedCards() {
		// list of wrapped cards
		List<TUndoWrappedCard> _list = new List<TUndoWrappedCard>();
		int _groupLength = groups.Length;
		for(int i = 0; i < _groupLength; ++i) {
			int _cardLength = groups[i].cards.Count;
			for(int j = 0; j < _cardLength; ++j) {
				s_LevelCard _card = groups[i].cards[j];
				
				// if card wrapped
				if(_card.cardInfo.wrapped) {
					_list.Add( new TUndoWrappedCard(i, j, _card.cardInfo.wrapped) );
				}
			}
		}
		
		return _list;
	}

	#endregion

	// return all opened simple cards
	public List<s_LevelCard> GetOpenedSimpleCards(List<s_LevelCard> exclusionList) {
		List<s_LevelCard> _list = new List<s_LevelCard>();
		// count group cards
		int _groupLength = groups.Length;
		for(int i = 0; i < _groupLength; ++i) {
			
			int _cardLength = groups[i].cards.Count;
			for(int j = 0; j < _cardLength; ++j) {
				
				s_LevelCard _card = groups[i].cards[j];
				if(_card.gameObject.activeSelf) {
					// check for available 
					if(_card.isAvaliable(false)) {
						// Sample Cards
						if( (_card.cardInfo.kind == TCardKind.Default) || (_card.cardInfo.kind == TCardKind.Axe) ) {
							_list.Add(_card);
						}
					}
				}
			}
		}

		// apply list filter
		if(exclusionList != null) {

			int _listCount = exclusionList.Count;
			for(int i = 0; i < _listCount; ++i) {
				// Remove takes out only the first match, but each card appears once in _list, so
				// that is enough.
				_list.Remove( exclusionList[i] );
			}
		}

		return _list;
	}

	public s_LevelCard GetRandomOpenedSimpleCard(List<s_LevelCard> exclusionList) {
		s_LevelCard _card = null;
		List<s_LevelCard> _list = GetOpenedSimpleCards(exclusionList);
		// if we have list
		if(_list.Count > 0) {
			F.Shuffle( ref _list );
			_card = _list[0];
		}
		return _card;
	}

	public List<s_LevelCard> GetAllSimpleCards() {
		List<s_LevelCard> _list = new List<s_LevelCard>();
		// count group cards
		int _groupLength = groups.Length;
		for(int i = 0; i < _groupLength; ++i) {
			
			int _cardLength = groups[i].cards.Count;
			for(int j = 0; j < _cardLength; ++j) {
				
				s_LevelCard _card = groups[i].cards[j];
				if(_card.gameObject.activeSelf) {
					// Sample Cards
					if( (_card.cardInfo.kind == TCardKind.Default) || (_card.cardInfo.kind == TCardKind.Axe) ) {
						_list.Add(_card);
					}
				}
			}
		}
		
		return _list;
	}
	public List<s_LevelCard> GetCardsForShuffle() {
		List<s_LevelCard> _list = GetAllSimpleCards();
		// add all deck cards
		_list.AddRange( s_Game.instance.sDeck.GetDeckCards() );
		s_LevelCard _topCard = s_Game.instance.sDeck.GetTopCard();
		// A top card numbered 15 is kept out of the shuffle.
		if(_topCard.cardInfo.number != 15) {
			_list.Add( _topCard );
		}
		return _list;
	}
	public List<s_LevelCard> GetOpenedWildCards() {
		List<s_LevelCard> _list = new List<s_LevelCard>();
		// count group cards
		int _groupLength = groups.Length;
		for(int i = 0; i < _groupLength; ++i) {
			
			int _cardLength = groups[i].cards.Count;
			for(int j = 0; j < _cardLength; ++j) {
				
				s_LevelCard _card = groups[i].cards[j];
				if(_card.gameObject.activeSelf) {
				// check for available 
				if(groups[i].cards[j].isAvaliable(true) && groups[i].cards[j].status == TCardStatus.Opened) {
					// Wild Cards
					if(groups[i].cards[j].cardInfo.kind == TCardKind.Wild) {
						_list.Add(_card);
					}
				}
				}
			}
		}
		
		return _list;
	}

	// return random int from 2 to 14, 14 - A
	public int GetRandomProperNum() {
		// init by random
		int _num = UnityEngine.Random.Range(2, 15);

		List<s_LevelCard> _list = GetOpenedSimpleCards(null);
		F.Shuffle(ref _list);
		
		// There is roughly an even chance of picking one above or one below a random open card.
		// The result wraps from 1 to 14 and from 15 to 2, so a value of 15 becomes 2.
		float _chance = UnityEngine.Random.Range(-1f, 1f);
		if(_list.Count > 0) {
			if(_chance >= 0f) {
				_num = _list[0].cardInfo.number + 1;
			} else {
				_num = _list[0].cardInfo.number - 1;
			}
		}

		// balance
		if(_num < 2) {
			_num = 14;
		}
		// balance 2
		else if(_num > 14) {
			_num = 2;
		}

		return _num;
	}

	public void RestoreBlockedCards(List<TUndoBlocked> iBlockedCards) {
		int _len = iBlockedCards.Count;
		for(int i = 0; i < _len; ++i) {
			int _groupIndex = iBlockedCards[i].group;
			int _cardIndex =  iBlockedCards[i].index;
			int _blocked =  iBlockedCards[i].blocked;

			// get the card
			if(groups[_groupIndex].cards.Count > _cardIndex && groups[_groupIndex].cards[_cardIndex] != null) {
				// restore blocked state
				groups[_groupIndex].cards[_cardIndex].cardInfo.blocked = _blocked;
				groups[_groupIndex].cards[_cardIndex].UpdateCard();
			}
		}
	}
	public void RestoreArmoredCards(List<TUndoArmor> iArmoredCards) {
		int _len = iArmoredCards.Count;
		for(int i = 0; i < _len; ++i) {
			int _groupIndex = iArmoredCards[i].group;
			int _cardIndex =  iArmoredCards[i].index;
			TArmor _armor =  iArmoredCards[i].armor;
			
			// get the card
			if(groups[_groupIndex].cards[_cardIndex] != null) {
				// restore armored state
				groups[_groupIndex].cards[_cardIndex].cardInfo.armor = _armor;
				groups[_groupIndex].cards[_cardIndex].UpdateCard();
			}
		}
	}
	public void RestoreWrappedCards(List<TUndoWrappedCard> iWrappedCards) {
		int _len = iWrappedCards.Count;
		for(int i = 0; i < _len; ++i) {
			int _groupIndex = iWrappedCards[i].group;
			int _cardIndex =  iWrappedCards[i].index;
			bool _wrapped =  iWrappedCards[i].wrapped;
			
			// get the card
			if(groups[_groupIndex].cards[_cardIndex] != null) {
				// restore wrapped state
				groups[_groupIndex].cards[_cardIndex].cardInfo.wrapped = _wrapped;
				// if wrapped, show wrap image
				if(groups[_groupIndex].cards[_cardIndex].cardInfo.wrapped) {
					if(groups[_groupIndex].cards[_cardIndex].webRend != null) {
						groups[_groupIndex].cards[_cardIndex].webRend.color = new Color(1f, 1f, 1f, 1f);
					}
				}
				groups[_groupIndex].cards[_cardIndex].UpdateCard();
			}
		}
	}

	private void InitializeGameMusic() {
		var _ma = s_MusicAndAmbience.instance;
		
		if(_ma != null) {
			_ma.StartPlaying();
		}
	}

	#region SAVE & LOAD SECTION

	public void Load(int iLocation, int iLevel) {
		// Get always from Level Directory under Resources folder
		string _resPath = string.Format("Locations/Location_{0}/{1}", iLocation, iLevel);

		TextAsset _tFile = Resources.Load(_resPath) as TextAsset;

		// The stream is closed on success and on failure alike. A missing file reads as empty and
		// fails below.
		Stream _stream = new MemoryStream(_tFile != null ? _tFile.bytes : new byte[0]);
		var _bFormatter = new BinaryFormatter();
		try {
			var _levelData = (s_levelData) _bFormatter.Deserialize(_stream);

			// load from given level data
			LoadFromData(_levelData);

			// save level number
			level = iLevel;

			// save level name
			fileName = Path.GetFileName(_resPath);
		} catch (System.Exception) {
			// level isn't found
			Debug.Log("error loading ''" + _resPath + "''");
		}
		_stream.Close();
	}
	#endregion

	private void LoadFromData(s_levelData iData) {
		int _mana = 0;
		int _money = 0;
		int _count = 0;
		int _lockedCount = 0;
		int _blockedCount = 0;
		// initial parameters
		cardsCount = iData.cardsCount;

		// outside play mode use dedicated test level variable
		if(!Application.isPlaying) {
			level = iData.testLevel;
		}

		// grab cached prefabs
		s_Prefabs _prefabs = FindObjectOfType<s_Prefabs>();

		// upload music for level
		if(iData.music != null) {
			int _lengthmusic = iData.music.Length;
			music = new int[_lengthmusic];
			for(int l = 0; l < _lengthmusic; ++l) {
				music[l] = iData.music[l];
			}
		}
		
		// remove all old groups
		DestroyAllGroups();

		s_Spider.LoadFromData(iData);

		int _groupLength = iData.cards.Length;
		for(int i = 0; i < _groupLength; ++i) {
			// instantiate group
			GameObject _groupGo = Instantiate(_prefabs.pGroup, new Vector3(0f, 0f, 0f), Quaternion.identity);
			Transform _ts = _groupGo.transform;
			_ts.name = "group_" + i;
			_ts.parent = tr;
			
			int _clength = iData.cards[i].Length;
			s_LevelCard[] _cards = new s_LevelCard[_clength];
			for(int j = 0; j < _clength; ++j) {
				// access to card
				s_cardData _card = iData.cards[i][j];
				
				// create card prefab
				GameObject _cardGo = Instantiate(_prefabs.pLevelCard, _card.position.vector, Quaternion.identity);
				Transform _ccts = _cardGo.transform;
				_ccts.name = "card";
				_ccts.eulerAngles = _card.rotation.vector;
				_ccts.localScale = _card.scale.vector;
				_ccts.parent = _ts;
				
				// get levelcard component
				_cards[j] = _cardGo.GetComponent<s_LevelCard>();
				// setup Z only
				_cards[j].UpdateZ( _card.z );
				_cards[j].money = _card.money;
				_cards[j].mana = _card.mana;
				_cards[j].cardInfo.kind = _card.kind;
				_cards[j].cardInfo.freezed = _card.freezed;
				_cards[j].cardInfo.blocked = _card.blocked;
				_cards[j].cardInfo.armor = _card.armor;
				_cards[j].cardInfo.wrapped = _card.wrapped;
				_cards[j].cardInfo.locked = _card.locked;
				_cards[j].status = _card.status;
				_cards[j].forceRotated = _card.forceRotated;
				_cards[j].fixedCard = _card.fixedCard;

				// check for fixed card
				if(_cards[j].fixedCard) {
					_cards[j].cardInfo.number = _card.number;
					_cards[j].cardInfo.suit = _card.suit;
				}
				
				_cards[j].UpdateCard();

				// sum tool mana
				_mana += _cards[j].mana;

				// sum tool money
				_money += _cards[j].money;

				if(_cards[j].cardInfo.locked >= 1) {
					++_lockedCount;
				}
				if(_cards[j].cardInfo.blocked >= 1) {
					++_blockedCount;
				}

				// count all cards
				++_count;
			}
			
			// populate initial data about fixed cards
			deckFixedCards = new TCardInfo[0];
			if(iData.deckFixedCards != null) {
				int _deckFixedLength = iData.deckFixedCards.Length;
				deckFixedCards = new TCardInfo[_deckFixedLength];
				for(int j = 0; j < _deckFixedLength; ++j) {
					deckFixedCards[j].number = iData.deckFixedCards[j].number;
					deckFixedCards[j].suit = iData.deckFixedCards[j].suit;
				}
			}


			// count cards one more time for blocklinks
			for(int j = 0; j < _clength; ++j) {
				// access to card
				s_cardData _card = iData.cards[i][j];
				
				// for blocklinks special care
				int _blockLinksLength = _card.blockLinksIndexes.Length;
				_cards[j].blockLinks.Clear();
				for(int k = 0; k < _blockLinksLength; ++k) {
					// get our card object
					_cards[j].blockLinks.Add( _cards[ _card.blockLinksIndexes[k] ] );
				}
			}

		}

		if(Application.isEditor) {
			print(string.Format("Level {0}: Mana = {1}, Money = {2}, Cards = {3}, Locked = {4}, Blocked = {5}", iData.testLevel, _mana, _money, _count, _lockedCount, _blockedCount));
		}
	}

	// destroy all group objects under the level
	private void DestroyAllGroups() {

		// find all direct child gameobjects
		List<GameObject> _Objs = new List<GameObject>();
		// Children are collected first because destroying while iterating the transform would
		// change the collection.
		foreach(Transform _t in tr) {
			if(_t.parent == tr) {
				_Objs.Add(_t.gameObject);
			}
		}

		// now remove them all
		foreach(GameObject _go in _Objs) {
			DestroyImmediate(_go);
		}
	}
}
