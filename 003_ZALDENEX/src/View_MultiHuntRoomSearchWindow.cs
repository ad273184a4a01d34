/// <summary>
/// Choices of the room search window's lists, as indexes of their entries (the first entry is 0).
/// </summary>
public static class View_MultiHuntRoomSearchWindow
{
	/// <summary>Friend list: rooms of friends and others alike.</summary>
	public const int FRIEND_DONT_CARE = 0;

	/// <summary>Trend list.</summary>
	public enum TreandIndex
	{
		All = 0,
	}

	/// <summary>Friend limit list.</summary>
	public enum FriendLimitIndex
	{
		Exclusion = 0,
	}
}
