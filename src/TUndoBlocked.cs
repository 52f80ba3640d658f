/// <summary>
/// A card's state kept for undo, found again by its group and its index in the group.
/// </summary>
public struct TUndoBlocked
{
	public int group;
	public int index;
	public int blocked;

	public TUndoBlocked(int iGroup, int iIndex, int iBlocked) {
		group = iGroup;
		index = iIndex;
		blocked = iBlocked;
	}
}
