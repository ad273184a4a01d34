/// <summary>
/// One card slot of the collection book: the card and whether (and when) the player got it.
/// </summary>
public class PlayerCollectionCardInfo
{
	public BaseCardData BaseCardData { get; private set; }
	public bool Collected { get; private set; }
	public ulong RegisterDate { get; private set; }

	public PlayerCollectionCardInfo(BaseCardData baseCardData, bool collected, ulong registerDate)
	{
		BaseCardData = baseCardData;
		Collected = collected;
		RegisterDate = registerDate;
	}
}
