/*
 * Keeps the valid hunt fields in a looping collection with a movable focus, which the field select
 * view reads by offset from that focus. UpdateStageInfo reloads the list and puts the focus on the
 * field whose id matches. The fever helpers find, mark and collect fields by their fever state.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIHuntFieldSelectModel: MonoBehaviour
{
	private LoopCollection<HuntStageInfo> m_Collection = new LoopCollection<HuntStageInfo>();

	public void Init( int focusHuntId = 0 )
	{
		UpdateStageInfo( focusHuntId );
	}

	public HuntStageInfo GetInfoByFocus( int destination )
	{
		return m_Collection.GetInfoByFocus( destination );
	}

	public void EffectedFever( int destination = 0 )
	{
		HuntStageInfo info = GetInfoByFocus( destination );
		info.Fever.DidEffect();
	}
	public int SeekFeverDestination()
	{
		return m_Collection.GetDestination( info => info.Fever.isEffect );
	}

	public HuntStageInfo[] GetEffectedStageInfo()
	{
		List<HuntStageInfo> infos = m_Collection.FindAll( info => info.Fever.IsEffectComplete() );
		return infos.ToArray();
	}

	public void MoveFocus( int move = 1 )
	{
		m_Collection.MoveFocus( move );
	}

	public void UpdateStageInfo( int focusHuntId )
	{
		m_Collection.SetList( GameMng.Inst.HuntInfo.GetValidFieldInfo() );
		m_Collection.SetFocusIndex( info => { return info.HuntID == focusHuntId; } );
	}

	public int GetDestination( int huntTemplateId )
	{
		return m_Collection.GetDestination( info => { return info.HuntID == huntTemplateId; } );
	}

	private void Start ()
	{
		enabled = false;
	}
	private void Update ()
	{
	
	}
}
