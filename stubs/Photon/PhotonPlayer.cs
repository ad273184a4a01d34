// Stand-in for PUN's PhotonPlayer: a client in a room, with its actor number and custom properties.
using ExitGames.Client.Photon;

/// <summary>
/// A player: the local client or another client in the same room.
/// </summary>
public class PhotonPlayer
{
	public PhotonPlayer(bool isLocal, int actorID)
	{
		this.isLocal = isLocal;
		ID = actorID;
		customProperties = new Hashtable();
	}

	/// <summary>Actor number in the current room; -1 outside a room.</summary>
	public int ID { get; internal set; }

	/// <summary>Whether this is the player of this client.</summary>
	public bool isLocal { get; private set; }

	/// <summary>The player's custom properties.</summary>
	public Hashtable customProperties { get; private set; }

	public override string ToString()
	{
		return "#" + ID + (isLocal ? " (local)" : "");
	}
}
