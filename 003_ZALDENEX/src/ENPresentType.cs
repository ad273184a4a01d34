/// <summary>
/// Present types (PRESENT_TYPE_* numbers) of the coin bonus items.
/// </summary>
public enum ENPresentType
{
	Card = 1,
	Item = 2,
	Coin = 8,
	GlueWater = 9,
	Shopkit = 10,
}
