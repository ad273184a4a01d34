/*
 * Unity component that owns the player's quest array, built from server RocQuestList data, and
 * answers lookups over it. UpdateFrom either rebuilds the whole array or patches the single quest
 * named by UpdateQuestID, and each rebuild or successful patch recounts cleared quests. Lookups
 * scan the array in order and return the first match, null or an empty list. When several quests
 * qualify, array order decides which one is returned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QuestInfoMng : MonoBehaviour 
{
	//---------------------------------------
	// public
	//---------------------------------------
	public int	UpdateQuestID;

	/// <summary>
	/// Resolves through QuestMng, so it is null until QuestMng.Init has added this component.
	/// </summary>
	public static QuestInfoMng	Inst
	{
		get
		{
			return QuestMng.Inst.QuestInfoMng;
		}
	}

	/// <summary>
	/// Cached count of quests whose isCleared is set, refreshed only after a rebuild or a
	/// successful patch.
	/// </summary>
	public int QuestClearNum
	{
		get{return m_QuestClearNum;}
	}

	// SerchMethod
	public QuestInfo GetQuestInfo( int id )
	{
		if( m_QuestInfo != null )
		{
			foreach( QuestInfo info in m_QuestInfo )
			{
				if( id == info.ID )
				{
					return info;
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// Starting a quest here only cancels the current mission state; QuestMng.StartQuest sets the
	/// receive flag afterwards.
	/// </summary>
	public void StartQuest( )
	{
		CancelQuest();
	}
	
	public void CancelQuest()
	{
		GameMng.Inst.MissionInfo.Cancel();
    }

	public ArrayList GetOccurQuestIDAry( bool special = false )
	{
		ArrayList ret = new ArrayList();

		if( m_QuestInfo != null )
		{
			foreach( QuestInfo info in m_QuestInfo )
			{
				// Selection uses only the replay and special flags, not the quest state; the IDs
				// are stored as boxed ints.
				if( !info.isReplay && special == info.IsSpecial )
				{
					ret.Add(info.ID);
				}
			}
		}

		return ret;
	}

	public ArrayList GetNewQuestIDAry()
	{
		ArrayList ret = new ArrayList();

		if( m_QuestInfo != null )
		{
			foreach( QuestInfo info in m_QuestInfo )
			{
				// Non-replay quests still in eOccur, the state also named eNew.
				if( !info.isReplay	&&
					info.QuestState == QuestDefine.EState.eOccur )
				{
					ret.Add(info.ID);
				}
			}
		}
		
		return ret;
	}

	public ArrayList GetReplayQuestIDAry()
	{
		ArrayList ret = new ArrayList();
		
		if( m_QuestInfo != null )
		{
			foreach( QuestInfo info in m_QuestInfo )
			{
				if( info.isReplay )
				{
					ret.Add(info.ID);
				}
			}
		}
		
		return ret;
	}
	public QuestReplayList GetReplayList()
	{
		List<QuestInfo> ret = new List<QuestInfo>();

		if( m_QuestInfo != null )
		{
			foreach( QuestInfo info in m_QuestInfo )
			{
				if( !info.isReplay )continue;
				ret.Add(info);
			}
		}
		
		// QuestReplayList sorts the collected quests by Number, so array order is not kept.
		return new QuestReplayList(ret.ToArray());
	}


	public ArrayList GetTimeOverQuestAry()
	{
		var ret = new ArrayList();
		if( m_QuestInfo == null )
		{
			return ret;
		}


		foreach( QuestInfo info in m_QuestInfo )
		{
			if( info.isTimeOver )
			{
				// Holds QuestInfo objects, unlike the ID lists above.
				ret.Add(info);
			}
		}
		
		return ret;
	}
	
	
	public ArrayList GetAllQuestAry()
	{
		var ret = new ArrayList();
		
		if( m_QuestInfo != null )
		{
			foreach( QuestInfo q in m_QuestInfo )
			{
				ret.Add(q);
			}
		}
		
		return ret;
	}
	
	// Debug
	public void Dump( ref string str )
	{
		if( m_QuestInfo != null )
		{
			for( int i=0; i < m_QuestInfo.Length; i ++ )
			{
				m_QuestInfo[i].Dump( ref str );
			}
		}
	}
	public void Dump()
	{
		string s = string.Empty;
		Dump( ref s );
	}

	public int GetClearQuestNum()
	{
		int num = 0;
		if( m_QuestInfo != null ){
			foreach(QuestInfo info in m_QuestInfo)
			{
				if(info.QuestState == QuestDefine.EState.eClear)
				{
					num++;
				}
			}
		}
		else
		{
			// -1 means no quest list has been received yet, which is distinct from zero cleared
			// quests; this counts the eClear state, not isCleared as QuestClearNum does.
			num = -1 ;
		}
		return num;
	}
	
	public int GetClearHuntQuestNum()
	{
		int num = 0;
		
		if( m_QuestInfo != null )
		{
			foreach( QuestInfo info in m_QuestInfo )
			{
				if( info.Type						== QuestDefine.EType.eHunt &&
					info.QuestState == QuestDefine.EState.eClear )
				{
					num ++;
				}
			}
		}
		else
		{
			// Same -1 rule as GetClearQuestNum.
			num = -1;
		}
		return num;
	}

	public QuestInfo GetClearQuest()
	{
		if( m_QuestInfo == null )
		{
			return null;
		}
		foreach( QuestInfo info in m_QuestInfo )
		{
			if( info.QuestState == QuestDefine.EState.eClear )
			{
				return info;
			}
		}
		return null;
	}

	public bool	IsExistExecHuntQuest()
	{
		return GetExecQuestByType( QuestDefine.EType.eHunt ) != null;
	}
	
	public bool	IsExistClearHuntQuest()
	{
		return GetClearQuestByType( QuestDefine.EType.eHunt ) != null;
	}

	public bool IsExistClearMissionQuest()
	{
		return GetClearQuestByType( QuestDefine.EType.eMission ) != null;
	}
    
	public bool IsEnableLimitQuest() {
		if (m_QuestInfo != null)
		{
			foreach(QuestInfo info in m_QuestInfo)
			{
				if(info.isLimitedQuest)
				{
					return true;
				}
			}
		}
		return false;
	}

	public int	GetExecQuestIDBySameType( int id )
	{
		// Precondition: id must exist, because a missing quest leaves qInfo null before Type is
		// read.
		var qInfo = GetQuestInfo( id );
		var qInfoInTheSameType	= GetExecQuestByType( qInfo.Type );
		
		if( qInfoInTheSameType != null )
		{
			return qInfoInTheSameType.ID;
		}
		// 0 means no quest of that type is executing.
		return 0;
	}

	public QuestInfo GetQuestFromMissionScene()
	{
		if( m_QuestInfo == null )
		{
			return null;
		}
		// Same result as GetQuest(eMission, eExec, eTimerOver): the first mission quest that is
		// running or past its timer.
		var questInfo = System.Array.Find( m_QuestInfo, ( i ) => {
			return( i.QuestState == QuestDefine.EState.eExec || i.QuestState == QuestDefine.EState.eTimerOver ) &&
				  i.Type == QuestDefine.EType.eMission;
		} );



		return questInfo;
	}

	
	// 対象クエストのステートと紐付けられたクエストインフォを返す
	public QuestInfo	GetExecQuestByType( QuestDefine.EType type )
	{
		var q = GetQuest( type, QuestDefine.EState.eExec );
		return q;
	}

	public QuestInfo	GetClearQuestByType( QuestDefine.EType type )
	{
		var q = GetQuest( type, QuestDefine.EState.eClear );
		return q;
	}

	public QuestInfo	GetActiveQuestByType( QuestDefine.EType type )
	{
		if( m_QuestInfo == null )
		{
			return null;
		}
		var questInfo = System.Array.Find( m_QuestInfo, ( i )=>{
			return i.Type == type && i.isActive;
		} ) as QuestInfo;
		return questInfo;
	}
	
	public QuestInfo GetRecievedQuestByType( QuestDefine.EType type )
	{
		var retVal = GetExecQuestByType( type );
		
		if( retVal != null )
		{
			return retVal;
		}
		// An executing quest wins over a cleared quest of the same type.
		return GetClearQuestByType( type );
	}
	
	public QuestInfo GetQuest( QuestDefine.EType type, params QuestDefine.EState[] stateList )
	{
		if( m_QuestInfo == null )
		{
			return null;
		}
		// A quest matches when its state equals any entry of stateList and its type equals type;
		// an empty stateList matches nothing.
		var q = System.Array.Find( m_QuestInfo, ( i ) => {	return System.Array.FindIndex( stateList, ( st )=>{ return st == i.QuestState; } ) != -1 && i.Type == type; } );
		return q;
	}

	
	//---------------------------------------
	// Utiルーチン
	//---------------------------------------
	
	public void UpdateFrom( bool update, bool progressUpdate, ZALDENEX.Net.RocQuestList rocQuestList )
	{
		// A null list or null QuestList is ignored; update true patches only the quest matching
		// UpdateQuestID, and false replaces the whole array.
		if ( rocQuestList == null ){
			return;
		}
		if ( rocQuestList.QuestList == null ){
			return;
		}
		if( update ) {
			UpdateQuestList( progressUpdate, rocQuestList ) ;
		} else {
			CreateQuestList( rocQuestList ) ;
		}
	}
	
	public void UpdateFrom( ZALDENEX.Net.RocQuest rocQuest )
	{
		if ( rocQuest == null ){
			return;
		}
		// 日付しか更新されていないかもしれないので、
		// ステータスチェックはしない
		UpdateQuest( true, rocQuest );
	}

	/// <summary>
	/// The flag is only stored here, and this class reads it only through the getter.
	/// </summary>
	public void setResetProgressInfo(bool flag){
		this.m_resetProgressInfo = flag;
	}

	public bool getResetProgressInfo()
	{
		return m_resetProgressInfo;
	}

	public void RemoveQuest( QuestInfo target )
	{
		// The int overload has no null check, so this guard keeps it from iterating a missing
		// array.
		if( m_QuestInfo == null || target == null )
		{
			return;
		}

		RemoveQuest( target.ID );
	}

	public void RemoveQuest( int questTemplateId )
	{
		ArrayList questInfoList = new ArrayList();
		
		// Every entry with the ID is dropped, so duplicates go too: IDs [5, 7, 5] minus 5 leave
		// [7]. QuestClearNum is not recounted here.
		foreach( QuestInfo quest in m_QuestInfo )
		{
			if( quest.ID != questTemplateId )
			{
				questInfoList.Add( quest );
			}
		}
		
		m_QuestInfo = new QuestInfo[ questInfoList.Count ];
		
		for( int i = 0; i < questInfoList.Count; ++i )
		{
			m_QuestInfo[ i ] = questInfoList[ i ] as QuestInfo;
		}
		
		questInfoList.Clear();
	}
	
	
	
	//---------------------------------------
	// private
	//---------------------------------------
	void Start ()
	{
	}
    
	void Update()
	{
	}
	
	void OnDestroy()
	{
		// Each quest is disposed and the array is dropped, so later lookups return null or empty
		// results.
		if( m_QuestInfo != null )
		{
			for( int i=0; i < m_QuestInfo.Length; i ++ )
			{
				m_QuestInfo[i].Dispose();
				m_QuestInfo[i] = null;
			}
			m_QuestInfo = null;
		}
	}
	
	
	bool CheckValid( int idx )
	{
		if( m_QuestInfo != null
		    && idx < m_QuestInfo.Length 
		    )
		{
			return true;
		}
		return false;
	}
	
	void UpdateQuestList(bool progressUpdate, ZALDENEX.Net.RocQuestList rocQuestList )
	{
		// Entries whose QuestTemplateId differs from UpdateQuestID are ignored, so that field must
		// be set before an update.
		foreach( ZALDENEX.Net.RocQuest q in rocQuestList.QuestList ) 
		{
			if ( q.QuestTemplateId == UpdateQuestID ){
				UpdateQuest( progressUpdate, q  );
			}
		}
	}
	
	bool UpdateQuest( bool progressUpdate, ZALDENEX.Net.RocQuest rocQuest )
	{
		if( rocQuest == null )
		{
			return false;
		}
		if ( m_QuestInfo == null )
		{
			return false;
		}
		// Only the first local quest with the ID is patched; a server quest that is missing
		// locally returns false and is not added.
		foreach( QuestInfo q in m_QuestInfo ) 
		{
			if ( q.ID == rocQuest.QuestTemplateId ){
				q.UpdateFrom( rocQuest, progressUpdate );
				UpdateQuestClearNum();
				return true;
			}
		}
		return false;
	}
	
	void CreateQuestList( ZALDENEX.Net.RocQuestList rocQuestList )
	{
		// The array is replaced in server order with one new QuestInfo per entry; then clears are
		// recounted and MissionInfo is refreshed.
		m_QuestInfo = new QuestInfo[ rocQuestList.QuestList.Length ] ;
		for ( int i=0; i < m_QuestInfo.Length; i ++ ){
			m_QuestInfo[i] = new QuestInfo(rocQuestList.QuestList[i]);
		}
		UpdateQuestClearNum();
		GameMng.Inst.MissionInfo.UpdateQuestInfo();
	}
	
	void UpdateQuestClearNum()
	{
		// Requires m_QuestInfo to exist; both callers ensure that.
		int len = m_QuestInfo.Length;

		m_QuestClearNum = 0;
		int i;
		for(i = 0; i < len; i++)
		{
			if( m_QuestInfo[i].isCleared )
			{
				m_QuestClearNum++;
			}
		}				
	}

	//---------------------------------------
	// local
	//---------------------------------------
	QuestInfo[]	m_QuestInfo;
	int			m_QuestClearNum;
	bool		m_resetProgressInfo;

}
