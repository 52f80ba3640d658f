using UnityEngine;

public class s_Game : MonoBehaviour {

	public static s_Game instance;
	// open the location on its building screen
	public static bool buildingMode = false;

	public s_Deck sDeck;
	public s_Gui sGui;
	public s_WildCards sWildCards;

	public int moneyMax, manaMax, moneyCollected, manaCollected;

	void Awake() {
		instance = this;
	}

	// one apart, the ace and the 2 too; a joker on top takes every card
	public bool CompareCards(s_LevelCard iCard, s_LevelCard iTopCard) {
		if (iTopCard.cardInfo.number == 15) {
			return true;
		}
		int _diff = Mathf.Abs(iCard.cardInfo.number - iTopCard.cardInfo.number);
		return _diff == 1 || _diff == 12;
	}
}
