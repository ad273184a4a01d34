// Stand-in for PUN's RoomOptions: settings of a room to create.

/// <summary>
/// Settings of a new room.
/// </summary>
public class RoomOptions
{
	/// <summary>Most players the room takes; 0 is no limit.</summary>
	public byte maxPlayers;
}
