using UnityEngine;

/// <summary>
/// The spider of a level that has one.
/// </summary>
public class s_Spider : MonoBehaviour {

	public static void LoadFromData(s_levelData iData) {
		// remove the one of an earlier load
		s_Spider _old = FindObjectOfType<s_Spider>();
		if (_old != null) {
			DestroyImmediate(_old.gameObject);
		}

		if (iData.spider) {
			s_Prefabs _prefabs = FindObjectOfType<s_Prefabs>();
			GameObject _go = Instantiate(_prefabs.spider.spider);
			_go.transform.parent = FindObjectOfType<s_Level>().tr;
		}
	}
}
