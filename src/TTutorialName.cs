/*
 * Names the tutorials. The level values skip numbers, so a value's integer is not its level:
 * Level_4 has the value 5.
 */
using UnityEngine;

public enum TTutorialName
{
    Map,

    Level_0,
    Level_1,
    Level_2,

    Building,
    Level_4,
    Level_5,

    Level_7,
    Level_9,
    Level_12,
}
