/*
 * A modal list for choosing a saved profile. Open loads the profile list, fills a fixed set of
 * name lines, turns off main menu input and plays the open animation. Each frame, Update sends the
 * mouse raycast hits either to the vertical track bar or to UpdateCursorOverNames.
 * UpdateCursorOverNames highlights the line under the cursor; the first click selects a profile,
 * and a second click on the same line loads it. chosenProfile counts across the whole list, so a
 * visible line number is offset by minLine. Close runs only once a profile is loaded; its
 * animation gives input back to the main menu, hides the panel and checks for new awards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class s_ChoosePlayer : MonoBehaviour {
	
	#region Instance: s_ChoosePlayer instance
	// --------------------------------------------------
	// Instance: s_ChoosePlayer instance
	// --------------------------------------------------
	public static s_ChoosePlayer instance = null;
	#endregion

	// CHOOSE PLAYER

	private const int minLineCount = 11;

	public s_Alpha sAlpha;
	public Transform objTr;

	public SpriteRenderer shadowRend;

	// Captions
	public s_Caption titleCaption;
	public s_Caption[] namesText = null;

	// Buttons
	public s_Button sBtn_choose;
	public s_Button sBtn_create;
	public s_Button sBtn_delete;

	// Others
	public GameObject lightObj;
	public Transform lightTr;
	public s_VerticalTrackBar sVertTb;
	public s_Button scrollButton;
	public Rect rect;
	public Color defaultColor;
	public Color lightedColor;
	public Color chosenColor;

	/// <summary>
	/// Height of one line band inside rect, set in Open.
	/// </summary>
	float dY;

	[HideInInspector]
	public bool updateInput;

	Vector3 mPos = new Vector3();
	/// <summary>
	/// -1 means nothing is selected; otherwise this is an index into both names and
	/// s_SaveData.profiles.
	/// </summary>
	public int chosenProfile = -1;

	public int count = minLineCount;
	public List<string> names = new List<string>();

	/// <summary>
	/// Index of the profile shown on the top visible line, set by UpdatePageLines.
	/// </summary>
	int minLine = 0;
	/// <summary>
	/// Blocks input while IOpen runs, and again from the moment IClose starts.
	/// </summary>
	bool isAnimating = true;

	void Initialize() {
		titleCaption.AssignText(s_TextData.choosePlayer_title);

		sBtn_choose.AssignTextData(s_TextData.choosePlayer_buttonChoose);
		sBtn_create.AssignTextData(s_TextData.choosePlayer_buttonCreate);
		sBtn_delete.AssignTextData(s_TextData.choosePlayer_buttonDelete);
	}

	void Update () {
		
		bool mouseIsOut = false;
		if (!s_Common.inputIsBlocked && !isAnimating && updateInput) {
			// Highlights are cleared every frame and set again only for the hovered line, so a
			// line stays lit only while the cursor is over it.
			ResetAllHilightedLines();

			// Esc
			if (Input.GetButtonDown("Cancel")) {
				Close();
				return;
			}

			mPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			mouseIsOut = !s_Button.UpdateCursor(mPos, gameObject);

			// A click outside the panel closes it, under the same rule as the Cancel button.
			if (Input.GetButtonDown("Fire1") && mouseIsOut) {
				Close();
				return;
			}

			RaycastHit2D[] hits = Physics2D.RaycastAll(mPos, Vector2.zero);
			foreach (RaycastHit2D hb in hits) {
				Transform coll_tr = hb.transform;
				if (coll_tr!=null) {
					// The track bar reacts only when there are more names than visible lines.
					if (coll_tr.CompareTag("Trackbar") && names.Count>count) {
						hb.collider.GetComponent<s_VerticalTrackBar>().UpdateMouse(hb.point);
					} else if (coll_tr.CompareTag("ChoosePlayer")) {
						coll_tr.GetComponent<s_ChoosePlayer>().UpdateCursorOverNames(hb.point);
					}
				}
			}
		}
	}

	public void Open() {
		instance = this;
		Initialize();
		
		s_SaveData.LoadProfilesList();
		GenerateProfilesList();
		
		gameObject.SetActive(true);
		chosenProfile = -1;
		lightObj.SetActive(false);
		gameObject.SetActive(true);
		
		UpdateButtons();
		ResetAllHilightedLines();
		sVertTb.Init();
		
		// Height for selecting profile
		dY = (rect.height-rect.y)/count;

		// New 20.3 MainMenu disable
		if (s_MainMenu.instance!=null) {
			s_MainMenu.instance.updateInput = false;
		}
		updateInput = true;
		isAnimating = true;
		StartCoroutine(IOpen());
	}

	public void Close() {
		// Closing needs at least one profile and a loaded save; otherwise a message is shown and
		// the panel stays open.
		if (s_SaveData.profiles.Count>0 && s_Player.saveData!=null) {
			StartCoroutine(IClose());
			isAnimating = true;
			updateInput = false;
		} else {
			// No profiles found
			s_Message.Show(TMessageName.NoProfiles);
		}
	}

	public void UpdateCursorOverNames(Vector3 iHitPoint) {
		// Input enabled?
		if (!s_Common.inputIsBlocked && !isAnimating && updateInput) {
			mPos = iHitPoint;
			if ((mPos.x>=rect.x && mPos.x<=rect.width) && (mPos.y>=rect.y && mPos.y<=rect.height)) {
				for (int i=0; i<count; i++) {
					if (mPos.y>=rect.y+dY*i && mPos.y<rect.y+dY*(i+1)) {
						// Current line
						int curLine = count-1-i;
						
						// If this line is active?
						if (namesText[curLine].gameObject.activeSelf) {
							
							// Luminate this line
							HilightLine(curLine, rect.y+dY*(i+0.5f));
							
							// Click
							if (Input.GetButtonDown("Fire1")) {
								// A second click on the selected line loads that profile.
								if (chosenProfile==(minLine+curLine)) {
									ChooseCurrent();
								} else {
									chosenProfile = minLine+curLine;
								}
								
								UpdateButtons();
							}
							
							break;
						}
					}
				}
				
			}
		}
	}

	public void HilightLine(int line, float lightY) {
		if (namesText[line].gameObject.activeSelf) {
			// Only the light's y changes, so it follows the hovered line vertically.
			lightTr.position = new Vector3(lightTr.position.x, namesText[line].transform.position.y, namesText[line].transform.position.z);
			lightObj.SetActive(true);

			// Painting new line
			if (chosenProfile!=(minLine+line)) {
				namesText[line].color = lightedColor;
			}
		}
	}

	public void ResetAllHilightedLines() {
		if (gameObject.activeSelf) {
			for (int i=0; i<count; i++) {
				if (namesText[i].gameObject.activeSelf) {
					// Painting back to default color
					namesText[i].color = defaultColor;
					// The selected line is drawn at size 13 in chosenColor and the others at 12.
					// The light stays hidden until HilightLine turns it on again.
					namesText[i].fontSize = 12;
					
					// Luminate object
					lightObj.SetActive(false);
					
					// Hilight chosen one
					if (chosenProfile==(minLine+i)) {
						namesText[i].fontSize = 13;
						namesText[i].color = chosenColor;
					}
				}
			}
		}
	}

	public void UpdatePageLines(int ind) {
		minLine = ind;
		
		// Disabling lines
		int arrayCount = namesText.Length;
		for (int i=0; i<arrayCount; i++) {
			namesText[i].gameObject.SetActive(false);
		}
		
		int namesCount = names.Count;
		if (namesCount<arrayCount) {
			arrayCount = namesCount;
		}
		
		// Filling and activating lines
		for (int i=0; i<arrayCount; i++) {
			// Painting new lines
			namesText[i].text = names[ind+i];
			namesText[i].gameObject.SetActive(true);
		}
	}

	public int GetMinLine() {
		return minLine;
	}

	// Generate all profiles names
	public void GenerateProfilesList() {
		names.Clear();
		int count = s_SaveData.profiles.Count;
		for (int i=0; i<count; i++) {
			names.Add(s_SaveData.profiles[i].name);
		}

		// A rebuilt list always starts at the top.
		UpdatePageLines(0);
	}

	public void UpdateButtons() {
		// select
		sBtn_choose.Disabled = (chosenProfile==-1);

		// delete
		sBtn_delete.Disabled = (chosenProfile==-1);

		// scrollButton
		scrollButton.Disabled = (names.Count<=count);
	}

	public void ChooseCurrent() {
		if (chosenProfile>=0) {
			// Loads the profile by its position, which is the same position used in names.
			s_Player.saveData = s_SaveData.LoadProfileData(chosenProfile);
			s_SaveData.lastProfile = s_Player.saveData.fileName;

			// Save name to preferences
			PlayerPrefs.SetString("lastProfile", s_SaveData.lastProfile);
			
			// Update Welcome caption in main menu
			s_MainMenu.instance.SetWelcomeName(s_Player.saveData.playerName);

			Close();
		}
	}

	public void DoDeleteCurrent() {
		if (chosenProfile>=0) {
			// Removing file
			s_SaveData.DeleteFile(s_SaveData.profiles[chosenProfile].file);
			
			// Update list
			s_SaveData.LoadProfilesList();
			GenerateProfilesList();
			
			// Nothing chosen
			chosenProfile = -1;
			sVertTb.Init();
			UpdateButtons();
		}
	}

	public void CreateNew() {
		if (s_SaveData.CanCreateOneMoreProfile()) {
			s_MainMenu.instance.sEnterName.Open();
		} else {
			s_Message.Show(TMessageName.ProfilesCount);
		}
	}

	public void DeleteCurrent() {
		if (chosenProfile>=0) {
			// Only shows the DeleteProfile message; the file removal itself is in DoDeleteCurrent.
			s_Message.Show(TMessageName.DeleteProfile);
		}
	}

	IEnumerator IOpen() {
		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_panel_open);

		AnimationCurve curve = s_Common.instance.curves[0];
		float animSpeed = 1.2f;
		float t = 0;
		Color shadowCol = shadowRend.color;
		while (t<1f) {
			t += Time.deltaTime*animSpeed;
			if (t>1f) {
				t = 1f;
			}
			
			float k = curve.Evaluate(t);
			// Scale grows from 0.8 to 1 as the curve goes from 0 to 1. At a speed of 1.2, the
			// animation takes about 0.83 seconds.
			float s = 0.8f+k*0.2f;
			
			sAlpha.Alpha = k;
			objTr.localScale = new Vector3(s, s, 1f);
			shadowRend.color = new Color(shadowCol.r, shadowCol.g, shadowCol.b, shadowCol.a*k);
			
			yield return new WaitForEndOfFrame();
		}

		isAnimating = false;
	}

	IEnumerator IClose() {
		// Animation
		AnimationCurve curve = s_Common.instance.curves[0];
		float animSpeed = 1.2f;
		float t = 0;
		Color shadowCol = shadowRend.color;
		while (t<1f) {
			t += Time.deltaTime*animSpeed;
			if (t>1f) {
				t = 1f;
			}
			
			float k = curve.Evaluate(t);
			// Shrinks to zero scale. Afterwards the shadow gets its full alpha back, so the next
			// IOpen starts from the original colour.
			float s = 1f-k*(1f);
			
			sAlpha.Alpha = 1 - k;
			objTr.localScale = new Vector3(s, s, 1f);
			shadowRend.color = new Color(shadowCol.r, shadowCol.g, shadowCol.b, shadowCol.a*(1f-k));
			
			yield return new WaitForEndOfFrame();
		}
		shadowRend.color = new Color(shadowCol.r, shadowCol.g, shadowCol.b, shadowCol.a);

		// New 20.3 Return control to MainMenu.instance.updateInput
		if (s_MainMenu.instance!=null) {
			s_MainMenu.instance.updateInput = true;
		}

		isAnimating = false;
		gameObject.SetActive(false);
		sAlpha.initialized = false;

		// Showing awards
		s_Awards.CheckForNewAwards();
	}


}
