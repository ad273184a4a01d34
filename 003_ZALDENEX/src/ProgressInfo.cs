/// <summary>
/// Progress counts of a mission quest as last read, so that the progress rows can be redrawn from
/// them while updates are paused: the sums of beaten enemies and cleared events, and the count of
/// each target (by target index) for quests with several targets.
/// </summary>
public class ProgressInfo
{
	private const int TARGET_MAX = 8;

	private int m_EnemySum;
	private int m_EventSum;
	private int[] m_Enemy = new int[TARGET_MAX];
	private int[] m_Event = new int[TARGET_MAX];

	public void Init()
	{
		m_EnemySum = 0;
		m_EventSum = 0;
		for( int i = 0; i < TARGET_MAX; i++ )
		{
			m_Enemy[i] = 0;
			m_Event[i] = 0;
		}
	}

	public void Set( QuestInfo info )
	{
		Init();
		m_EnemySum = info.GetClearEnemySum_Now();
		m_EventSum = info.GetClearEventSum_Now();
		if( !info.IsMultiplyProgress )
		{
			return;
		}
		ZALDENEX.Net.Tm_mission_list mission = ZALDENEXApp.SharedInstance.ParamManager.GetTmMissionList( info.SeanarioID );
		if( mission == null )
		{
			return;
		}
		int[] enemyIds = { mission.clear_enemy_id_0, mission.clear_enemy_id_1, mission.clear_enemy_id_2, mission.clear_enemy_id_3,
						   mission.clear_enemy_id_4, mission.clear_enemy_id_5, mission.clear_enemy_id_6, mission.clear_enemy_id_7 };
		int[] eventIds = { mission.clear_event_id_0, mission.clear_event_id_1, mission.clear_event_id_2, mission.clear_event_id_3,
						   mission.clear_event_id_4, mission.clear_event_id_5, mission.clear_event_id_6, mission.clear_event_id_7 };
		for( int i = 0; i < TARGET_MAX; i++ )
		{
			m_Enemy[i] = info.GetClearEnemyNum_Now( enemyIds[i] );
			m_Event[i] = info.GetClearEventNum_Now( eventIds[i] );
		}
	}

	/// <summary>
	/// The sum, or with isMultiply the count of target index (0 past the last target).
	/// </summary>
	public int Get( bool isEnemyCount, bool isMultiply, int index )
	{
		if( !isMultiply )
		{
			return isEnemyCount ? m_EnemySum : m_EventSum;
		}
		if( index < 0 || index >= TARGET_MAX )
		{
			return 0;
		}
		return isEnemyCount ? m_Enemy[index] : m_Event[index];
	}
}
