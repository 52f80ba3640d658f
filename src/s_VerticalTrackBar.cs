using UnityEngine;

/// <summary>
/// The profile list's scroll bar: the thumb's height picks the first line shown.
/// </summary>
public class s_VerticalTrackBar : MonoBehaviour {

	public Transform thumb;
	// the thumb's local heights at the first and the last line
	public float top = 1f;
	public float bottom = -1f;

	public void Init() {
		SetThumb(0f);
		s_ChoosePlayer.instance.UpdatePageLines(0);
	}

	public void UpdateMouse(Vector2 iPoint) {
		if (Input.GetButton("Fire1")) {
			s_ChoosePlayer _cp = s_ChoosePlayer.instance;
			float _k = Mathf.Clamp01((top - (iPoint.y - transform.position.y)) / (top - bottom));
			int _lines = _cp.names.Count - _cp.count;
			int _line = Mathf.RoundToInt(_k * _lines);
			SetThumb(_k);
			_cp.UpdatePageLines(_line);
		}
	}

	void SetThumb(float iK) {
		thumb.localPosition = new Vector3(thumb.localPosition.x, top - (top - bottom) * iK, thumb.localPosition.z);
	}
}
