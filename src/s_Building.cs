using UnityEngine;
using System.Collections;

/// <summary>
/// One building of a location, shown once built.
/// </summary>
public class s_Building : MonoBehaviour {

	public bool builded = false;
	public GameObject buildingObj;
	public SpriteRenderer previewRend;

	public void Build() {
		StartCoroutine(IBuild());
	}

	IEnumerator IBuild() {
		buildingObj.SetActive(true);
		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_build_0);

		// the building grows in
		Transform _tr = buildingObj.transform;
		Vector3 _scale = _tr.localScale;
		float t = 0f;
		while (t < 1f) {
			t += Time.deltaTime * s_Const.buildEffect_speed;
			_tr.localScale = _scale * (t > 1f ? 1f : t);
			yield return null;
		}

		s_BuildingScreen.instance.SaveAllBuildings();
		// the screen's IShow checks for a completed location once input is free
		s_BuildingScreen.instance.Show();
	}
}
