using UnityEngine;

/// <summary>
/// The level's captions: the profile's money, and the mana collected of the level's.
/// </summary>
public class s_Gui : MonoBehaviour {

	public GameObject obj;
	public s_Caption moneyCaption;
	public s_Caption manaCaption;

	public void ShowGui() {
		obj.SetActive(true);
		moneyCaption.text = s_Player.saveData.data[s_Player.saveData.difficulty].money.ToString();
		manaCaption.text = string.Format("{0}/{1}", s_Game.instance.manaCollected, s_Game.instance.manaMax);
	}
}
