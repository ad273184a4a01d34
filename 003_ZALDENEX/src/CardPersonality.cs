/// <summary>
/// Card personalities, numbered as the personality master data; None is the plain one whose
/// stat ratios are all 100.
/// </summary>
public enum CardPersonality
{
	None = 0,
}
