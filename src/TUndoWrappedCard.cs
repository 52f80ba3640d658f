/// <summary>
/// A card's state kept for undo, found again by its group and its index in the group.
/// </summary>
public struct TUndoWrappedCard
{
	public int group;
	public int index;
	public bool wrapped;

	public TUndoWrappedCard(int iGroup, int iIndex, bool iWrapped) {
		group = iGroup;
		index = iIndex;
		wrapped = iWrapped;
	}
}
