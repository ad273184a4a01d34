/*
 * Central quest manager reached through GameMng. Init creates the sub-managers and attaches
 * QuestInfoMng and EventDataMng as components on the given object. Server responses flow in
 * through the UpdateFrom overloads, which forward to QuestInfoMng and the disposed list or store
 * the fame bonus. Quest-received and quest-clear events are kept as flags with their QuestInfo
 * until the caller turns them off.
 */
using UnityEngine;

using ZALDENEX.Net;

public class QuestMng 
{

	#region RocQuestGainBonus Property
	/// <summary>
	/// Null until UpdateFrom receives a gain bonus.
	/// </summary>
	ZALDENEX.Net.RocQuestGainBonus	m_RocQuestGainBonus;
	#endregion

	/// <summary>
	/// The setter discards its value; the instance always comes from GameMng.
	/// </summary>
	public static QuestMng Inst
	{
		get
		{ 
			return GameMng.Inst.QuestMng; 
		}
		private set
		{
			
		}
	}

	QuestInfoMng m_QuestInfoMng;


	public QuestInfoMng QuestInfoMng
	{
		get
		{ 
			return m_QuestInfoMng; 
		}
		private set
		{ 
			m_QuestInfoMng = value; 
		}
	}

	QuestDisposedList m_DisposedMng = null;

	public QuestDisposedList DisposedMng
	{
		get
		{
			return m_DisposedMng; 
		}
	}

	QuestBuildingInfoMng m_QuestBuildingInfoMng = null;

	public QuestBuildingInfoMng QuestBuildingInfoMng
	{
		get
		{
			return m_QuestBuildingInfoMng;
		}
	}
	EventDataMng m_EventDataMng = null;

	public EventDataMng EventDataMng
	{
		get
		{
			return m_EventDataMng;
		}
	}
	HuntQuestMng m_HuntQuestMng;

	public HuntQuestMng HuntQuestMng
	{
		get
		{
			return m_HuntQuestMng;
		}
	}

	/// <summary>
	/// Must run before QuestInfoMng.Inst or the sub-manager properties are used, because they stay
	/// null until here.
	/// </summary>
	public void Init( GameObject appObj )
	{	
		m_QuestInfoMng = appObj.AddComponent<QuestInfoMng>();
		m_DisposedMng	= new QuestDisposedList();
		m_QuestBuildingInfoMng = new QuestBuildingInfoMng();		
		m_QuestBuildingInfoMng.Init();
		m_EventDataMng = appObj.AddComponent<EventDataMng>();
		m_HuntQuestMng = new HuntQuestMng();
		m_HuntQuestMng.Init();
		m_LastReceivedQuestInfo = null;
		m_ClearQuestInfo = null;
	}

	/// <summary>
	/// Only the hunt and building managers are disposed here; the two components stay on their
	/// GameObject.
	/// </summary>
	public void Dispose()
	{
		m_LastReceivedQuestInfo = null;
		m_ClearQuestInfo = null;
		
	
		
		if ( m_HuntQuestMng != null ){
			m_HuntQuestMng.Dispose();
			m_HuntQuestMng = null;
		}
		
		if ( m_QuestBuildingInfoMng != null ){
			m_QuestBuildingInfoMng.Dispose();
			m_QuestBuildingInfoMng = null;
		}
		
	}


	/// <summary>
	/// The receive flag stays set until OffReceiveQuest, so a caller can poll IsReceiveQuest and
	/// then read GetLastRecieveQuestInfo.
	/// </summary>
	public void StartQuest( QuestInfo questInfo )
	{
		m_QuestInfoMng.StartQuest();
		m_QuestReceive = true;
		m_LastReceivedQuestInfo = questInfo;
	}

	public bool IsReceiveQuest()
	{
		return m_QuestReceive;
	}

	public void OffReceiveQuest()
	{
		m_QuestReceive = false;
	}

	public void SetQuestClearEvent( QuestInfo questInfo )
	{
		m_QuestClearEvent = true;
		m_ClearQuestInfo = questInfo;
	}

