// Stand-in for PUN's PhotonHandler: the hidden object whose Update sends the queued Photon callbacks each frame.
using UnityEngine;

/// <summary>
/// Sends PhotonNetwork's queued callbacks once a frame.
/// </summary>
internal class PhotonHandler : MonoBehaviour
{
	void Update()
	{
		PhotonNetwork.DispatchMessages();
	}
}
