using UnityEngine;

/// <summary>
/// A level file as s_Level.Load reads it: groups of cards with their layout, and the deck.
/// </summary>
[System.Serializable]
public class s_levelData
{
	public int cardsCount;
	public int testLevel;
	public int[] music;
	public s_cardData[][] cards;
	public TCardInfo[] deckFixedCards;
	public bool spider;
}

[System.Serializable]
public class s_cardData
{
	public s_vectorData position, rotation, scale;
	public int z;
	public int money;
	public int mana;
	public TCardKind kind;
	public bool freezed;
	public int blocked;
	public TArmor armor;
	public bool wrapped;
	public int locked;
	public TCardStatus status;
	public bool forceRotated;
	public bool fixedCard;
	public int number;
	public int suit;
	// indexes in the group of the cards lying on this one
	public int[] blockLinksIndexes;
}

// Vector3 is not serializable, so the file keeps x, y, z
[System.Serializable]
public class s_vectorData
{
	public float x, y, z;

	public Vector3 vector {
		get {
			return new Vector3(x, y, z);
		}
	}
}
