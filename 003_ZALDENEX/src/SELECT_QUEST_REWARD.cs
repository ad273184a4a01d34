/// <summary>
/// The two rewards a quest rank offers (first and second choice).
/// </summary>
public enum SELECT_QUEST_REWARD
{
	eREWARD1,
	eREWARD2,
}
