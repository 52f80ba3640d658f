/// <summary>
/// The suits whose armor still covers a card; each is freed by a card of that suit.
/// </summary>
[System.Flags]
public enum TArmor
{
	None = 0,
	Suit0 = 1,
	Suit1 = 2,
	Suit2 = 4,
	Suit3 = 8
}
