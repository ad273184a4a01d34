using UnityEngine;

/// <summary>
/// The hunt's countdown: HuntDefine.HUNT_TIME seconds, shown as seconds and milliseconds, stopped
/// and resumed by the scene (card get, gimmicks, directions) and lengthened by bonuses.
/// </summary>
public class UIHuntTimer : MonoBehaviour
{
	[SerializeField] private UILabel _LabelSec;
	[SerializeField] private UILabel _LabelMSec;

	private float m_Rest = HuntDefine.HUNT_TIME;
	private float m_Elapsed;
	private bool m_IsRun;

	/// <summary>
	/// Stops the countdown.
	/// </summary>
	public void Stop()
	{
		m_IsRun = false;
	}

	/// <summary>
	/// Goes on with the countdown.
	/// </summary>
	public void Resume()
	{
		m_IsRun = true;
	}

	/// <summary>
	/// Starts the countdown again from the full hunt time (the boss fight).
	/// </summary>
	public void Reset()
	{
		m_Rest = HuntDefine.HUNT_TIME;
		UpdateDisplay();
	}

	/// <summary>
	/// Adds seconds to the time left.
	/// </summary>
	public void Add(float time)
	{
		m_Rest += time;
		UpdateDisplay();
	}

	/// <summary>
	/// True once no time is left; while a card is being taken (isCardGet) the end waits for it.
	/// </summary>
	public bool IsEnd(bool isCardGet = false)
	{
		return !isCardGet && m_Rest <= 0f;
	}

	/// <summary>
	/// Whole seconds the hunt has run so far.
	/// </summary>
	public int GetHuntTime()
	{
		return (int)m_Elapsed;
	}

	/// <summary>
	/// Shows the given texts in place of the time.
	/// </summary>
	public void Display(string sec, string msec)
	{
		if (_LabelSec != null) _LabelSec.text = sec;
		if (_LabelMSec != null) _LabelMSec.text = msec;
	}

	void Update()
	{
		if (!m_IsRun || m_Rest <= 0f)
		{
			return;
		}
		float delta = Mathf.Min(AppMng.DeltaTime, m_Rest);
		m_Rest -= delta;
		m_Elapsed += delta;
		UpdateDisplay();
	}

	private void UpdateDisplay()
	{
		int msec = Mathf.CeilToInt(m_Rest * 1000f);
		Display((msec / 1000).ToString("00"), (msec % 1000).ToString("000"));
	}
}
