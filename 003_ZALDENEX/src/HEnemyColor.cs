/*
 * Tints an enemy's matching materials each frame: Init stores the mesh name and seeds the break
 * state, and Update advances that state and then runs the handler for the current mode. Only
 * materials whose name contains the mesh name are recolored. A normal enemy turns red when a break
 * starts, holds the red for one second, fades to black and goes back to normal. A bonus enemy
 * pulses between black and yellow instead, and PlayDeadAnim locks breaks and stops the recoloring.
 */
using UnityEngine;

public class HEnemyColor : MonoBehaviour
{
	private enum EState
	{
		eNormal,
		eBreak,
		eBonus,
		eDead,
	}

	private EState m_State;

	private enum EBreak
	{
		eWait,
		eDelay,
		eFade,
	}
	private EBreak m_Break;

	private bool m_Init;
	private float m_Time;

	private const float BONUS_BLINK_RATE = 2.5f;

	private Color BONUS_YELLOW_COLOR = new Color(0.33f, 0.33f, 0.0f, 1.0f);
	private Color BREAK_RED_COLOR = new Color(0.35f, 0.0f, 0.0f, 1.0f);

	private const float BREAK_WAIT_ANIM_TIME = 1.0f;
	private const float DEAD_ANIM_TIME = 0.8f;
	private float m_BreakTime;

	private HEnemyBreakState m_BreakState = new HEnemyBreakState();

	private string m_MeshName = string.Empty;

	public void Init(string meshName, int stageIdx, bool isBonus, HEnemyBaseParam param)
	{
		m_MeshName = meshName;
		// The break state takes one normal and one break time: each is drawn from the parameter range.
		m_BreakState.Init(stageIdx, Random.Range(param.NormalTimeMin, param.NormalTimeMax), Random.Range(param.BreakTimeMin, param.BreakTimeMax));
		// Bonus enemies never enter the break path, because only NormalAnim switches the state to
		// eBreak.
		m_State = (isBonus ? EState.eBonus : EState.eNormal);
		m_Init = true;
	}

	public bool IsBreak()
	{
		return m_BreakState.IsBreak();
	}

	public void LockBreak()
	{
		m_BreakState.LockBreak();
	}

	public void AlwaysLockBreak()
	{
		m_BreakState.AlwaysLockBreak();
	}

	public void PlayDeadAnim()
	{
		// Locking first keeps the break state from starting a new red flash after death.
		LockBreak();
		m_Time = 0.0f;
		m_State = EState.eDead;
	}

	private void Start()
	{
	}
	
	private void Update()
	{
		if (m_Init == false)
		{
			return;
		}
		
		m_BreakState.Exec();

		switch (m_State)
		{
		case EState.eNormal:
			NormalAnim();
			break;
		case EState.eBreak:
			BreakAnim();
			break;
		case EState.eBonus:
			BonusAnim();
			break;
		case EState.eDead:
			DeadAnim();
			break;
		}
	}

	private void NormalAnim()
	{
		if (m_BreakState.IsBreak() == false)
		{
			return;
		}

		m_Time = 0.0f;
		m_BreakTime = m_BreakState.BreakTime();
		m_State = EState.eBreak;

		m_Break = EBreak.eDelay;
		foreach (Material pMaterial in gameObject.renderer.materials)
		{
			if (pMaterial.name.IndexOf(m_MeshName) >= 0)
			{
				pMaterial.color = BREAK_RED_COLOR;
			}
		}
	}

	private void BreakAnim()
	{
		// While the break is held permanently, the color stays at break red and the timers do not
		// advance.
		if (m_BreakState.IsAlwaysBreak())
		{
			return;
		}

		m_Time += AppMng.DeltaTime;

		switch (m_Break)
		{
		case EBreak.eWait:
			break;
		case EBreak.eDelay:
			if (m_Time >= BREAK_WAIT_ANIM_TIME)
			{
				m_Time = 0.0f;
				m_Break = EBreak.eFade;
			}
			break;
		case EBreak.eFade:
			// The fade gets the break time left after the one-second hold. At one second or less
			// this is zero or below, so the color snaps to black on the first fade frame.
			float time = m_BreakTime - BREAK_WAIT_ANIM_TIME;
			if (m_Time >= time)
			{
				foreach (Material pMaterial in gameObject.renderer.materials)
				{
					if (pMaterial.name.IndexOf(m_MeshName) >= 0)
					{
						pMaterial.color = Color.black;
					}
				}

				m_Time = 0.0f;
				m_State = EState.eNormal;
				m_Break = EBreak.eWait;
			}
			else
			{
				// Each channel falls linearly toward zero. With a break time of 3.0 the fade lasts
				// 2.0 seconds, and at 1.0 second red is 0.35 - 0.35 * 0.5 = 0.175.
				float r = BREAK_RED_COLOR.r - BREAK_RED_COLOR.r * (m_Time / time);
				float g = BREAK_RED_COLOR.g - BREAK_RED_COLOR.g * (m_Time / time);
				float b = BREAK_RED_COLOR.b - BREAK_RED_COLOR.b * (m_Time / time);
				foreach (Material pMaterial in gameObject.renderer.materials)
				{
					if (pMaterial.name.IndexOf(m_MeshName) >= 0)
					{
						pMaterial.color = new Color(r, g, b, 1.0f);
					}
				}
			}
			break;
		}
	}

	private void BonusAnim()
	{
		// The weight |cos(2.5 * Time.time)| repeats about every 1.26 seconds, giving full yellow
		// at its peaks and black at its zeros.
		Color color = Color.Lerp(Color.black, BONUS_YELLOW_COLOR, Mathf.Abs(Mathf.Cos(BONUS_BLINK_RATE * Time.time)));
		color.a = 1.0f;

		foreach (Material pMaterial in gameObject.renderer.materials)
		{
			if (pMaterial.name.IndexOf(m_MeshName) >= 0)
			{
				pMaterial.color = color;
			}
		}
	}

	private void DeadAnim()
	{
	}
}
