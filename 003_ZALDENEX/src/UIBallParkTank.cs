/*
 * Counts pitching-machine balls. Each shot hides one ball sprite and updates the remaining label,
 * and the tank reports its maximum after 30 shots.
 */
using UnityEngine;

public class UIBallParkTank : MCView
{
	private const int BALL_NUM_MAX = 30;
	/// <summary>
	/// Counts from 1, so the next sprite index is ball_s_N; it passes 30 only after the thirtieth
	/// shot.
	/// </summary>
	private int m_ballUseCount = 1;
	public void Init()
	{
		InitInternalLabel();
		InitInternalSprite();
		m_ballUseCount = 1;
	}

	public void SetDisp(bool isEnabled)
	{
		gameObject.SetActive(isEnabled);
	}

	public bool IsUseShotMax()
	{
		return m_ballUseCount > BALL_NUM_MAX;
	}

	public void UseShotBall()
	{
		if(IsUseShotMax())
		{
			return;
		}
		// Example: the first shot has a count of 1, shows 29 and hides ball_s_1; the thirtieth
		// shows 0 and raises the count to 31.
		var nokori = BALL_NUM_MAX - m_ballUseCount;
		nokori = Mathf.Clamp(nokori,0,BALL_NUM_MAX);
		Sprites["ball_s_" + m_ballUseCount].enabled = false;
		Labels["Label_BallNumMIN"].text = nokori.ToString();
		m_ballUseCount++;
	}

	private void Start()
	{
	}

	private void Update()
	{

	}
}
