/*
 * Holds static tuning values shared by the game: fade, button and card animation speeds, prices,
 * upgrade values and position offsets. The fields are static but not readonly, so any code can
 * change them at runtime for every reader. s_Player.GetUpgradeValue reads upgrades as [kind,
 * level]. cardsSuitsPos has twelve rows of ten offsets; the first nine rows fill between two and
 * ten slots with offsets of ±0.55 horizontally and up to ±1.3 vertically, the rest of each row
 * being (0,0), and the last three rows are all (0,0).
 */
using UnityEngine;

public class s_Const{
	/// <summary>
	/// The path begins with a separator, so joining it with Path.Combine would discard the base
	/// folder; string concatenation keeps it.
	/// </summary>
	public static string appDataDir = "/ExampleCompany/Example Team/Dreamland Solitaire";
	public static string appWindowName = "Dreamland Solitaire";
	public static float fadeMiddle = 1.5f;
	//buttons
	public static float buttonsFadeOutSpeed = 2f;
	//awards
	public static Vector3 newAwardPosition = new Vector3(0f, -4.5f, 0f);
	//upgrades
	public static int wildCardsMax = 7;
	public static int comboStartsAt = 5;
	public static int bonusCoins = 75;
	public static int moveTime = 8;
	public static int wildCardPrice = 300;
	public static int jokerCardPrice = 600;
	/// <summary>
	/// Each row is an upgrade kind and each column an upgrade level, so GetUpgradeValue for kind 3
	/// at level 2 returns 15. The array is rectangular: a level above 4 throws
	/// IndexOutOfRangeException, and adding a level means adding a column to every row.
	/// </summary>
	public static float[,] upgrades = new float[,] {
		{      0f,         2f,    4f,       6f,        8f},//cards background
		{      1f,         2f,    3f,       4f,        5f},//joker
		{      3f,        15f,   20f,      25f,        0f},//retro card back
		{      1f,        10f,   15f,      20f,        0f},//center card 1
		{      0f,         1f,    2f,       0f,        0f},//center card 2
		{      0f,         0f,    0f,       0f,        0f},//cards back
		{      1f,         1f,    2f,       0f,        0f},//cards front
		{      0f,         0f,    0f,       0f,        0f},//wild sprite
		{      0f,         0f,    0f,       0f,        0f},//none
	    {  0.092f,      0.100f, 0.115f,       0f,        0f}//beta testers
	};//do not change! Corresponds to TUpgradesKind enum.
	//locations
	public static Vector2[,] cardsSuitsPos = new Vector2[,]{
		{ new Vector2( 0f, 1f), new Vector2( 0f, -1f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f) },
		{ new Vector2( 0f, 1f), new Vector2( 0f,  0f), new Vector2( 0f, -1f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f) },
		{ new Vector2(-0.55f,0.8f), new Vector2(0.55f, 0.8f), new Vector2(-0.55f,-0.8f), new Vector2(0.55f,-0.8f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f) },
		{ new Vector2(-0.55f,0.8f), new Vector2(0.55f, 0.8f), new Vector2(-0.55f,-0.8f), new Vector2(0.55f,-0.8f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f) },
		{ new Vector2(-0.55f,1f), new Vector2(0.55f, 1f), new Vector2(-0.55f, 0f), new Vector2(0.55f,  0f), new Vector2(-0.55f,-1f), new Vector2(0.55f,-1f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f) },
		{ new Vector2(-0.55f,1f), new Vector2(0.55f, 1f), new Vector2(-0.55f, 0f), new Vector2(0.55f,  0f), new Vector2(-0.55f,-1f), new Vector2(0.55f,-1f), new Vector2( 0f,0.55f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f) },
		{ new Vector2(-0.55f,1.3f), new Vector2(0.55f, 1.3f), new Vector2(-0.55f,0.4f), new Vector2(0.55f, 0.4f), new Vector2(-0.55f, -0.4f), new Vector2(0.55f, -0.4f), new Vector2(-0.55f, -1.3f), new Vector2(0.55f, -1.3f), new Vector2( 0f,  0f), new Vector2( 0f,  0f) },
		{ new Vector2(-0.55f,1.3f), new Vector2(0.55f, 1.3f), new Vector2(-0.55f,0.4f), new Vector2(0.55f, 0.4f), new Vector2(-0.55f, -0.4f), new Vector2(0.55f, -0.4f), new Vector2(-0.55f, -1.3f), new Vector2(0.55f, -1.3f), new Vector2( 0f, 0.8f), new Vector2( 0f,  0f) },
		{ new Vector2(-0.55f,1.3f), new Vector2(0.55f, 1.3f), new Vector2(-0.55f,0.4f), new Vector2(0.55f, 0.4f), new Vector2(-0.55f, -0.4f), new Vector2(0.55f, -0.4f), new Vector2(-0.55f, -1.3f), new Vector2(0.55f, -1.3f), new Vector2( 0f, 0.8f), new Vector2( 0f, -0.8f) },
		{ new Vector2( 0f, 0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f) },
		{ new Vector2( 0f, 0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f) },
		{ new Vector2( 0f, 0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f), new Vector2( 0f,  0f) }
	};
	//card
	public static float cardLightOnSpeed = 5f;
	public static float cardLightOutSpeed = 2f;
	public static float cardRotateSpeed = 2.5f;
	public static float openFromDeckSpeed = 5f;
	public static float openFromDeckOffset = 0.25f;
	public static float matchLevelCardSpeed = 3.5f;
	public static float matchLevelCardScale = 0.1f;
	public static float startAnimCardSpeed = 5f;
	public static float startAnimCardDelay = 1.25f;
	public static float startAnimDeckCardSpeed = 4.5f;
	public static float startAnimDeckCardDelay = 1f;
	public static Vector3 startAnimStartPosForLevelCards = new Vector3(0f, 7f, 0f);
	public static Vector3 startAnimStartPosForDeckCards = new Vector3(-11f, -2f, 0f);
	public static float finishAnimCardSpeed = 0.8f;
	//wildcard
	public static float wildCard_offset = 0.6f;
	public static float wildCard_OnOverSpeed = 5f;
	//messages
	public static float guiMoneySpeed = 5f;
	public static float coinCollectSpeed = 1.5f;
	public static float coinCollectScale = 0.5f;
	public static float coinCollectRotateSpeed = 50f;
	public static float manaCollectSpeed = 1.5f;
	public static float manaCollectScale = 0.5f;
	public static float manaCollectRotateSpeed = 500f;
	//locations effects
	public static float buildEffect_speed = 0.5f;
	public static float buildPreview_intensity = 0.65f;
	//music
	public static float audioFadeInSpeed = 0.25f;
	public static float audioFadeOutSpeed = 0.25f;
}
