using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the profile's new awards one at a time; it sits on the new-award prefab, which goes
/// after showTime.
/// </summary>
public class s_Awards : MonoBehaviour {

	public float showTime = 3f;

	// earned and not yet shown: 1; shown: 2
	public static void CheckForNewAwards() {
		if (s_Common.isNewAwardNow || s_CommonPrefabs.instance == null) {
			return;
		}
		int[] _awards = s_Player.saveData.awards;
		for (int i = 0; i < _awards.Length; i++) {
			if (_awards[i] == 1) {
				_awards[i] = 2;
				s_Common.isNewAwardNow = true;
				Instantiate(s_CommonPrefabs.instance.pNewAward, s_Const.newAwardPosition, Quaternion.identity);
				return;
			}
		}
	}

	IEnumerator Start() {
		yield return new WaitForSeconds(showTime);
		Destroy(gameObject);
		s_Common.isNewAwardNow = false;
		CheckForNewAwards();
	}
}
