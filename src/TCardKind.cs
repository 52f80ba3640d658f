/// <summary>
/// A card's kind; the two-argument TCardInfo constructor gives Default.
/// </summary>
public enum TCardKind
{
	Default,
	Wild,
	Key,
	Fire,
	Torch,
	Axe
}
