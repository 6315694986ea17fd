/// <summary>
/// Purchase outcomes numbered from zero: purchased, canceled, refunded.
/// </summary>
public enum GooglePurchaseState
{
	PURCHASED = 0,
	CANCELED = 1,
	REFUNDED = 2
}
