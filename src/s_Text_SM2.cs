/*
 * Drives a TextMeshPro label and an optional shadow copy together, so text, fade and mesh refresh
 * always hit both. Start records each label's original colour, and the alpha setter scales those
 * originals instead of the current colours, so repeated fades don't compound.
 */
using UnityEngine;
using TMPro;

public class s_Text_SM2 : MonoBehaviour
{
    public TextMeshPro txtObj;
    public TextMeshPro txtObj_shadow;

    private Color startCol, startShadowCol;
    private string text;
    private float alphaRelative;

    void Start()
    {
        startCol = txtObj.color;
        if (txtObj_shadow != null) startShadowCol = txtObj_shadow.color;
    }

    public string Text
    {
        get
        {
            return text;
        }
        set
        {
            text = value;

            txtObj.text = text;
            if (txtObj_shadow != null) txtObj_shadow.text = text;
        }
    }

    public float AlphaRelative
    {
        get
        {
            return alphaRelative;
        }
        set
        {
            // The value is clamped to 0..1 and multiplied into the starting alpha: with a starting
            // alpha of 0.8, setting 0.5 gives 0.4 and setting 1.5 gives 0.8.
            alphaRelative = value;

            if (alphaRelative < 0f) alphaRelative = 0f;
            else if (alphaRelative > 1f) alphaRelative = 1f;

            txtObj.color = new Color(startCol.r, startCol.g, startCol.b, startCol.a * alphaRelative);
            if (txtObj_shadow != null) txtObj_shadow.color = new Color(startShadowCol.r, startShadowCol.g, startShadowCol.b, startShadowCol.a * alphaRelative);
        }
    }

    public void ForceMeshUpdate()
    {
        txtObj.ForceMeshUpdate();
        if (txtObj_shadow != null) txtObj_shadow.ForceMeshUpdate();
    }
}
