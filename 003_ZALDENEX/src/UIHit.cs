using UnityEngine;

/// <summary>
/// The short marks of the hunt: "hit", "miss" and "+10 sec", each an object under this one shown
/// for a moment.
/// </summary>
public class UIHit : MonoBehaviour
{
	public enum EDisp
	{
		eHit,
		eMiss,
		e10SecUp,
	}

	/// <summary>
	/// Seconds a mark stays.
	/// </summary>
	private const float DISP_TIME = 0.5f;

	/// <summary>
	/// The mark objects, in EDisp order.
	/// </summary>
	[SerializeField] private GameObject[] _Disp = new GameObject[0];

	private float[] m_HideTime = new float[System.Enum.GetValues(typeof(EDisp)).Length];

	/// <summary>
	/// Shows the mark (again from the start when it is shown already).
	/// </summary>
	public void Play(EDisp disp)
	{
		int index = (int)disp;
		if (index >= _Disp.Length || _Disp[index] == null)
		{
			return;
		}
		_Disp[index].SetActive(true);
		m_HideTime[index] = Time.realtimeSinceStartup + DISP_TIME;
	}

	void Update()
	{
		for (int i = 0; i < Mathf.Min(_Disp.Length, m_HideTime.Length); i++)
		{
			if (_Disp[i] != null && _Disp[i].activeSelf && Time.realtimeSinceStartup >= m_HideTime[i])
			{
				_Disp[i].SetActive(false);
			}
		}
	}
}
