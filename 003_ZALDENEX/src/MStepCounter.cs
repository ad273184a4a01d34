using ZALDENEX.Net;

/// <summary>
/// Follows the step counters of the mission record from one reply to the next, to tell which
/// direction to play before the next hex: entering a branch, walking a branch, or leaving a byway
/// (hidden root).
/// </summary>
public class MStepCounter
{
	private const int JUNCTION_MAX = 3;

	private int[] m_JunctionState = new int[JUNCTION_MAX];
	private int[] m_JunctionLeast = new int[JUNCTION_MAX];
	private int m_BywayLeast;
	private bool m_HasPrev;

	/// <summary>A junction was entered with this step.</summary>
	public bool isBrunchStart { get; private set; }

	/// <summary>The step was taken on a branch path.</summary>
	public bool isBrunchStep { get; private set; }

	/// <summary>A byway (hidden root) ended with this step.</summary>
	public bool isHiddenRoot { get; private set; }

	/// <summary>The step needs a direction of its own.</summary>
	public bool isEvent
	{
		get { return isBrunchStart || isBrunchStep || isHiddenRoot; }
	}

	public void Init()
	{
		for( int i = 0; i < JUNCTION_MAX; i++ )
		{
			m_JunctionState[i] = 0;
			m_JunctionLeast[i] = 0;
		}
		m_BywayLeast	= 0;
		m_HasPrev		= false;
		isBrunchStart	= false;
		isBrunchStep	= false;
		isHiddenRoot	= false;
	}

	public void Dispose()
	{
		Init();
	}

	/// <summary>
	/// Compares the new record with the previous one. The first record after Init only sets the
	/// counters.
	/// </summary>
	public void UpdateFrom( RocMission mission )
	{
		if( mission == null )
		{
			return;
		}
		int[] state = { mission.Junction0State, mission.Junction1State, mission.Junction2State };
		int[] least = { mission.Junction0LeastCount, mission.Junction1LeastCount, mission.Junction2LeastCount };

		isBrunchStart	= false;
		isBrunchStep	= false;
		isHiddenRoot	= false;
		if( m_HasPrev )
		{
			for( int i = 0; i < JUNCTION_MAX; i++ )
			{
				if( m_JunctionState[i] == 0 && state[i] != 0 )
				{
					isBrunchStart = true;
				}
				else if( least[i] > 0 && least[i] < m_JunctionLeast[i] )
				{
					isBrunchStep = true;
				}
			}
			isHiddenRoot = ( m_BywayLeast > 0 && mission.BywayLeastCount == 0 );
		}

		for( int i = 0; i < JUNCTION_MAX; i++ )
		{
			m_JunctionState[i] = state[i];
			m_JunctionLeast[i] = least[i];
		}
		m_BywayLeast	= mission.BywayLeastCount;
		m_HasPrev		= true;
	}
}
