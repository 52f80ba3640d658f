using UnityEngine;
using System.Collections;

/// <summary>
/// The scene's message box. While it is open it takes all the input; it reads a frame's input
/// after every Update of that frame, so the click that closes it goes nowhere else.
/// </summary>
public class s_Message : MonoBehaviour {

	// the open message; null when none
	public static s_Message instance;

	public GameObject obj;
	public s_Caption caption;
	// yes is shown only for a question; no closes every message
	public GameObject buttonYes;
	public GameObject buttonNo;

	public static void Show(TMessageName iName) {
		s_Message _message = FindObjectOfType<s_Message>();
		if (_message != null) {
			_message.Open(iName);
		}
	}

	void Open(TMessageName iName) {
		instance = this;
		caption.AssignText(s_TextData.messages[(int)iName]);
		buttonYes.SetActive(iName == TMessageName.DeleteProfile);
		obj.SetActive(true);
		s_Common.inputIsBlocked = true;
		if (s_Audio.instance != null) {
			s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_message_open);
		}
		StartCoroutine(IInput());
	}

	IEnumerator IInput() {
		bool _open = true;
		while (_open) {
			yield return null;
			Vector3 _pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			bool _click = Input.GetButtonDown("Fire1");
			if (_click && buttonYes.activeSelf && s_Button.UpdateCursor(_pos, buttonYes)) {
				_open = false;
				s_ChoosePlayer.instance.DoDeleteCurrent();
			} else if (Input.GetButtonDown("Cancel") || (_click && s_Button.UpdateCursor(_pos, buttonNo))) {
				_open = false;
			}
		}
		instance = null;
		obj.SetActive(false);
		s_Common.inputIsBlocked = false;
	}
}
