/*
 * Plays every child TweenScale and TweenAlpha together and calls DidEnd once the longest of them
 * should have finished. Init must run before Play: it records the end time and hides the object.
 * Play shows the object and starts the tweens, and Update counts time only while animating.
 */
using UnityEngine;

public class HomeUITutorialAnim : MonoBehaviour
{
	private TweenScale[] m_Ts = null;
	private TweenAlpha[] m_Ta = null;

	public System.Action DidEnd;
	private enum EStep
	{
		eWait = 0,
		eAnim,
	};

	private EStep m_Step = EStep.eWait;

	private bool m_Init = false;

	private float m_Time = 0;

	private float m_EndAnimTime = 0.0f;
	
	public void Init()
	{
		if( m_Init )
		{
			return;
		}
		m_EndAnimTime = 0.0f;

		m_Ts = transform.GetComponentsInChildren<TweenScale>();
		for( int i = 0; i < m_Ts.Length; ++i )
		{
			m_Ts[i].enabled = false;

			// End time is the largest duration + delay: tweens of 0.5 + 0.2 and 1.0 + 0 give 1.0
			// s.
			if( m_Ts[i].duration + m_Ts[i].delay > m_EndAnimTime )
			{
				m_EndAnimTime = m_Ts[i].duration + m_Ts[i].delay;
			}
		}

		m_Ta = transform.GetComponentsInChildren<TweenAlpha>();
		for( int i = 0; i < m_Ta.Length; ++i )
		{
			m_Ta[i].enabled = false;

			if( m_Ta[i].duration + m_Ta[i].delay > m_EndAnimTime )
			{
				m_EndAnimTime = m_Ta[i].duration + m_Ta[i].delay;
			}
		}

		Stop();

		m_Init = true;
	}

	public void Play()
	{
		gameObject.SetActive( true );

		for ( int i = 0; i < m_Ts.Length; ++i )
		{
			m_Ts[i].enabled = true;
		}

		for ( int i = 0; i < m_Ta.Length; ++i )
		{
			m_Ta[i].enabled = true;
		}

		m_Time = 0;

		m_Step = EStep.eAnim;
	}

	public void Stop()
	{
		m_Time = 0;

		m_Step = EStep.eWait;

		gameObject.SetActive( false );
	}

	void Start()
	{
	}

	void Update()
	{
		if( m_Init == false )
		{
			return;
		}

		switch( m_Step )
		{
			case EStep.eWait:
				
				break;

			case EStep.eAnim:
				m_Time += AppMng.DeltaTime;
				if ( (m_Time) >= (m_EndAnimTime))
				{
					m_Time = 0;

					m_Step = EStep.eWait;

					// DidEnd must be assigned; it runs once per Play, after the step has returned
					// to eWait.
					DidEnd();
				}
				break;
		}
	}
}
