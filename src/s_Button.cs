using UnityEngine;

/// <summary>
/// A button: under the cursor it sends its over-message each frame and, on a click, its click
/// message to its target, unless it is disabled.
/// </summary>
public class s_Button : MonoBehaviour {

	public int template = 250;
	public s_Caption caption;
	public SpriteRenderer rend;
	public GameObject target;
	public string clickMessage = string.Empty;
	public string overMessage = string.Empty;

	bool disabled = false;

	public int Template {
		get {
			return template;
		}
	}

	public bool Disabled {
		get {
			return disabled;
		}
		set {
			disabled = value;
			// dimmed while disabled, also through the fades of the panel around
			if (rend != null) {
				rend.color = new Color(1f, 1f, 1f, disabled ? 0.5f : 1f);
				s_Alpha _alpha = GetComponentInParent<s_Alpha>();
				if (_alpha != null) {
					_alpha.SetStartAlpha(rend, rend.color.a);
				}
			}
		}
	}

	public void AssignTextData(txt_Button iData) {
		caption.AssignText(iData);
		transform.localScale = iData.buttonScale;
	}

	// moves the custom cursor; true when iPos is on iObj's collider
	public static bool UpdateCursor(Vector3 iPos, GameObject iObj = null) {
		if (s_Cursor.instance != null) {
			s_Cursor.instance.UpdatePosition(iPos);
		}
		if (iObj == null) {
			return false;
		}
		Collider2D _coll = iObj.GetComponent<Collider2D>();
		return _coll != null && _coll.OverlapPoint(iPos);
	}

	public virtual void Update() {
		if (s_Common.inputIsBlocked || !UpdateCursor(Camera.main.ScreenToWorldPoint(Input.mousePosition), gameObject)) {
			return;
		}
		SendToTarget(overMessage);
		if (!disabled && Input.GetButtonDown("Fire1")) {
			if (s_Audio.instance != null) {
				s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_button_click);
			}
			SendToTarget(clickMessage);
		}
	}

	void SendToTarget(string iMessage) {
		if (target != null && iMessage != string.Empty) {
			target.SendMessage(iMessage);
		}
	}
}
