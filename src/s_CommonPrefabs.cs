/*
 * Gathers prefab and sprite references in one scene object, reachable through a static instance,
 * and looks up default buttons by template.
 */
using UnityEngine;

[System.Serializable]
public class TMessages
{
    public GameObject pCoinCollect;
    public GameObject pManaCollect;
    public GameObject pStarCollect;
}

public class s_CommonPrefabs : MonoBehaviour
{
    public static s_CommonPrefabs instance;
    public s_Button[] pButtonsDefault;
    public TMessages messages;
    public TTutorialsPrefabs tutorials;
    public Sprite[] pTutorialTemplateSprites;
    public GameObject pNewAward;

    private void Start()
    {
        // Assigned in Start rather than Awake, so code that runs in an earlier Awake sees null
        // here.
        instance = this;
    }

    /// <summary>
    /// Returns the first non-null button whose Template matches, or null when none matches.
    /// </summary>
    public s_Button GetButtonIndex(int iTemplate)
    {
        s_Button ret = null;
        int count = pButtonsDefault.Length;
        for (int i = 0; i < count; i++)
        {
            if (pButtonsDefault[i] != null && pButtonsDefault[i].Template == iTemplate)
            {
                ret = pButtonsDefault[i];
                break;
            }
        }
        return ret;
    }
}
