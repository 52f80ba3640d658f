using UnityEngine;

/// <summary>
/// A card's face and state: number 2..14 (14 the ace, 15 a joker), suit 0..3, its kind and what
/// holds it on the table.
/// </summary>
[System.Serializable]
public struct TCardInfo
{
	public int suit;
	public int number;
	public TCardKind kind;
	public bool freezed;
	public int blocked;
	public TArmor armor;
	public bool wrapped;
	public int locked;

	public TCardInfo(int iSuit, int iNumber) : this(iSuit, iNumber, TCardKind.Default) {
	}

	public TCardInfo(int iSuit, int iNumber, TCardKind iKind) {
		suit = iSuit;
		number = iNumber;
		kind = iKind;
		freezed = false;
		blocked = 0;
		armor = TArmor.None;
		wrapped = false;
		locked = 0;
	}
}
