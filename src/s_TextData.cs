/*
 * Holds the game's displayed strings as static fields that captions and buttons read. The messages
 * array is indexed by TMessageName cast to int, so its entries must keep that enum's order and
 * count.
 */
using System.Collections.Generic;

/// <summary>
/// The game's texts, in English.
/// </summary>
public static class s_TextData {

	public static string loading = "Loading";
	public static string player = "Player";
	/// <summary>
	/// {0} receives the profile name through s_MainMenu.SetWelcomeName.
	/// </summary>
	public static string mainMenu_welcome = "Welcome, {0}!";

	// building screen
	public static txt_Button bs_buttonContinue = new txt_Button { text = "Continue" };
	public static txt_Button bs_buttonMenu = new txt_Button { text = "Menu" };
	/// <summary>
	/// The {0} placeholder is left for a caller to format in.
	/// </summary>
	public static txt_Text bs_nextLocation = new txt_Text { text = "The next location opens at level {0}" };

	// choose player
	public static txt_Text choosePlayer_title = new txt_Text { text = "Choose a player", fontSize = 16f };
	public static txt_Button choosePlayer_buttonChoose = new txt_Button { text = "Choose" };
	public static txt_Button choosePlayer_buttonCreate = new txt_Button { text = "Create" };
	public static txt_Button choosePlayer_buttonDelete = new txt_Button { text = "Delete" };

	// credits
	public static txt_Button credits_buttonClose = new txt_Button { text = "Back" };
	/// <summary>
	/// Each entry pairs a heading with the lines listed under it.
	/// </summary>
	public static List<txt_Credit> credits = new List<txt_Credit> {
		new txt_Credit { title = "Made by", names = new List<string> { "Example Team" } },
		new txt_Credit { title = "Published by", names = new List<string> { "ExampleCompany", "Thanks for playing" } }
	};

	// messages, in the order of TMessageName
	public static txt_Message[] messages = {
		new txt_Message { text = "Create a profile to play." },
		new txt_Message { text = "There can be no more than 15 profiles. Delete one first." },
		new txt_Message { text = "Delete this profile?" },
		new txt_Message { text = "The profile could not be read." },
		new txt_Message { text = "The profile was not found." },
		new txt_Message { text = "Every building of this location is built!" }
	};
}
