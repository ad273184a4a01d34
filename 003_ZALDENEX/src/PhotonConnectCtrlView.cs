using UnityEngine;

/// <summary>
/// The log side of PhotonConnectCtrl: writes what happens on the Photon connection, tagged with the
/// connection state of the model.
/// </summary>
public class PhotonConnectCtrlView : MonoBehaviour
{
	private PhotonConnectCtrlModel m_Model;

	public void Init(PhotonConnectCtrlModel model)
	{
		m_Model = model;
	}

	public void Log(string message)
	{
		Debug.Log(Format(message));
	}

	public void LogWarning(string message)
	{
		Debug.LogWarning(Format(message));
	}

	public void Dispose()
	{
		m_Model = null;
	}

	private string Format(string message)
	{
		if (m_Model == null)
		{
			return "[Photon] " + message;
		}
		return "[Photon" + (m_Model.IsCoonected ? " connected" : "") + (m_Model.IsJoinRoom ? " room " + m_Model.JoinRoomName : "")
			+ (m_Model.IsMasterClient ? " master" : "") + "] " + message;
	}
}
