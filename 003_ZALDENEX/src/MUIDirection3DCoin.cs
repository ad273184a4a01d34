/// <summary>
/// Coin toss at a mission branch: the toss runs for a fixed time after StartAnim and then shows
/// whether it came up right (the outcome is decided by the floor manager beforehand).
/// </summary>
public class MUIDirection3DCoin
{
	private const float ANIM_TIME = 1.5f;

	private M3DDirectionMng m_Dir3DMng;
	private bool m_IsLeft;
	private float m_Time;
	private bool m_IsPlay;
	private System.Action m_DidEnd;

	public bool isEnd { get; private set; }

	public bool isSuccess { get; private set; }

	/// <summary>
	/// isLeft: the correct way of the branch is the left one.
	/// </summary>
	public MUIDirection3DCoin( M3DDirectionMng dir3DMng, bool isLeft )
	{
		m_Dir3DMng	= dir3DMng;
		m_IsLeft	= isLeft;
		isEnd		= true;
	}

	/// <summary>
	/// The correct way shown by the coin once it has landed.
	/// </summary>
	public bool isLeft
	{
		get { return m_IsLeft; }
	}

	public void StartAnim( bool success )
	{
		isSuccess	= success;
		isEnd		= false;
		m_IsPlay	= true;
		m_Time		= 0f;
	}

	public void setDidEnd( System.Action didEnd )
	{
		m_DidEnd = didEnd;
	}

	public void Update()
	{
		if( !m_IsPlay )
		{
			return;
		}
		m_Time += AppMng.DeltaTime;
		if( m_Time < ANIM_TIME )
		{
			return;
		}
		m_IsPlay	= false;
		isEnd		= true;
		if( m_DidEnd != null )
		{
			System.Action didEnd = m_DidEnd;
			m_DidEnd = null;
			didEnd();
		}
	}
}
