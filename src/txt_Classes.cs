/*
 * Serializable layout records for text, buttons, messages, tutorials and credits, which Unity can
 * edit in the inspector. Every text type shares the base fields for content, size, alignment,
 * wrapping, spacing and offset, and each derived type adds its own template number, scale or
 * offset.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class txt_Text
{
    public string text = string.Empty;
    public float fontSize = 12f;
    public int alignmentX = 1, alignmentY = 1; //center as a default
    public bool wordWrap = true;
    public float spacing;
    public float leading;
    /// <summary>
    /// Offset between the text and a second copy of it, used for shadows.
    /// </summary>
    public Vector2 textOffSet; //shadow for tutorial, for example
    public Vector3 textScale;
}

[System.Serializable]
public class txt_Button : txt_Text
{
    public int template = 250;
    public Vector3 buttonScale = new Vector3(1f, 1f, 1f);
}

[System.Serializable]
public class txt_Message : txt_Text
{
    public bool fadeinText = false;
    public float height = 0.6f;
    public Vector2 offSet = new Vector2(1f, 1f);
    public Vector3 scale = new Vector3(1f, 1f, 1f);
}

[System.Serializable]
public class txt_Tutorial : txt_Text
{
    public int template = 2;
    public Vector2 offSet = new Vector2(1f, 1f);
    public Vector3 scale = new Vector3(1f, 1f, 1f);
}

/// <summary>
/// A credits block: one heading followed by its list of names.
/// </summary>
[System.Serializable]
public class txt_Credit
{
    public string title = string.Empty;
    public List<string> names;
}
