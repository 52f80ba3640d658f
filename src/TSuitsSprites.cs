/*
 * Wraps an array of suit sprites so Unity can serialize it as a field.
 */
using UnityEngine;

[System.Serializable]
public struct TSuitsSprites
{
    public Sprite[] suits;
}
