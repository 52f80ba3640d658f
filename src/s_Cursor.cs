using UnityEngine;

/// <summary>
/// The game's own cursor, shown instead of the system's when the settings ask.
/// </summary>
public class s_Cursor : MonoBehaviour {

	public static s_Cursor instance;
	public GameObject obj;

	void Awake() {
		instance = this;
	}

	public void SetVisible(bool iVisible) {
		obj.SetActive(iVisible);
	}

	public void UpdatePosition(Vector3 iPos) {
		transform.position = new Vector3(iPos.x, iPos.y, transform.position.z);
	}
}