	public bool IsQuestClearEvent()
	{
		return m_QuestClearEvent;
	}

	public void OffQuestClearEvent()
	{
		m_QuestClearEvent = false;
	}

	public QuestInfo GetClearQuestInfo()
	{
		return m_ClearQuestInfo;
	}
	/// <summary>
	/// Checks the executing mission quest first, then the executing hunt quest; returns true if
	/// either has this ID.
	/// </summary>
	public bool IsExec( int qstID )
	{
		QuestInfo inf = m_QuestInfoMng.GetExecQuestByType( QuestDefine.EType.eMission );
		if( inf != null ){
			if( inf.ID == qstID ){
				return true;
			}
		}
		inf = m_QuestInfoMng.GetExecQuestByType( QuestDefine.EType.eHunt );
		if( inf != null ){
			if( inf.ID == qstID ){
				return true;
			}
		}
		return false;
	}



	// ===============================================
	// クリア報酬受取通知用
	// ===============================================
	bool			m_QuestReceive;
    bool			m_QuestClearEvent;
    QuestInfo		m_LastReceivedQuestInfo;
	QuestInfo		m_ClearQuestInfo;
    public QuestInfo GetLastRecieveQuestInfo()
	{
		return m_LastReceivedQuestInfo;
	}


     public bool IsFameLvUp()
	{
		if( m_RocQuestGainBonus != null  &&
			m_RocQuestGainBonus.NowLevel > m_RocQuestGainBonus.OldLevel ) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Throws until UpdateFrom has stored a gain bonus; IsFameLvUp is the check that tolerates
	/// null.
	/// </summary>
	public ZALDENEX.Net.RocQuestGainBonus GetRocQuestGainBonus()
	{
		if( m_RocQuestGainBonus == null ){
			throw new System.Exception("m_RocQuestGainBonus == null");
		}
		return m_RocQuestGainBonus;
	}

	public void RequestQuestGetList(System.Action<bool> didEnd){
		RequestQuestGetList(didEnd, false);
	}
	
	public void RequestUpdateDisposeList(System.Action<bool> didEnd){
		RequestQuestGetList(didEnd, true);
	}

	// クエスト一覧取得リクエスト
	private void RequestQuestGetList(System.Action<bool> didEnd, bool disposeOnly)
	{
		// While the request runs, UpdateFrom skips QuestInfoMng so only the disposed list changes,
		// and the callback resets the flag before reporting. On failure the user is asked whether
		// to retry. A retry repeats the request with the same arguments; otherwise didEnd is not
		// called.
		m_isUpdateDisposeOnly = disposeOnly;
		ZALDENEXNetManager.SharedInstance.NetAPI.Quest.RequestQuestGetList( ( bool success ) => {
			m_isUpdateDisposeOnly = false;
			if( success ) {
				didEnd.Invoke(true);
			}
			else{
				ZALDENEXApp.SharedInstance.ConnectRetryCheck((bRetry)=>{
					if(bRetry){
						RequestQuestGetList(didEnd, disposeOnly);
					}
				});
			}
		}
		, false );
	}

	public void UpdateFrom( bool update , bool progressUpdate, ZALDENEX.Net.RocQuestList rocQuestList )
	{
		// The disposed list is updated on every call, whether or not the quest list is.
		if(!m_isUpdateDisposeOnly){
			QuestInfoMng.UpdateFrom(update, progressUpdate, rocQuestList);
		}
		m_DisposedMng.UpdateFrom(rocQuestList);
	}

	public void UpdateFrom( ZALDENEX.Net.RocQuest rocQuest )
	{
		QuestInfoMng.UpdateFrom( rocQuest );
	}
	
	public void UpdateFrom( ZALDENEX.Net.RocQuestGainBonus rocQuestGainBonus )
	{
		m_RocQuestGainBonus = rocQuestGainBonus;
		GameMng.Inst.PlayerInfo.FameLevel.Level =  rocQuestGainBonus.NowLevel;
		GameMng.Inst.PlayerInfo.FameLevel.Exp = rocQuestGainBonus.NowExp;
	}

	bool		m_isUpdateDisposeOnly;
}
