using System.Collections.Generic;

/// <summary>
/// A profile's progress on one difficulty.
/// </summary>
[System.Serializable]
public struct TDifficultyData
{
	public int money;
	public int mana;
	public int[] levels;
	public bool[] completed;
	public TMatchedGroups[] matchedCards;
	public TCompletedBuildings[] buildings;
	public float[] bonuses;
	public int[] upgrades;
	public List<int> wildCards;
	public float scroll;
	public int lastLevel;
	public int cardsUnlocked;
	public int cardsUnblocked;
	public int coinsCollected;
	public int cardsCollected;
	public int combo5count;
	public bool[] locationsCompleted;
}

// the matched cards of one level, group by group
[System.Serializable]
public struct TMatchedGroups
{
	public TMatchedCards[] groups;
}

[System.Serializable]
public struct TMatchedCards
{
	public bool[] cards;
}

// how many buildings of each build button are done in one location
[System.Serializable]
public struct TCompletedBuildings
{
	public int[] completed;
}
