/// <summary>
/// Present types (PRESENT_TYPE_* numbers) of the hunt tickets and coins, for their quantity texts.
/// </summary>
public static class PresentCategory
{
	public const int NORMALTICKET = 4;
	public const int SPTICKET = 5;
	public const int COIN = 8;
}
