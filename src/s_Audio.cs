using UnityEngine;

public class s_Audio : MonoBehaviour {

	public static s_Audio instance;
	public TSfxNames sfx;

	void Awake() {
		instance = this;
	}

	// at the sound volume of the settings
	public void PlaySfx(AudioSource iSource) {
		if (iSource != null) {
			iSource.volume = s_SaveData.sfx;
			iSource.Play();
		}
	}
}
