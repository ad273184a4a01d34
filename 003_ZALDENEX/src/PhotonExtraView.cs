using System;
using System.Collections.Generic;

/// <summary>
/// Carries a networked object's own data (e.g. a member's sight) from its owner to the other
/// clients of the room: the owner sets the data, the others get it in their receive callback.
/// </summary>
public class PhotonExtraView : Photon.MonoBehaviour
{
	private Action<object[]> m_DidReceive;

	/// <summary>True when the local player owns this object.</summary>
	public bool IsMine { get { return photonView.isMine; } }

	/// <summary>The player that owns this object.</summary>
	public PhotonPlayer Owner { get { return photonView.owner; } }

	/// <summary>
	/// Sends the owner's data to the other clients.
	/// </summary>
	public void SetSyncData(List<object> data)
	{
		photonView.RPC("RPCSyncData", PhotonTargets.Others, (object)data.ToArray());
	}

	/// <summary>
	/// Sets who gets the data the owner sends.
	/// </summary>
	public void EntryOnReceiveCallback(Action<object[]> didReceive)
	{
		m_DidReceive = didReceive;
	}

	private void RPCSyncData(object data)
	{
		if (m_DidReceive != null)
		{
			m_DidReceive((object[])data);
		}
	}
}
