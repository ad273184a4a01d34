using UnityEngine;

/// <summary>
/// Root of the card battle's gauges: the HP/MP gauge and the gear of each side, and the camera
/// that draws them (also used by the battle start and result windows).
/// </summary>
public class CBUIGageRoot : MonoBehaviour
{
	[SerializeField] private CBUIHealthGage m_LeftGage;
	[SerializeField] private CBUIHealthGage m_RightGage;
	[SerializeField] private CBUIEquipGear m_LeftGear;
	[SerializeField] private CBUIEquipGear m_RightGear;
	[SerializeField] private Camera m_Camera;

	public Camera MainCamera
	{
		get { return m_Camera; }
	}

	public CBUIHealthGage GetGage( bool isLeft )
	{
		return isLeft ? m_LeftGage : m_RightGage;
	}

	public CBUIEquipGear GetGear( bool isLeft )
	{
		return isLeft ? m_LeftGear : m_RightGear;
	}

	/// <summary>Shows the gauges (their camera starts drawing).</summary>
	public void Set()
	{
		if( m_Camera != null )
		{
			m_Camera.enabled = true;
		}
	}
}
