// Stand-in for PUN's PhotonView: a networked object's ID and owner, and the RPCs run on its object.
using UnityEngine;

/// <summary>
/// Identifies an object across the room and runs RPCs on its scripts.
/// </summary>
public class PhotonView : MonoBehaviour
{
	/// <summary>The view's ID in the room.</summary>
	public int viewID;

	/// <summary>The player that controls the view; null for a scene object (controlled by the master client).</summary>
	public PhotonPlayer owner;

	/// <summary>Whether the local player controls this view.</summary>
	public bool isMine
	{
		get { return owner == null ? PhotonNetwork.isMasterClient : owner == PhotonNetwork.player; }
	}

	/// <summary>
	/// Calls the method on the scripts of this object on the target clients. Other clients are not in this process,
	/// so only the local client runs it: for AllBuffered always, for MasterClient when it is master, for Others never.
	/// </summary>
	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		if (PhotonNetwork.room == null && !PhotonNetwork.offlineMode)
		{
			Debug.LogError("RPC " + methodName + ": not in a room");
			return;
		}
		bool runsHere = target == PhotonTargets.AllBuffered || (target == PhotonTargets.MasterClient && (PhotonNetwork.isMasterClient || PhotonNetwork.offlineMode));
		if (!runsHere)
		{
			return;
		}
		foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
		{
			PhotonNetwork.Call(behaviour, methodName, parameters, false);
		}
	}
}
