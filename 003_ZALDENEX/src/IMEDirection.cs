/// <summary>
/// Direction played between two hexes of a mission. The plain one plays nothing and ends at its
/// first Update; subclasses show their effect for WaitTime seconds. DidEnd is called once at the end.
/// </summary>
public class IMEDirection
{
	protected MissionUIManager UIMng { get; private set; }

	public System.Action DidEnd;

	/// <summary>Seconds the direction lasts.</summary>
	protected float WaitTime { get; set; }

	private float m_Time = 0f;
	private bool m_IsStart = false;

	public IMEDirection( MissionUIManager uiMng )
	{
		UIMng		= uiMng;
		WaitTime	= 0f;
	}

	/// <summary>
	/// Returns true while the direction still runs.
	/// </summary>
	public bool Update()
	{
		if( !m_IsStart )
		{
			m_IsStart = true;
			OnStart();
		}
		m_Time += AppMng.DeltaTime;
		if( m_Time < WaitTime )
		{
			return true;
		}
		OnEnd();
		if( DidEnd != null )
		{
			System.Action didEnd = DidEnd;
			DidEnd = null;
			didEnd();
		}
		return false;
	}

	protected virtual void OnStart()
	{
	}

	protected virtual void OnEnd()
	{
	}
}
