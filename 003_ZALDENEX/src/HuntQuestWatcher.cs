using System;
using UnityEngine;

/// <summary>
/// Watches the running hunt quest's time limit while the hunt selection is open. When it runs out
/// the quest list is fetched again: DidSuccess when it came, DidFailed when the request failed.
/// Disabled while a request of the screen is running.
/// </summary>
public class HuntQuestWatcher : MonoBehaviour
{
	public Action DidFailed;
	public Action DidSuccess;

	private int m_WatchQuestId;
	private bool m_IsRequest;

	public static HuntQuestWatcher Open()
	{
		GameObject obj = new GameObject( "HuntQuestWatcher" );
		return obj.AddComponent<HuntQuestWatcher>();
	}

	private void Update()
	{
		if( m_IsRequest )
		{
			return;
		}
		QuestInfo quest = QuestInfoMng.Inst.GetExecQuestByType( QuestDefine.EType.eHunt );
		if( quest == null || !quest.EndTimer.isLimit || quest.ID == m_WatchQuestId )
		{
			return;
		}
		m_WatchQuestId	= quest.ID;
		m_IsRequest		= true;
		ZALDENEXNetManager.SharedInstance.NetAPI.Quest.RequestQuestGetList( ( bool success ) =>
		{
			m_IsRequest = false;
			Action action = success ? DidSuccess : DidFailed;
			if( action != null )
			{
				action();
			}
		}, true );
	}
}
