using UnityEngine;
using System.Collections;

/// <summary>
/// The new-profile dialog. While it is open it takes all the input; it reads a frame's input
/// after every Update of that frame, so the key or click that closes it goes nowhere else.
/// </summary>
public class s_EnterName : MonoBehaviour {

	public GameObject obj;
	public s_Caption nameCaption;
	public GameObject buttonOk;

	string playerName = string.Empty;

	public void Open() {
		playerName = s_SaveData.GetDefaultPlayerName();
		nameCaption.text = playerName;
		obj.SetActive(true);
		s_Common.inputIsBlocked = true;
		StartCoroutine(IInput());
	}

	IEnumerator IInput() {
		bool _open = true;
		while (_open) {
			yield return null;
			foreach (char _c in Input.inputString) {
				if (_c == '\b') {
					if (playerName.Length > 0) {
						playerName = playerName.Substring(0, playerName.Length - 1);
					}
				} else if (_c == '\n' || _c == '\r') {
					_open = _open && !Ok();
				} else if (!char.IsControl(_c) && (s_Common.allRangeInputSymbols || char.IsLetterOrDigit(_c) || _c == ' ')) {
					playerName += _c;
				}
			}
			nameCaption.text = playerName;

			Vector3 _pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if (_open && Input.GetButtonDown("Fire1") && s_Button.UpdateCursor(_pos, buttonOk)) {
				_open = !Ok();
			}
			if (Input.GetButtonDown("Cancel")) {
				_open = false;
			}
		}
		obj.SetActive(false);
		s_Common.inputIsBlocked = false;
	}

	// an empty name is not taken
	bool Ok() {
		if (playerName.Trim() == string.Empty) {
			return false;
		}
		s_SaveData.CreateNewProfile(playerName);
		s_MainMenu.instance.SetWelcomeName(playerName);
		s_SaveData.LoadProfilesList();
		// the list stands as after a delete: nothing chosen, from the top
		s_ChoosePlayer _cp = s_ChoosePlayer.instance;
		_cp.GenerateProfilesList();
		_cp.chosenProfile = -1;
		_cp.sVertTb.Init();
		_cp.UpdateButtons();
		return true;
	}
}
