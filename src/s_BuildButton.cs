/*
 * Shows the next building a player can buy in one ordered chain of buildings at the current
 * location. UpdateButton reads this button's saved progress from the profile, marks and shows
 * every building already built, then either hides the button when the chain is finished or shows
 * the next price and icon. Build spends mana on the first unbuilt target and passes that
 * building's Build to the building screen's close animation. SaveBuildings writes the new progress
 * back to the profile. PreviewUpdate fades the next building's preview in, and Update fades it out
 * every frame.
 */
using UnityEngine;

public class s_BuildButton : s_Button {

	/// <summary>
	/// Selects this button's entry in the location's completed array, so each button on a location
	/// keeps its own progress counter.
	/// </summary>
	public int index = 0;
	int price = 5;
	public s_Building[] buildingTargets = null;
	public Sprite[] icons = null;
	public int[] prices = null;
	public s_BuildingScreen buildingScreen;

	public SpriteRenderer iconRend = null;

	public TMPro.TextMeshPro priceTxt = null;
	public TMPro.TextMeshPro priceTxt_sm2 = null;
	public SpriteRenderer pricePanelRend = null;

	public Sprite defaultPricePanelSprite = null;
	public Sprite naPricePanelSprite = null;

	/// <summary>
	/// Number of buildings already finished in this chain, which is also the position of the next
	/// one to offer; it equals buildingTargets.Length when all are done.
	/// </summary>
	int actualBuildingIndex;

	/// <summary>
	/// Preview fade factor between 0 and 1, raised by PreviewUpdate and lowered by Update.
	/// </summary>
	float timeCounter = 0f;

	void Start() {
		// Setting up price text
		if (priceTxt!=null) {
			// Low quality mode shows priceTxt_sm2 in place of priceTxt.
			priceTxt.gameObject.SetActive(!s_Common.lowQuality);
		}

		if (priceTxt_sm2!=null) {
			priceTxt_sm2.gameObject.SetActive(s_Common.lowQuality);
		}

		UpdateButton();
	}

	public void UpdateButton() {
		LoadBuildings();

		// A saved index at or past the end means the whole chain is built, so the button hides
		// itself.
		if (actualBuildingIndex>=buildingTargets.Length) {
			gameObject.SetActive(false);
		} else {
			gameObject.SetActive(true);
			// prices must be aligned with buildingTargets. Setting Price also refreshes the text
			// and compares it against the current mana.
			Price = prices[actualBuildingIndex];
			UpdateActualIcon();
		}
	}

	public int Price {
		get {
			return price;
		}
		set {
			price = value;
			priceTxt.text = price.ToString();

			if (s_Common.lowQuality && priceTxt_sm2!=null) {
				priceTxt_sm2.text = price.ToString();
			}

			// Disabling this button if this Price is bigger than Mana
			Disabled = (price>s_Player.saveData.data[s_Player.saveData.difficulty].mana);
			if (Disabled) {
				priceTxt.color = buildingScreen.naPriceColor;
				pricePanelRend.sprite = naPricePanelSprite;
			} else {
				priceTxt.color = buildingScreen.defaultPriceColor;
				pricePanelRend.sprite = defaultPricePanelSprite;
			}

			if (priceTxt_sm2!=null) {
				priceTxt_sm2.color = priceTxt.color;
			}
		}
	}

	public void Build() {
		int count = buildingTargets.Length;

		for (int i=0; i<count; i++) {
			if (buildingTargets[i]!=null && !buildingTargets[i].builded) {
				buildingTargets[i].builded = true;

				// Decreasing Mana
				s_Player.saveData.data[s_Player.saveData.difficulty].mana -= price;

				// The building's Build runs only after the panel's close animation ends, because
				// it is passed to IClose as the callback.
				StartCoroutine(buildingScreen.IClose(buildingTargets[i].Build));
				break;
			}
		}
	}

	void LoadBuildings() {
		// Current location
		int currentLocationID = s_Location.instance.location;

		// Actual building
		actualBuildingIndex = s_Player.saveData.data[s_Player.saveData.difficulty].buildings[currentLocationID].completed[index];

		int count = actualBuildingIndex;

		// Builded buildings are shown
		for (int i=0; i<count; i++) {
			if (buildingTargets[i]!=null) {
				buildingTargets[i].builded = true;
				buildingTargets[i].buildingObj.SetActive(true);
			}
		}
	}

	public void SaveBuildings() {
		int count = buildingTargets.Length;

		// By default, all buildings are complete
		actualBuildingIndex = count;

		// If some building is not complete, then we mark it as the actual building
		for (int i=0; i<count; i++) {
			if (buildingTargets[i]!=null && !buildingTargets[i].builded) {
				actualBuildingIndex = i;
				break;
			}
		}

		// Saving buildings and progress
		int currentLocationID = s_Location.instance.location;
		s_Player.saveData.data[s_Player.saveData.difficulty].buildings[currentLocationID].completed[index] = actualBuildingIndex;
		s_SaveData.SaveCurrentProfile();
	}

	public int GetActualPrice() {
		// Returns 0 when no unbuilt target exists.
		int price = 0;
		int count = buildingTargets.Length;
		for (int i=0; i<count; i++) {
			if (buildingTargets[i]!=null && !buildingTargets[i].builded) {
				price = prices[i];
				break;
			}
		}

		return price;
	}

	public bool IsCompleted() {
		bool result = true;
		int count = buildingTargets.Length;
		for (int i=0; i<count; i++) {
			if (buildingTargets[i]!=null && !buildingTargets[i].builded) {
				result = false;
				break;
			}
		}

		return result;
	}

	void UpdateActualIcon() {
		// The bounds check allows the icons array to be shorter than the chain; the current sprite
		// is kept when no icon exists for this step.
		if (icons.Length>actualBuildingIndex && icons[actualBuildingIndex]!=null) {
			iconRend.sprite = icons[actualBuildingIndex];
		}
	}

	public void PreviewUpdate() {
		if (buildingTargets[actualBuildingIndex].previewRend!=null) {
			if (!buildingTargets[actualBuildingIndex].previewRend.gameObject.activeSelf) {
				buildingTargets[actualBuildingIndex].previewRend.gameObject.SetActive(true);
			}

			// PreviewUpdate adds twice what Update subtracts, so when both run each frame the fade
			// rises by deltaTime and reaches full intensity after about one second.
			timeCounter += Time.deltaTime*2f;
			if (timeCounter>=1f) {
				timeCounter = 1f;
			}

			Color col = buildingTargets[actualBuildingIndex].previewRend.color;
			Color newColor = new Color(col.r, col.g, col.b, timeCounter*s_Const.buildPreview_intensity);
			buildingTargets[actualBuildingIndex].previewRend.color = newColor;
		}
	}

	public override void Update () {
		base.Update ();

		// When PreviewUpdate stops being called, the preview fades out over up to one second and
		// then deactivates. A hidden button does not reach this code, because Unity does not call
		// Update on inactive objects.
		if (buildingTargets[actualBuildingIndex].previewRend!=null && buildingTargets[actualBuildingIndex].previewRend.gameObject.activeSelf) {
			timeCounter -= Time.deltaTime*1f;
			if (timeCounter<=0) {
				buildingTargets[actualBuildingIndex].previewRend.gameObject.SetActive(false);
				timeCounter = 0f;
			}

			Color col = buildingTargets[actualBuildingIndex].previewRend.color;
			Color newColor = new Color(col.r, col.g, col.b, timeCounter*s_Const.buildPreview_intensity);
			buildingTargets[actualBuildingIndex].previewRend.color = newColor;
		}
	}


}
