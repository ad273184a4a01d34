using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The buildings of the home map and their quest state. The placement table is fixed: one
/// building of each kind, numbered by dungeon icon ID from 1.
/// </summary>
public class QuestBuildingInfoMng
{
	/// <summary>
	/// Map positions of the buildings, in QuestDefine.EBuilding order.
	/// </summary>
	private static readonly Vector2[] BUILDING_POS = new Vector2[]
	{
		new Vector2( -160f,  80f ),
		new Vector2(  160f,  80f ),
		new Vector2( -160f, -80f ),
		new Vector2(  160f, -80f ),
	};

	private List<QuestBuildingData> m_BuildingData = new List<QuestBuildingData>();

	private List<QuestBuildingInfo> m_BuildingInfo = new List<QuestBuildingInfo>();

	public static QuestBuildingInfoMng Inst
	{
		get
		{
			return QuestMng.Inst.QuestBuildingInfoMng;
		}
	}

	public void Init()
	{
		m_BuildingData.Clear();
		m_BuildingInfo.Clear();
		for( int i = 0; i < BUILDING_POS.Length; i++ )
		{
			m_BuildingData.Add( new QuestBuildingData( i + 1, (QuestDefine.EBuilding)i, BUILDING_POS[i] ) );
			m_BuildingInfo.Add( new QuestBuildingInfo( i + 1 ) );
		}
	}

	public void Dispose()
	{
		m_BuildingData.Clear();
		m_BuildingInfo.Clear();
	}

	public int GetBuildingNum()
	{
		return m_BuildingData.Count;
	}

	public QuestBuildingData GetBuildingDataByIdx( int idx )
	{
		return m_BuildingData[idx];
	}

	public QuestBuildingInfo GetBuildingInfoByIdx( int idx )
	{
		return m_BuildingInfo[idx];
	}

	/// <summary>
	/// The building with this dungeon icon ID, or null if the map has none.
	/// </summary>
	public QuestBuildingData GetBuildingData( int dungeonId )
	{
		return m_BuildingData.Find( data => data.ID == dungeonId );
	}

	/// <summary>
	/// A fresh state for the quest's building (one marker per quest), or null if the quest's
	/// dungeon has no building on the map.
	/// </summary>
	public QuestBuildingInfo GetBuildingInfo( QuestInfo quest )
	{
		if( quest == null || GetBuildingData( quest.Mission_DumgeonID ) == null )
		{
			return null;
		}
		return new QuestBuildingInfo( quest.Mission_DumgeonID );
	}
}
