/*
 * Pairs a spider GameObject with an array of web GameObjects as one serializable inspector entry.
 */
using UnityEngine;

[System.Serializable]
public struct TSpiderPrefab
{
    public GameObject spider;
    public GameObject[] spiderWebs;
}
