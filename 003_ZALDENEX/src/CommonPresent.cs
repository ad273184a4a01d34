/// <summary>
/// Present types (PRESENT_TYPE_* numbers) of the rewards shown as cards and as quest items.
/// </summary>
public static class CommonPresent
{
	public const int CardItem = 1;
	public const int QuestItem = 2;
}
