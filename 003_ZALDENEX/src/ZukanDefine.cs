/// <summary>
/// Definitions of the card collection book.
/// </summary>
public static class ZukanDefine
{
	/// <summary>
	/// Cards shown on one page of the book.
	/// </summary>
	public const int PAGE_CARD_NUM_MAX = 9;
}
