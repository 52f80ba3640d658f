/*
 * Holds the values saved to take back one move: combo and multiplier, a card with its status,
 * locked value and armor, and the card's parent, position, rotation, scale and z.
 */
using UnityEngine;
using System.Collections.Generic;

public struct TUndoMove
{
    public int combo;
    public float multiplier;
    public bool cardChanger;
    public s_LevelCard sLevCard;

    public TCardStatus status;
    /// <summary>
    /// These lists are reference types, so copying the struct shares them rather than duplicating
    /// them, and in a default TUndoMove they are null.
    /// </summary>
    public List<TUndoBlocked> blockedCards;
    public List<TUndoArmor> armoredCards;
    public List<TUndoWrappedCard> wrappedCards;
    public int locked;
    public TArmor armor;
    
    public s_LevelCard savedCard;

    public Transform parent;
    public Vector3 position;
    public Quaternion rotation;
    public Vector3 scale;

    public int z;
    public int cc_number;
    public int cc_suit;
}
