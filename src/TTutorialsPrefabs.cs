/*
 * Holds one s_Tutorial reference per tutorial in a serializable struct. The fields follow
 * TTutorialName's order one for one, with map_0 matching Map.
 */
using UnityEngine;

[System.Serializable]
public struct TTutorialsPrefabs
{
    // all tutorials
    public s_Tutorial map_0;

    public s_Tutorial level_0;
    public s_Tutorial level_1;
    public s_Tutorial level_2;

    public s_Tutorial building;
    public s_Tutorial level_4;
    public s_Tutorial level_5;

    public s_Tutorial level_7;
    public s_Tutorial level_9;
    public s_Tutorial level_12;
}
