using System;
using System.Collections.Generic;

/// <summary>
/// Keeps the quests that the server reported as disposed (withdrawn) in its last quest list, and
/// tells the player about them once: the quest is dropped from the local list after the dialog.
/// </summary>
public class QuestDisposedList
{
	/// <summary>
	/// Template IDs of the disposed quests not yet shown to the player.
	/// </summary>
	private List<int> m_DisposedIds = new List<int>();

	/// <summary>
	/// Remembers every quest of the list's disposed part; IDs already waiting are not added twice.
	/// </summary>
	public void UpdateFrom( ZALDENEX.Net.RocQuestList rocQuestList )
	{
		if( rocQuestList == null || rocQuestList.DisposedList == null )
		{
			return;
		}
		foreach( ZALDENEX.Net.RocQuest quest in rocQuestList.DisposedList )
		{
			if( quest != null && !m_DisposedIds.Contains( quest.QuestTemplateId ) )
			{
				m_DisposedIds.Add( quest.QuestTemplateId );
			}
		}
	}

	/// <summary>
	/// Checks every quest type; the local quests are removed after the dialog closes.
	/// </summary>
	public void CheckDisposed( Action didEnd )
	{
		List<int> targets = new List<int>( m_DisposedIds );
		Notify( targets, QuestMng.Inst.QuestInfoMng.RemoveQuest, (bool dispose) =>
		{
			if( didEnd != null )
			{
				didEnd();
			}
		});
	}

	/// <summary>
	/// Checks only the disposed quests of this type. didEnd gets true when at least one was shown
	/// and handed to remove.
	/// </summary>
	public void CheckDisposed( QuestDefine.EType type, Action<bool> didEnd, Action<int> remove )
	{
		List<int> targets = new List<int>();
		foreach( int id in m_DisposedIds )
		{
			QuestInfo info = QuestInfoMng.Inst.GetQuestInfo( id );
			if( info == null || info.Type == type )
			{
				targets.Add( id );
			}
		}
		Notify( targets, remove, didEnd );
	}

	private void Notify( List<int> targets, Action<int> remove, Action<bool> didEnd )
	{
		if( targets.Count == 0 )
		{
			if( didEnd != null )
			{
				didEnd( false );
			}
			return;
		}
		foreach( int id in targets )
		{
			m_DisposedIds.Remove( id );
		}
		Dialog_SystemOk wnd = Dialog_SystemOk.Open( "SYSTEMPOP_QUEST_DISPOSED", true, true, true );
		wnd.DidOk += () =>
		{
			wnd.Dispose();
			if( remove != null )
			{
				foreach( int id in targets )
				{
					remove( id );
				}
			}
			if( didEnd != null )
			{
				didEnd( true );
			}
		};
	}
}
