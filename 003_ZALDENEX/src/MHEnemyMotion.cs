using UnityEngine;

/// <summary>
/// Plays a multi hunt enemy's animations: each EAnim is the model's clip whose name contains the
/// motion's name (e.g. "idle01" for eIdle01).
/// </summary>
public class MHEnemyMotion
{
	public enum EAnim
	{
		eIdle01,
		eMove01,
		eMove02,
		eMove03,
		eJump01,
		eJump02,
		eJump03,
		eJump04,
		eAttack01,
		eDamage01,
		eDamage02,
		eDamage03,
		eDamage04,
		eDead01,
	}

	/// <summary>Part of the clip name of each EAnim, in the enum's order.</summary>
	private static readonly string[] ANIM_NAME = {
		"idle01",
		"move01", "move02", "move03",
		"jump01", "jump02", "jump03", "jump04",
		"attack01",
		"Damage01", "Damage02", "Damage03", "Damage04",
		"dead01",
	};

	private Animation m_Anim;
	private string m_PlayName = string.Empty;

	public MHEnemyMotion(Animation anim)
	{
		m_Anim = anim;
	}

	/// <summary>True while the clip last played is still playing.</summary>
	public bool IsPlaying
	{
		get { return m_Anim != null && m_PlayName != string.Empty && m_Anim.IsPlaying(m_PlayName); }
	}

	/// <summary>
	/// Plays the motion once, straight away.
	/// </summary>
	public void PlayAnimation(EAnim anim)
	{
		PlayAnimation(anim, false, 1.0f, 0.0f, false);
	}

	/// <summary>
	/// Plays the motion at speed, looped or once, blending over blendTime; with queue it starts when
	/// the current clip ends. A motion the model has no clip for is skipped.
	/// </summary>
	public void PlayAnimation(EAnim anim, bool isLoop, float speed, float blendTime, bool queue)
	{
		string name = GetClipName(anim);
		if (name == string.Empty)
		{
			return;
		}
		AnimationState state = m_Anim[name];
		state.speed = speed;
		state.wrapMode = isLoop ? WrapMode.Loop : WrapMode.Once;
		if (queue)
		{
			m_Anim.CrossFadeQueued(name, blendTime);
		}
		else
		{
			m_Anim.CrossFade(name, blendTime);
		}
		m_PlayName = name;
	}

	/// <summary>
	/// Seconds the motion takes at its speed; 0 when the model has no clip for it.
	/// </summary>
	public float GetAnimLength(EAnim anim)
	{
		string name = GetClipName(anim);
		if (name == string.Empty)
		{
			return 0.0f;
		}
		AnimationState state = m_Anim[name];
		return (state.speed == 0.0f) ? state.length : state.length / Mathf.Abs(state.speed);
	}

	private string GetClipName(EAnim anim)
	{
		if (m_Anim == null)
		{
			return string.Empty;
		}
		string part = ANIM_NAME[(int)anim];
		foreach (AnimationState state in m_Anim)
		{
			if (state.name.IndexOf(part) >= 0)
			{
				return state.name;
			}
		}
		return string.Empty;
	}
}
