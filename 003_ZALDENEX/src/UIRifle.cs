using UnityEngine;

/// <summary>
/// Rifle of the hunt screen: its animation plays while the player fires and stops otherwise.
/// </summary>
public class UIRifle : MonoBehaviour
{
	private Animation m_Anim;

	public bool IsPlay { get; private set; }

	public void Init()
	{
		m_Anim	= GetComponentInChildren<Animation>( true );
		IsPlay	= false;
		Stop();
	}

	public void Play()
	{
		IsPlay = true;
		if( m_Anim != null )
		{
			m_Anim.Play();
		}
	}

	public void Stop()
	{
		IsPlay = false;
		if( m_Anim != null )
		{
			m_Anim.Stop();
		}
	}
}
