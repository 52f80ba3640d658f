/// <summary>
/// Closed shows the card's back, Opened its face and number.
/// </summary>
public enum TCardStatus
{
	Closed,
	Opened
}
