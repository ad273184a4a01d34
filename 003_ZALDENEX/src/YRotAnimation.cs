/*
 * Turns the object about the Y axis from _AnimFromRot to _AnimToRot over _AnimTime, after waiting
 * _DelayTime, then sends _callWhenEnd to _eventReceiver. The component's enabled flag is the
 * playing state that isAnim reads. Start turns it off unless auto play is set, Play turns it on,
 * and setEnded turns it off.
 */
using UnityEngine;

public class YRotAnimation : MonoBehaviour
{
	//--------------------------------------------------------------------------------
	public bool  _isAutoPlay = false;
	public bool  _Replay = false;
	public float _DelayTime = 0.0f;
	public float _AnimTime = 0.0f;
	public float _AnimFromRot = 0.0f;
	public float _AnimToRot = 0.0f;
	public int   _Ease = 3;
	public GameObject _eventReceiver;
	public string _callWhenEnd = string.Empty;
	
	Timer m_DelayTimer = new Timer(true);
	Timer m_AnimTimer = new Timer(true);
	
	public bool isAnim{ get{ return enabled; } }
	
	//--------------------------------------------------------------------------------
	public void Play()
	{
		m_DelayTimer.Set( _DelayTime );
		m_AnimTimer.Set( _AnimTime );
		transform.localRotation = Quaternion.Euler( Vector3.zero );
		_isAutoPlay = true;
		enabled = true;
	}

	//--------------------------------------------------------------------------------
	void Start()
	{
		if( _isAutoPlay == false )
		{
			enabled = false;
			return;
		}
		
		Play();
	}
	
	//--------------------------------------------------------------------------------
	void Update()
	{
		// _Replay acts as a one-shot restart flag that can be set from outside the class.
		if( _Replay )
		{
			_Replay = false;
			Play();
		}

		if( m_DelayTimer.Update() == false )
		{
			// The animation timer is held at its start until the delay has passed.
			m_AnimTimer.Reset();
			return;
		}
		
		
		if( m_AnimTimer.Update() )
		{
			setEnded();
			return;
		}
		
		// Eases out by the power _Ease. At _Ease 3 and PastRate 0.5 the ratio is 1 - 0.5^3 =
		// 0.875, so a turn from 0 to 90 stands at 78.75.
		float ratio = 1.0f - Mathf.Pow( 1.0f - m_AnimTimer.PastRate, _Ease );
		SetRotation( ratio );
	}
	
	//--------------------------------------------------------------------------------
	void SetRotation( float ratio )
	{
		transform.eulerAngles = new Vector3( 0.0f, _AnimToRot * ratio + _AnimFromRot * (1 - ratio), 0.0f);
	}

	//--------------------------------------------------------------------------------
	public void setEnded()
	{
		SetRotation( 1.0f );
		enabled = false;

		if( _eventReceiver != null ){ _eventReceiver.SendMessage( _callWhenEnd ); }
	}
}
