using UnityEngine;

/// <summary>
/// The rifle drawn at the side of the hunt screen: its reload motion plays while the bullets are
/// loaded.
/// </summary>
public class UIRifle : MonoBehaviour
{
	private Animation m_Anim;

	public void Init()
	{
		m_Anim = GetComponentInChildren<Animation>();
		Stop();
	}

	/// <summary>
	/// Plays the reload motion.
	/// </summary>
	public void Play()
	{
		if (m_Anim != null)
		{
			m_Anim.Play();
		}
	}

	/// <summary>
	/// Stops the reload motion and rewinds it.
	/// </summary>
	public void Stop()
	{
		if (m_Anim != null)
		{
			m_Anim.Stop();
		}
	}
}
