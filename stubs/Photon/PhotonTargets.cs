// Stand-in for PUN's PhotonTargets: which clients in the room run an RPC.

/// <summary>
/// Receivers of an RPC.
/// </summary>
public enum PhotonTargets
{
	/// <summary>Every client, including ones that join later.</summary>
	AllBuffered,
	/// <summary>Every client but the sender.</summary>
	Others,
	/// <summary>The room's master client.</summary>
	MasterClient,
}
