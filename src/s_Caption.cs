using UnityEngine;

/// <summary>
/// A text that takes its content and size from s_TextData.
/// </summary>
public class s_Caption : TMPro.TextMeshPro {

	public void AssignText(txt_Text iText) {
		text = iText.text;
		fontSize = iText.fontSize;
	}

	public void AssignText(txt_Text iText, string iString) {
		AssignText(iText);
		text = iString;
	}
}
