// Stand-in for PUN's TypedLobby: the lobby a room is listed in (null is the default lobby).

/// <summary>
/// A named lobby.
/// </summary>
public class TypedLobby
{
	/// <summary>The lobby's name.</summary>
	public string Name;
}
