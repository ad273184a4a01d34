/*
 * Times a cycle that alternates between a normal phase and a break phase, advanced by Exec with
 * Time.deltaTime each frame. LockBreak freezes the cycle in the normal phase, and AlwaysLockBreak
 * switches to a permanent break that Exec leaves alone.
 */
using UnityEngine;

public class HEnemyBreakState
{
	private enum EState
	{
		eNormal,
		eBreak,
		eAlwaysBreak
	}

	private HEnemyBreakState.EState m_State;

	private float m_Time;

	private float m_TargetTime;

	private bool m_BreakLock;

	private float m_NormalTime = 0.1f;

	private float m_BreakTime = 1f;

	public void Init(int stageIdx, float normalTime, float breakTime)
	{
		this.m_NormalTime = normalTime;
		this.m_BreakTime = breakTime;
		// Starting in eBreak with a target of 0 means the first Exec with a positive deltaTime
		// moves to eNormal, so the initial break lasts one frame.
		this.m_State = HEnemyBreakState.EState.eBreak;
		this.m_Time = 0f;
		this.m_TargetTime = 0f;
		this.m_BreakLock = false;
	}

	public void Exec()
	{
		if (this.m_BreakLock)
		{
			return;
		}
		HEnemyBreakState.EState state = this.m_State;
		if (state == HEnemyBreakState.EState.eAlwaysBreak)
		{
			return;
		}
		if (state != HEnemyBreakState.EState.eNormal)
		{
			if (state == HEnemyBreakState.EState.eBreak)
			{
				this.m_Time += Time.deltaTime;
				if (this.m_Time > this.m_TargetTime)
				{
					this.m_TargetTime = this.m_NormalTime;
					this.m_Time = 0f;
					this.m_State = HEnemyBreakState.EState.eNormal;
				}
			}
		}
		else
		{
			this.m_Time += Time.deltaTime;
			if (this.m_Time > this.m_TargetTime)
			{
				this.m_TargetTime = this.m_BreakTime;
				this.m_Time = 0f;
				this.m_State = HEnemyBreakState.EState.eBreak;
			}
		}
	}

	public bool IsBreak()
	{
		// IsBreak is false in eAlwaysBreak; callers must check IsAlwaysBreak separately.
		return this.m_State == HEnemyBreakState.EState.eBreak;
	}

	public bool IsAlwaysBreak()
	{
		return this.m_State == HEnemyBreakState.EState.eAlwaysBreak;
	}

	public void LockBreak()
	{
		if (this.m_State != HEnemyBreakState.EState.eAlwaysBreak)
		{
			this.m_State = HEnemyBreakState.EState.eNormal;
		}
		this.m_BreakLock = true;
	}

	public void AlwaysLockBreak()
	{
		this.Init(0, 0f, 0f);
		this.m_State = HEnemyBreakState.EState.eAlwaysBreak;
		this.m_BreakLock = false;
	}

	/// <summary>
	/// Returns the length of the current phase: normalTime while normal, breakTime while breaking,
	/// and 0 right after Init or AlwaysLockBreak.
	/// </summary>
	public float BreakTime()
	{
		return this.m_TargetTime;
	}
}
