using UnityEngine;

/// <summary>
/// The "now loading" indicator shown over the screen while requests or loads run.
/// </summary>
public class View_NowLoading : MonoBehaviour
{
	public static View_NowLoading SharedInstance { get; private set; }

	bool m_IsVisibleLock = false;
	Vector3 m_BasePosition = Vector3.zero;

	/// <summary>
	/// True while the indicator is shown.
	/// </summary>
	public bool IsVisible { get; private set; }

	/// <summary>
	/// While true the indicator stays shown across several requests.
	/// </summary>
	public bool IsVisibleLock
	{
		get { return m_IsVisibleLock; }
		set
		{
			m_IsVisibleLock = value;
			IsVisible = value;
		}
	}

	void Awake()
	{
		SharedInstance = this;
		m_BasePosition = transform.localPosition;
	}

	void OnDestroy()
	{
		if (SharedInstance == this) SharedInstance = null;
	}

	/// <summary>
	/// Hides the indicator now, dropping any lock.
	/// </summary>
	public void ForceVisibleOff()
	{
		m_IsVisibleLock = false;
		IsVisible = false;
	}

	/// <summary>
	/// Moves the indicator by offset from its usual place.
	/// </summary>
	public void SetOffset(Vector3 offset)
	{
		transform.localPosition = m_BasePosition + offset;
	}

	public void ResetOffset()
	{
		transform.localPosition = m_BasePosition;
	}
}
