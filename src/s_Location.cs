/*
 * Holds the current location number, reached through the last-awakened instance.
 */
using UnityEngine;

public class s_Location : MonoBehaviour {

	public static s_Location instance;
	public int location;

	void Awake() {
		instance = this;
	}
}
