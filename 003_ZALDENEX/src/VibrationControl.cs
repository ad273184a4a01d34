using UnityEngine;

/// <summary>
/// Device vibration: a number of short vibrations spaced out over the following frames (a card
/// get, an air strike). Only one runs at a time; a new request replaces the one running unless it
/// asks to wait.
/// </summary>
public class VibrationControl : MonoBehaviour
{
	/// <summary>Vibration patterns by what happened.</summary>
	public enum EVibration
	{
		eCardGet = 1,
		eAirSupport = 3,
	}

	private const float INTERVAL = 0.2f;

	private static VibrationControl s_Inst;

	private int m_Rest;
	private float m_Wait;

	public static VibrationControl Open()
	{
		if( s_Inst == null )
		{
			GameObject obj = new GameObject( "VibrationControl" );
			DontDestroyOnLoad( obj );
			s_Inst = obj.AddComponent<VibrationControl>();
		}
		return s_Inst;
	}

	public bool IsPlay
	{
		get { return m_Rest > 0; }
	}

	public void PlayVibration( int count )
	{
		PlayVibration( count, false );
	}

	/// <summary>
	/// count vibrations; isAdd adds them to those still waiting instead of replacing them.
	/// </summary>
	public void PlayVibration( int count, bool isAdd )
	{
		m_Rest = isAdd ? m_Rest + count : count;
		m_Wait = 0f;
	}

	public void PlayVibration( EVibration type, bool isAdd )
	{
		PlayVibration( (int)type, isAdd );
	}

	private void Update()
	{
		if( m_Rest <= 0 )
		{
			return;
		}
		m_Wait -= AppMng.DeltaTime;
		if( m_Wait > 0f )
		{
			return;
		}
		Handheld.Vibrate();
		m_Rest--;
		m_Wait = INTERVAL;
	}
}
