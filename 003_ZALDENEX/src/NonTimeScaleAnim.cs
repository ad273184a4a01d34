using UnityEngine;

/// <summary>
/// Plays a clip of a legacy Animation on real time (Time.realtimeSinceStartup) instead of game
/// time, so that UI effects go on while the game is slowed or paused by Time.timeScale.
/// The engine's own advance of the clip is held (speed 0) and the time is stepped here each frame.
/// </summary>
public class NonTimeScaleAnim : MonoBehaviour
{
	private Animation m_Anim;
	private AnimationState m_State;
	private float m_Speed;
	private bool m_IsPlaying;
	private bool m_IsPause;
	private float m_LastRealtime;

	/// <summary>
	/// Takes the Animation whose clips this plays.
	/// </summary>
	public void Init(Animation anim)
	{
		m_Anim = anim;
		m_State = null;
		m_IsPlaying = false;
		m_IsPause = false;
	}

	/// <summary>
	/// Plays the named clip from its start, or from startTime seconds into it.
	/// </summary>
	public void Play(string name, float startTime = 0f)
	{
		if (!Take(name))
		{
			return;
		}
		m_Anim.Play(name);
		m_State.time = startTime;
		m_IsPlaying = true;
		m_IsPause = false;
		m_LastRealtime = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// Stops the named clip and rewinds it.
	/// </summary>
	public void Stop(string name)
	{
		if (m_Anim == null)
		{
			return;
		}
		m_Anim.Stop(name);
		if (m_State != null && m_State.name == name)
		{
			m_IsPlaying = false;
			m_IsPause = false;
		}
	}

	/// <summary>
	/// Holds the named clip where it is, or at the given time, showing that frame.
	/// </summary>
	public void Pause(string name)
	{
		if (!Take(name))
		{
			return;
		}
		Pause(name, m_State.time);
	}

	/// <summary>
	/// Holds the named clip at the given time, showing that frame.
	/// </summary>
	public void Pause(string name, float time)
	{
		if (!Take(name))
		{
			return;
		}
		if (!m_State.enabled)
		{
			m_Anim.Play(name);
		}
		m_State.time = time;
		m_IsPlaying = true;
		m_IsPause = true;
	}

	/// <summary>
	/// Goes on with the named clip after a pause.
	/// </summary>
	public void Resume(string name)
	{
		if (!Take(name) || !m_IsPlaying)
		{
			return;
		}
		m_IsPause = false;
		m_LastRealtime = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// True while the clip last played has not reached its end (a paused clip counts as playing).
	/// </summary>
	public bool IsPlaying()
	{
		return m_IsPlaying;
	}

	/// <summary>
	/// Makes the named clip the one stepped here; false when the Animation has no such clip.
	/// </summary>
	private bool Take(string name)
	{
		if (m_Anim == null)
		{
			return false;
		}
		AnimationState state = m_Anim[name];
		if (state == null)
		{
			return false;
		}
		if (state != m_State)
		{
			if (m_State != null)
			{
				m_State.speed = m_Speed;
			}
			m_State = state;
			m_Speed = state.speed;
			state.speed = 0f;
		}
		return true;
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		float delta = now - m_LastRealtime;
		m_LastRealtime = now;
		if (!m_IsPlaying || m_IsPause)
		{
			return;
		}
		if (!m_State.enabled)
		{
			// Another Play on the Animation took it over.
			m_IsPlaying = false;
			return;
		}
		m_State.time += delta * m_Speed;
		WrapMode mode = (m_State.wrapMode != WrapMode.Default) ? m_State.wrapMode : m_Anim.wrapMode;
		if (m_State.time < m_State.length)
		{
			return;
		}
		switch (mode)
		{
		case WrapMode.Loop:
		case WrapMode.PingPong:
			m_State.time = (m_State.length > 0f) ? m_State.time % m_State.length : 0f;
			break;
		case WrapMode.ClampForever:
			m_State.time = m_State.length;
			break;
		default:
			m_Anim.Stop(m_State.name);
			m_IsPlaying = false;
			break;
		}
	}
}
