using UnityEngine;

/// <summary>
/// A one-shot direction of the hunt screen ("start", "finish", "boss appears"): its object is
/// shown while its animation plays (or for a moment when it has none), on real time.
/// </summary>
public class UIHuntDirection : MonoBehaviour
{
	/// <summary>
	/// Seconds shown when the object has no animation.
	/// </summary>
	private const float DEFAULT_TIME = 1.5f;

	private float m_EndTime = -1f;

	/// <summary>
	/// Shows the direction and plays its animation.
	/// </summary>
	public void Play()
	{
		gameObject.SetActive(true);
		float length = DEFAULT_TIME;
		Animation anim = GetComponentInChildren<Animation>();
		if (anim != null && anim.clip != null)
		{
			anim.Play();
			length = anim.clip.length;
		}
		m_EndTime = Time.realtimeSinceStartup + length;
	}

	/// <summary>
	/// Shows the direction (the same as Play).
	/// </summary>
	public void Disp()
	{
		Play();
	}

	public bool IsPlaying()
	{
		return Time.realtimeSinceStartup < m_EndTime;
	}

	void Update()
	{
		if (m_EndTime >= 0f && !IsPlaying())
		{
			m_EndTime = -1f;
			gameObject.SetActive(false);
		}
	}
}
