/// <summary>
/// A card's state kept for undo, found again by its group and its index in the group.
/// </summary>
public struct TUndoArmor
{
	public int group;
	public int index;
	public TArmor armor;

	public TUndoArmor(int iGroup, int iIndex, TArmor iArmor) {
		group = iGroup;
		index = iIndex;
		armor = iArmor;
	}
}
