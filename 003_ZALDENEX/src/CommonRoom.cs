/// <summary>
/// Values of a multi hunt room's settings as the server keeps them.
/// </summary>
public static class CommonRoom
{
	/// <summary>Target (whom the room recruits) of a room open to friends only: the second entry of the target list.</summary>
	public const int ForFriend = 2;
}
