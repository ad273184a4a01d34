using System;
using UnityEngine;

/// <summary>
/// Two-dimensional effects of the mission corridor: the "event cleared" effect, the item coming
/// out of rubble, and the retreat message when the mission fails. Each effect runs for a fixed time;
/// IsEnd tells when the last one has finished.
/// </summary>
public class MUIDirectionMng : MonoBehaviour
{
	private const float CLEAR_TIME		= 1.0f;
	private const float ITEM_GET_TIME	= 1.0f;

	private MissionUIManager m_UIMng;
	private float m_RestTime = 0f;

	public void Init( MissionUIManager uiMng )
	{
		m_UIMng		= uiMng;
		m_RestTime	= 0f;
	}

	public bool IsEnd()
	{
		return m_RestTime <= 0f;
	}

	public void EventClear()
	{
		m_RestTime = CLEAR_TIME;
	}

	public void ItemGet()
	{
		m_RestTime = ITEM_GET_TIME;
	}

	/// <summary>
	/// Shows the quest's failure event (if it has one) and then calls didEnd.
	/// </summary>
	public void MissionFailed( Action didEnd )
	{
		QuestInfo quest = GameMng.Inst.MissionInfo.QuestInfo;
		int eventId = ( quest != null ) ? quest.Mission_FailedEventID : 0;
		if( eventId == 0 || m_UIMng == null || m_UIMng.EventStage == null )
		{
			if( didEnd != null )
			{
				didEnd();
			}
			return;
		}
		if( didEnd != null )
		{
			m_UIMng.EventStage.DidClose += didEnd;
		}
		m_UIMng.EventStage.Open( eventId, EventStage.ECloseMode.eAuto, UILabel.Effect.None );
	}

	private void Update()
	{
		if( m_RestTime > 0f )
		{
			m_RestTime -= AppMng.DeltaTime;
		}
	}
}
