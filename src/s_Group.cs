using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One pile of table cards; later cards lie on earlier ones unless blockLinks say which.
/// </summary>
public class s_Group : MonoBehaviour {

	public List<s_LevelCard> cards = new List<s_LevelCard>();

	public void RecalculateClickableObjects(bool iInstant) {
		int _count = cards.Count;
		for (int i = 0; i < _count; i++) {
			s_LevelCard _card = cards[i];
			bool _covered = false;
			if (_card.blockLinks.Count > 0) {
				foreach (s_LevelCard _link in _card.blockLinks) {
					_covered |= _link != null && _link.gameObject.activeSelf && cards.Contains(_link);
				}
			} else {
				for (int j = i + 1; j < _count; j++) {
					_covered |= cards[j].gameObject.activeSelf;
				}
			}
			_card.Clickable = _card.gameObject.activeSelf && !_covered;

			// a closed card turns face up once nothing lies on it
			if (_card.Clickable && _card.status == TCardStatus.Closed && !_card.isRotating) {
				if (iInstant) {
					_card.status = TCardStatus.Opened;
					_card.UpdateCard();
				} else {
					StartCoroutine(ITurn(_card));
				}
			}
		}
	}

	public void RemoveCard(s_LevelCard iCard) {
		cards.Remove(iCard);
	}

	IEnumerator ITurn(s_LevelCard iCard) {
		iCard.isRotating = true;
		Transform _tr = iCard.transform;
		Vector3 _scale = iCard.startScale;
		float t = 0f;
		while (t < 1f) {
			t += Time.deltaTime * s_Const.cardRotateSpeed;
			if (t > 1f) {
				t = 1f;
			}
			// the face shows from the half turn
			if (t >= 0.5f && iCard.status == TCardStatus.Closed) {
				iCard.status = TCardStatus.Opened;
				iCard.UpdateCard();
			}
			_tr.localScale = new Vector3(_scale.x * System.Math.Abs(1f - 2f * t), _scale.y, _scale.z);
			yield return null;
		}
		iCard.isRotating = false;
	}
}
