using UnityEngine;

/// <summary>
/// The level's prefabs and sprites, found with FindObjectOfType.
/// </summary>
public class s_Prefabs : MonoBehaviour {

	public GameObject pGroup;
	public GameObject pLevelCard;
	public TSpiderPrefab spider;
	public TSuitsSprites suitsSprites;
}
