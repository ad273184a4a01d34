/// <summary>
/// Special finish of a card (reward cards of the multi hunt).
/// </summary>
public enum eCardSpecial
{
	Normal = 0,
	Silver = 1,
	Gold = 2,
}
