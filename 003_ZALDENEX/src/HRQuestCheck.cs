using System;
using UnityEngine;

/// <summary>
/// Follows the hunt quest (or campaign hunt quest) that runs while the player hunts: opened when a
/// hunt starts, read at hunt end to send the quest with the result, and at the result screen
/// tells the player when the hunt cleared the quest. It lives across the hunt's scenes and goes
/// away after the notice.
/// </summary>
public class HRQuestCheck : MonoBehaviour
{
	private static HRQuestCheck s_Inst;

	/// <summary>The running hunt quest when the check was opened, or null.</summary>
	public QuestInfo QuestInfo { get; private set; }

	/// <summary>The quest was already cleared when the check was opened.</summary>
	private bool m_WasClear;

	/// <summary>A hunt quest runs with this hunt.</summary>
	public bool isExec
	{
		get { return QuestInfo != null; }
	}

	public static HRQuestCheck Find()
	{
		return s_Inst;
	}

	/// <summary>The open check, or a new one that takes the running hunt quest.</summary>
	public static HRQuestCheck Open()
	{
		if( s_Inst != null )
		{
			return s_Inst;
		}
		GameObject obj = new GameObject( "HRQuestCheck" );
		DontDestroyOnLoad( obj );
		s_Inst = obj.AddComponent<HRQuestCheck>();
		QuestInfo campaign = GameMng.Inst.PlayerInfo.Campaign.GetActiveQuestByType( QuestDefine.EType.eHunt );
		s_Inst.QuestInfo = ( campaign != null ) ? campaign : QuestInfoMng.Inst.GetExecQuestByType( QuestDefine.EType.eHunt );
		s_Inst.m_WasClear = s_Inst.QuestInfo != null && s_Inst.QuestInfo.IsClear();
		return s_Inst;
	}

	/// <summary>
	/// After the hunt: when this hunt cleared the quest (its target reached, eClear, or its reward
	/// already taken, eComplete; hunt_end's reply brought its new state) the player is told, then
	/// didEnd runs and the check closes.
	/// </summary>
	public void CompleteNotice( Action didEnd )
	{
		QuestInfo quest = QuestInfo;
		QuestInfo now = null;
		if( quest != null )
		{
			now = quest.IsCampaign ? GameMng.Inst.PlayerInfo.Campaign.GetQuestInfo( quest.ID ) : QuestInfoMng.Inst.GetQuestInfo( quest.ID );
		}
		if( now == null || !now.IsClear() || m_WasClear )
		{
			Close( didEnd );
			return;
		}
		Dialog_SystemOk dialog = Dialog_SystemOk.Open( "SYSTEMPOP_HUNT_QUEST_CLEAR", true, true, true );
		dialog.DidOk += () =>
		{
			dialog.Dispose();
			Close( didEnd );
		};
	}

	private void Close( Action didEnd )
	{
		if( s_Inst == this )
		{
			s_Inst = null;
		}
		Destroy( gameObject );
		if( didEnd != null )
		{
			didEnd();
		}
	}
}
