using System;
using UnityEngine;

/// <summary>
/// Running hunt quest on the hunt selection: its name and progress; when the quest is cleared the
/// panel offers to report it (DidClear with the quest).
/// </summary>
public class HSUIQuestInfo : MCView
{
	public Action<QuestInfo> DidClear;

	private QuestInfo m_Quest;

	public static HSUIQuestInfo Open()
	{
		HSUIQuestInfo view = PrefabView.Open<HSUIQuestInfo>( "HuntSelect/HSUIQuestInfo" );
		view.InitInternalLabel( false );
		view.InitInternalButton();
		view.UpdateQuestState();
		return view;
	}

	/// <summary>Reads the running (or cleared) hunt quest again.</summary>
	public void UpdateQuestState()
	{
		m_Quest = QuestInfoMng.Inst.GetQuest( QuestDefine.EType.eHunt, QuestDefine.EState.eExec, QuestDefine.EState.eClear );
		UILabel label;
		if( !Labels.TryGetValue( "Label_Quest", out label ) )
		{
			return;
		}
		if( m_Quest == null )
		{
			label.text = string.Empty;
			return;
		}
		label.text = LocalizeName.QuestTitle( m_Quest.ID ) + " " + m_Quest.GetClearEnemyNowTotal_Hunt() + "/" + m_Quest.GetClearEnemyNormTotal_Hunt();
	}

	/// <summary>The quest's goal is reached.</summary>
	public bool IsClear
	{
		get { return m_Quest != null && m_Quest.GetClearEnemyNowTotal_Hunt() >= m_Quest.GetClearEnemyNormTotal_Hunt(); }
	}

	/// <summary>Quest button: report the cleared quest.</summary>
	private void Btn_Quest()
	{
		if( enabled && IsClear && DidClear != null )
		{
			DidClear( m_Quest );
		}
	}

	public void Dispose()
	{
		Destroy( gameObject );
	}
}
