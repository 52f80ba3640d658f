/*
 * Wild cards are copies of the level-card prefab placed under this object, each opened, filled
 * from its card info and kept in cards in the order made.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The wild cards the player holds, one slot each.
/// </summary>
public class s_WildCards : MonoBehaviour {

	public List<s_LevelCard> cards = new List<s_LevelCard>();

	public void CreateCard(TCardInfo iInfo, int iIndex) {
		s_Prefabs _prefabs = FindObjectOfType<s_Prefabs>();
		GameObject _go = Instantiate(_prefabs.pLevelCard);
		_go.transform.parent = transform;
		// Slot i sits i wild-card offsets along local x, so slot 0 is at this object's origin.
		_go.transform.localPosition = new Vector3(iIndex * s_Const.wildCard_offset, 0f, 0f);

		s_LevelCard _card = _go.GetComponent<s_LevelCard>();
		_card.index = iIndex;
		_card.status = TCardStatus.Opened;
		_card.AssignCardInfo(iInfo);
		_card.CreateResources();
		cards.Add(_card);
	}
}
