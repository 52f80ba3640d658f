/*
 * Builds a scrolling credits list once from s_TextData.credits: each block adds a title caption
 * followed by its name captions, placed below startY using a growing offSet. Update moves the
 * container up by speed per second and sends it back to startY after the list has passed. It also
 * fades each caption over one unit beyond minY and maxY. Cancel and the cursor are handled only
 * after OnShowEvent clears isAnimating. Open turns off main menu input and plays "credits_open",
 * and Close turns it back on.
 */
using UnityEngine;
using System.Collections.Generic;

public class s_Credits : MonoBehaviour {

	#region Instance: s_Credits instance
	// --------------------------------------------------
	// Instance: s_Credits instance
	// --------------------------------------------------
	public static s_Credits instance = null;
	#endregion

	public float speed = 1;
	public float leadingName = 0.5f;
	public float leadingTitle = 0.6f;
	public float leadingBlock = 0f;
	public float startY = 1;
	public float minY = 0;
	public float maxY = 4;

	/// <summary>
	/// Parallel lists: entry i of trList is the transform of caption i in trText.
	/// </summary>
	List<Transform> trList = new List<Transform>();
	List<s_Caption> trText = new List<s_Caption>();
	int strCount = 0;

	/// <summary>
	/// Total downward distance of all captions; after the list is built, it also sets how far the
	/// list scrolls before it wraps.
	/// </summary>
	float offSet = 0;

	bool isAnimating = true;
	bool isGenerated = false;

	Vector3 mPos = new Vector3();

	public GameObject creditsObj;
	public Transform sTr;
	public GameObject pTitle;
	public GameObject pName;
	public Animation anim;
	public GameObject fadeInObj;

	public s_Button buttonBack;

	// Final message override
	bool finalMessageNow = false;

	public void Open() {
		// New 20.3 MainMenu disable
		if (s_MainMenu.instance!=null) {
			s_MainMenu.instance.updateInput = false;
		}

		instance = this;

		isAnimating = true;
		gameObject.SetActive(true);
		sTr.localPosition = new Vector3(0, 0, 0);
		GenerateCredits();

		// Buttons
		buttonBack.AssignTextData(s_TextData.credits_buttonClose);

		anim.Play("credits_open");
	}

	public void Close() {
		isAnimating = false;

		// New 20.3 MainMenu enable
		if (s_MainMenu.instance!=null) {
			s_MainMenu.instance.updateInput = true;
		}
		
		creditsObj.SetActive(false);
		gameObject.SetActive(false);
	}

	void GenerateCredits() {
		// Captions are created only on the first Open, so reopening reuses them.
		if (!isGenerated) {
			strCount = 0;

			int blocks = s_TextData.credits.Count;
			for (int i=0; i<blocks; i++) {

				// CREDIT TITLE
				// Add Title
				GameObject objTitle = Instantiate(pTitle);
				objTitle.name = "title";
				Transform trTitle = objTitle.transform;
				trTitle.parent = sTr;

				s_Caption capTitle = objTitle.GetComponent<s_Caption>();
				capTitle.text = s_TextData.credits[i].title;
				capTitle.ForceMeshUpdate();

				// With the field defaults, the first title goes to y -0.1 (1 - 1.1), and its first
				// name goes 0.5 lower, to -0.6.
				offSet += leadingName + leadingTitle;
				trTitle.localPosition = new Vector3(0, startY-offSet, 0);

				trList.Add(trTitle);
				trText.Add(capTitle);
				strCount++;

				// CREDIT NAMES
				List<string> names = s_TextData.credits[i].names;
				int nameCount = names.Count;
				for (int j=0; j<nameCount; j++) {
					// Name caption
					GameObject obj = Instantiate(pName);
					obj.name = "name";
					Transform tr = obj.transform;
					tr.parent = sTr;

					s_Caption cap = obj.GetComponent<s_Caption>();
					cap.text = names[j];
					cap.ForceMeshUpdate();

					// Offset
					offSet += leadingName;

					tr.localPosition = new Vector3(0, startY-offSet, 0);

					trList.Add(tr);
					trText.Add(cap);
					strCount++;
				}

				// Extra gap after each block.
				offSet += leadingBlock;
			}

			isGenerated = true;
		}
	}

	void Update () {
		if (finalMessageNow) {
			return;
		}

		if (enabled) {
			sTr.localPosition = sTr.localPosition + new Vector3(0, speed * Time.deltaTime, 0);

			// Looping
			if (sTr.localPosition.y > (offSet + 10f)) {
				sTr.localPosition = new Vector3(0, startY, 0);
			}

			float alpha = 0;
			for (int i=0; i<strCount; i++) {
				// A caption 0.3 below minY gets alpha 0.7; one unit or more below, it is fully
				// transparent. Captions above maxY use the same rule.
				if (trList[i].position.y<minY) {
					// Down fade
					float dist = minY-trList[i].position.y;
					if (dist>1) {
						dist = 1;
					} else if (dist<0) {
						dist = 0;
					}

					alpha = 1-dist;

					trText[i].color = new Color(trText[i].color.r, trText[i].color.g, trText[i].color.b, alpha);
				} else if (trList[i].position.y>maxY) {
					// Up fade
					float dist = trList[i].position.y-maxY;
					if (dist>1) {
						dist = 1;
					} else if (dist<0) {
						dist = 0;
					}
					
					alpha = 1-dist;
					
					trText[i].color = new Color(trText[i].color.r, trText[i].color.g, trText[i].color.b, alpha);
				} else {
					trText[i].color = new Color(trText[i].color.r, trText[i].color.g, trText[i].color.b, 1f);
				}
			}
		}

		// Mouse click
		bool mouseIsOut = false;
		
		if (!isAnimating) {
			
			// Esc
			if (Input.GetButtonDown("Cancel")) {
				Close();
				return;
			}

			// Cursor handling only; a click outside the panel does not close it here.
			mPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			mouseIsOut = !s_Button.UpdateCursor(mPos, gameObject);
		}
	}

	public void OnShowEvent() {
		// Lets Update handle input.
		isAnimating = false;
	}

	public void OnHideEvent() {
		
	}

}
