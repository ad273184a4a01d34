/// <summary>
/// Direction of a branch: entering a junction shows the branch hint while the player walks in.
/// </summary>
public class MEDirBrunch : IMEDirection
{
	private const float TIME = 1.0f;

	private bool m_IsStart;

	public MEDirBrunch( bool isStart, MissionUIManager uiMng ) : base( uiMng )
	{
		m_IsStart	= isStart;
		WaitTime	= TIME;
	}

	protected override void OnStart()
	{
		if( m_IsStart )
		{
			UIMng.EventUIMng.Disp( MEventUIMng.EEvent.eBrunch, false );
		}
	}

	protected override void OnEnd()
	{
		if( m_IsStart )
		{
			UIMng.EventUIMng.Undisp();
		}
	}
}
