/*
 * Runs the building screen shown between levels. It slides the build and mana panels in and out,
 * places the visible build buttons, decides whether to show the next-location caption, and handles
 * the menu, play and location arrow buttons. Show hides the game object, puts the panels offscreen
 * and starts IShow. IShow refreshes the buttons, moves the panels back to their stored rest
 * positions, unblocks input and clears s_Game.buildingMode. IClose blocks input, moves the panels
 * away, runs the given callback and hides the screen. A location is marked complete in the save
 * data when none of the active build buttons has an unbuilt target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public struct TDummyList {
	public Transform[] list;
	public TDummyList(int iCount) {
		list = new Transform[iCount];
	}
}

public class s_BuildingScreen : MonoBehaviour {

	/// <summary>
	/// There must be an entry for every number of buttons that can be visible at once.
	/// </summary>
	public TDummyList[] dummyBtnsPosition = new TDummyList[] {
		new TDummyList(1),
		new TDummyList(2),
		new TDummyList(3)
	};


	public static s_BuildingScreen instance;

	public GameObject obj = null;
	public GameObject buildPanelObj = null;
	public GameObject manaPanelObj = null;
	public s_BuildButton[] buildButtons = null;
	public s_Button leftButton = null;
	public s_Button rightButton = null;
	public s_Caption manaCaption = null;
	public s_Button buttonMenu = null;
	public s_Button buttonContinue = null;
	public s_Caption nextCaption = null;

	public Color defaultPriceColor;
	public Color naPriceColor;

	/// <summary>
	/// Rest positions of the panels. IShow moves the panels toward them, and IClose reads them
	/// again from the current transforms.
	/// </summary>
	Vector3 buildPanelStartPos;
	Vector3 manaPanelStartPos;

	bool buildingMode = false;

	Vector2 mPos = new Vector2(0, 0);

	void Initialize() {
		// Only the first call sets the instance and captures rest positions. Start calls
		// Initialize before Show, so the positions are read before Show moves the panels
		// offscreen.
		if (instance==null) {
			instance = this;

			buildPanelStartPos = buildPanelObj.transform.localPosition;
			manaPanelStartPos = manaPanelObj.transform.localPosition;
		}

		// Texts
		buttonContinue.AssignTextData(s_TextData.bs_buttonContinue);
		buttonMenu.AssignTextData(s_TextData.bs_buttonMenu);

		UpdateBuildButtons();
	}
	
	void Start() {
		Initialize();

		// Arrows
		leftButton.gameObject.SetActive(s_Game.buildingMode);
		rightButton.gameObject.SetActive(s_Game.buildingMode);

		if (s_Game.buildingMode) {
			obj.SetActive(true);
			buildingMode = true;

			s_MusicAndAmbience mai = s_MusicAndAmbience.instance;
			if (mai!=null) {
				mai.StartPlaying();
			}
		}

		// Show runs either in building mode or when obj was already active in the scene.
		if (obj.activeSelf) {
			Show();
		}

	}

	void Update () {
		UpdateInput();
	}

	void UpdateInput() {
		if (!s_Common.inputIsBlocked && obj.activeSelf) {
			mPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			s_Button.UpdateCursor(mPos);

			if (Input.GetButtonDown("Fire1")) {
				s_Tutorial.CheckForTutorialAction(TTutorialAction.Click);
			}
		}
	}

	void UpdateBuildButtons() {
		// Only active buttons are found, so a button that UpdateButton has hidden is not refreshed
		// again here.
		s_BuildButton[] foundButtons = buildPanelObj.transform.GetComponentsInChildren<s_BuildButton>();
		int count = foundButtons.Length;

		for (int i=0; i<count; i++) {
			foundButtons[i].UpdateButton();
		}

		// Calculo numero de botones visibles
		List<int> listIdxBtnVisibles = new List<int>();
		for( int i=0; i< count; ++i)
		{
			if( foundButtons[i].gameObject.activeSelf)
			{
				listIdxBtnVisibles.Add( i);
			}
		}

		// If three buttons are active and the middle one has finished its chain, two remain
		// visible. They take dummyBtnsPosition[1].list[0] and list[1], in child order.
		count = listIdxBtnVisibles.Count;
		for( int i=0; i< count; ++i)
		{
			foundButtons[listIdxBtnVisibles[i]].gameObject.transform.localPosition = dummyBtnsPosition[count - 1].list[i].localPosition;
		}



	}

	public delegate void Callback();
	public IEnumerator IClose(Callback callback) {
		s_Common.inputIsBlocked = true;

		Transform buildPanelTr = buildPanelObj.transform;
		Transform manaPanelTr = manaPanelObj.transform;

		// Rest positions are read again here, so a later IShow returns the panels to where they
		// were when closing began.
		buildPanelStartPos = buildPanelTr.localPosition;
		manaPanelStartPos = manaPanelTr.localPosition;

		Vector3 A1 = buildPanelStartPos;
		// Quadratic Bezier from A through control point B to C. The build panel first rises 0.5
		// and then drops 3 below its start, while the mana panel dips 0.2 and then rises 1.1. t
		// grows by deltaTime, so the move lasts about one second.
		Vector3 C1 = A1 + new Vector3(0, -3, 0);

		Vector3 B1 = A1 + new Vector3(0, 0.5f, 0);

		Vector3 A2 = manaPanelStartPos;
		Vector3 C2 = A2 + new Vector3(0, 1.1f, 0);

		Vector3 B2 = A2 + new Vector3(0, -0.2f, 0);

		float t = 0;
		while (t<1f) {
			t += Time.deltaTime;
			if (t>1f) {
				t = 1f;
			}

			buildPanelTr.localPosition = F.AS_BezierCurve(A1, B1, C1, t);
			manaPanelTr.localPosition = F.AS_BezierCurve(A2, B2, C2, t);
			yield return new WaitForEndOfFrame();
		}

		// The callback runs before the screen hides, and input stays blocked until both are done.
		callback();
		obj.SetActive(false);
		s_Common.inputIsBlocked = false;
	}

	public void Show() {
		if (s_Game.instance!=null) {
			s_Game.instance.gameObject.SetActive(false);
		}

		manaCaption.text = s_Player.saveData.data[s_Player.saveData.difficulty].mana.ToString();

		// Offscreen start points; IShow animates from these to the stored rest positions.
		buildPanelObj.transform.localPosition = new Vector3(0, -3, 0);
		manaPanelObj.transform.localPosition = new Vector3(0, 6, 0);

		obj.gameObject.SetActive(true);
		UpdateNextCaption();

		StartCoroutine(IShow());
	}

	public void UpdateNextCaption() {
		nextCaption.gameObject.SetActive(false);

		// Current location
		int currentLocationID = s_Location.instance.location;
		int playerLastOpenedLvl = s_Player.GetLastOpenedLevel(s_Player.saveData.difficulty);

		// Next location 40, 80. 120
		int nextLocationFirstLevelID = 40 * (currentLocationID + 1);
		if (nextLocationFirstLevelID > s_Player.levelsCount) {
			// Last level
			nextLocationFirstLevelID = s_Player.levelsCount;
		}

		// The text is always formatted with that level, but the caption is shown only if the check
		// below passes.
		nextCaption.AssignText(s_TextData.bs_nextLocation, 
		                       string.Format(s_TextData.bs_nextLocation.text, nextLocationFirstLevelID));
		
		// Is this location completed?
		if (currentLocationID<(s_Player.locationsCount-1)) {
			// Shown only when this location is complete, the next one is not, and the player has
			// not yet opened the next location's first level. The last location never shows it.
			if (s_Player.saveData.data[s_Player.saveData.difficulty].locationsCompleted[currentLocationID] &&
			    !s_Player.saveData.data[s_Player.saveData.difficulty].locationsCompleted[currentLocationID+1] &&
			    playerLastOpenedLvl<nextLocationFirstLevelID) {
				
				// Yes
				nextCaption.gameObject.SetActive(true);
			}
		}

	}

	IEnumerator IShow() {
		UpdateBuildButtons();

		Transform buildPanelTr = buildPanelObj.transform;
		Transform manaPanelTr = manaPanelObj.transform;

		// Animation
		Vector3 A1 = buildPanelTr.localPosition;
		Vector3 C1 = buildPanelStartPos;
		Vector3 B1 = C1 + new Vector3(0, 0.25f, 0);

		Vector3 A2 = manaPanelTr.localPosition;
		Vector3 C2 = manaPanelStartPos;
		Vector3 B2 = C2 + new Vector3(0, -0.2f, 0);

		float t = 0;
		while (t<1f) {
			t += Time.deltaTime;
			if (t>1f) {
				t = 1f;
			}

			buildPanelTr.localPosition = F.AS_BezierCurve(A1, B1, C1, t);
			manaPanelTr.localPosition = F.AS_BezierCurve(A2, B2, C2, t);
			yield return new WaitForEndOfFrame();
		}

		s_Common.inputIsBlocked = false;
		s_Tutorial.CheckForTutorial();

		// Cleared here, so the arrows are shown only on the screen opened right after a location
		// change.
		s_Game.buildingMode = false;

		// Runs after input is unblocked, and only if the save does not already mark this location
		// complete.
		CheckForBuildingCompleteBUG();
	}

	public void MenuButtonClick() {
		s_Fade.ChangeScene("MainMenu", s_Const.fadeMiddle);
	}

	public void PlayButtonClick() {
		// When exitToCredits is set, Play returns to the main menu instead of the map.
		if (!s_Player.exitToCredits) {
			s_Fade.ChangeScene("Map", s_Const.fadeMiddle);
		} else {
			s_Fade.ChangeScene("MainMenu", s_Const.fadeMiddle);
		}
	}

	public void LeftButtonClick() {
		// Current location
		int currentLocationID = s_Location.instance.location;
		if (currentLocationID>0) {
			currentLocationID--;
			s_Game.buildingMode = true;
			// Location scenes are loaded by the name "Location_" followed by the id.
			s_Fade.ChangeScene("Location_"+currentLocationID, s_Const.fadeMiddle);
		}
	}

	public void RightButtonClick() {
		// Last opened location
		int playerLastOpenedLocation = s_Player.GetLastOpenedLocation(s_Player.saveData.difficulty);

		// Current location
		int currentLocationID = s_Location.instance.location;
		// The right arrow can move only up to the last location the player has opened for the
		// current difficulty.
		if (currentLocationID<playerLastOpenedLocation) {
			currentLocationID++;
			s_Game.buildingMode = true;
			s_Fade.ChangeScene("Location_"+currentLocationID, s_Const.fadeMiddle);
		}
	}

	public void SaveAllBuildings() {
		int count = buildButtons.Length;
		for (int i=0; i<count; i++) {
			// Uses the inspector array, so hidden buttons also write their progress.
			buildButtons[i].SaveBuildings();
		}
	}

	public int GetLowestBuildingPrice() {
		// 99999 is returned when every button is complete.
		int price = 99999;
		int count = buildButtons.Length;
		for (int i=0; i<count; i++) {
			// Not completed?
			if (!buildButtons[i].IsCompleted()) {
				// Final price?
				int curPrice = buildButtons[i].GetActualPrice();
				if (curPrice<price) {
					price = curPrice;
				}
			}
		}

		return price;
	}

	/// <summary>
	/// A location counts as done only when every build button under the panel has no unbuilt
	/// target; inactive buttons, which UpdateButton hides once all their targets are built, are
	/// not found.
	/// </summary>
	public void CheckForBuildingComplete() {
		s_BuildButton[] foundButtons = buildPanelObj.transform.GetComponentsInChildren<s_BuildButton>();
		bool isComplete = true;
		int count = foundButtons.Length;
		for (int i=0; i<count; i++) {
			if (!foundButtons[i].IsCompleted()) {
				isComplete = false;
				break;
			}
		}

		// Now we should save that this location is complete, if so
		if (isComplete) {
			// Current location
			int currentLocationID = s_Location.instance.location;
			s_Player.saveData.data[s_Player.saveData.difficulty].locationsCompleted[currentLocationID] = true;

			// Location complete message
			s_Message.Show(TMessageName.LocationComplete);
		}
	}

	// Some levels are not saving Locations Completed status. This is a bugfix
	void CheckForBuildingCompleteBUG() {
		// Current location
		int currentLocationID = s_Location.instance.location;
		if (!s_Player.saveData.data[s_Player.saveData.difficulty].locationsCompleted[currentLocationID]) {
			CheckForBuildingComplete();
		}
	}

}
