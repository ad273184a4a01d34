/// <summary>
/// The languages the game is made in. The numbers index per-language tables and asset names
/// (Japanese 0, English 1).
/// </summary>
public enum NCLanguage
{
	Japanese = 0,
	English = 1,
}
