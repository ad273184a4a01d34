using System;
using UnityEngine;

/// <summary>
/// Plays the animations under the object it is put on (campaign joined / complete / end
/// directions) and reports their end; isAnim is true while they play.
/// </summary>
public class DirectionRoot : MonoBehaviour
{
	private Animation[] m_Anims = new Animation[0];
	private Action m_DidEnd;

	public bool isAnim { get; private set; }

	public void Init()
	{
		m_Anims	= GetComponentsInChildren<Animation>( true );
		isAnim	= false;
	}

	public void Play( Action didEnd )
	{
		m_DidEnd = didEnd;
		isAnim = true;
		foreach( Animation anim in m_Anims )
		{
			anim.Play();
		}
	}

	private void Update()
	{
		if( !isAnim )
		{
			return;
		}
		foreach( Animation anim in m_Anims )
		{
			if( anim != null && anim.isPlaying )
			{
				return;
			}
		}
		isAnim = false;
		if( m_DidEnd != null )
		{
			Action didEnd = m_DidEnd;
			m_DidEnd = null;
			didEnd();
		}
	}
}
