using UnityEngine;

public class s_MainMenu : MonoBehaviour {

	public static s_MainMenu instance;

	// off while a dialog over the menu takes the input
	public bool updateInput = true;
	public s_Caption welcomeCaption;
	public s_EnterName sEnterName;

	void Awake() {
		instance = this;
	}

	void Update() {
		if (updateInput) {
			s_Button.UpdateCursor(Camera.main.ScreenToWorldPoint(Input.mousePosition));
		}
	}

	public void SetWelcomeName(string iName) {
		welcomeCaption.text = string.Format(s_TextData.mainMenu_welcome, iName);
	}
}
