/*
 * Pooled list button for a single quest. Init binds the manager and QuestInfo, then fills the
 * icon, name, number, time-limit and limited-term labels. It also sets the state marks, renames
 * the GameObject and shows the sub-quest count. While the term label is enabled, Update rebuilds
 * it every frame from the cached order term. Clicking forwards the quest to the manager, which
 * asks the scene for the detail view. DisposeFromPool drops all references, so a reused button
 * keeps nothing from its previous quest.
 */
using UnityEngine;
using System;

public class QUIListBtn : IListItemPool
{
	private QUIMng m_Manager;
	private QuestInfo m_QstInfo;
	private QuestOrderTermInfo m_Term;

	[SerializeField]
	private GameObject Questlist_Icon_Dummy;
	[SerializeField]
	private GameObject	TimeLimit;
	[SerializeField]
	private GameObject	SubQuest;
	[SerializeField]
	private GameObject	m_text_Tassei;
	[SerializeField]
	private GameObject	m_text_NEW;
	[SerializeField]
	private GameObject	m_text_received;
	[SerializeField]
	private GameObject mark_Pending;
	[SerializeField]
	private GameObject	m_text_Notreceived;


	public void Init( QUIMng manager, QuestInfo questInfo ){
		UIPanel panel = GetComponent<UIPanel>();
		if( (UnityEngine.Object)panel != (UnityEngine.Object)null ){
			Destroy( panel );
		}
	
		InitInternalLabel( false );
	
		m_Manager = manager;
		m_QstInfo = questInfo;
	
		SetQuestIcon(questInfo);
	
		Labels["Label_Name"].SetLavelWithScaling(questInfo.Title);
	
		// The number is padded to four digits; for example, 42 shows as No.0042.
		Labels["Label_Num"].text = "No." + questInfo.Number.ToString("0000");
		
		QUITimeLimit uictrl = TimeLimit.GetComponent<QUITimeLimit>();
		// The time-limit control calls UpdateState_TimeOver once, when its countdown display stops
		// applying.
		uictrl.Init( Labels["Text_TimeLimit"], Labels["Label_Time"], m_QstInfo, new Action( UpdateState_TimeOver ) );
	
		// GetOrderTerm may give null; SetLimitedText then leaves the term label untouched.
		m_Term = questInfo.GetOrderTerm();
		SetLimitedText();
		// Only limited quests keep the term label enabled, and that flag is also what makes Update
		// keep refreshing it.
		Labels["Label_Term"].enabled = questInfo.isLimitedQuest;
	
		// Colliders start disabled; callers make the button clickable through UpdateState(true).
		UpdateState(false);
		
		SetObjName(questInfo);
		SetSubQuestMarker(questInfo);
	}
	
	public void UpdateState(bool isCollider){
		UpdateState(m_QstInfo.QuestState);
		// The collider is optional. When present, its enabled flag follows isCollider.
		if(null != GetComponent<Collider>()){
			GetComponent<Collider>().enabled = isCollider;
		}
	}

	private void Update(){
		// The term text is cleared and rewritten every frame for limited quests.
		if( Labels["Label_Term"].enabled ){ SetLimitedText(); }
	 }
	
	private void SetQuestIcon(QuestInfo info){
		CharaIconLoadApply icon = Questlist_Icon_Dummy.GetComponent<CharaIconLoadApply>();
	
		// Hunt sets QUEST_HUNT to true and mission sets it to false; any other type keeps the
		// icon's current flag. Reset is called only after the category is also set.
		switch( info.Type )
		{
			case QuestDefine.EType.eHunt:
				icon.QUEST_HUNT = true;
				break;
			case QuestDefine.EType.eMission:
				icon.QUEST_HUNT = false;
				break;
			default:						break;
		}
		icon.QUEST_CATEGORY	= info.Category;
		icon.Reset();
	}
	
	private void SetObjName(QuestInfo info){
		// The prefixes compare in ordinal order as _ < exec_ < uncheck_ < zzz_. For quest 7 the
		// names are _No0007 (clear), exec_No0007, uncheck_No0007 and zzz_No0007 (any other state).
		string objName = "No" + info.Number.ToString("0000");
		switch( info.QuestState )
		{
			case QuestDefine.EState.eClear:		objName = "_" + objName;				break;
			case QuestDefine.EState.eExec:		objName = "exec_" + objName;			break;
			case QuestDefine.EState.eOccur:		objName = "uncheck_" + objName;			break;
			default:							objName = "zzz_" + objName;				break;
		}
		gameObject.name = objName;
	}
	
	private void SetLimitedText(){
		if( m_Term == null ){ return; }
		// The label is localized with an empty key first, so the term writes into a blank label.
		Labels["Label_Term"].Localize( string.Empty );
		m_Term.SetText( Labels["Label_Term"] );
	}
	
	private void UpdateState(QuestDefine.EState state){
		// Each state turns on at most one mark: occur shows NEW, exec shows received, suspend
		// shows pending, clear shows achieved. Complete shows the no-retry mark only when
		// NotRechallenge is set. Failed, timer-over and unknown states hide all five.
		switch( m_QstInfo.QuestState )
		{
			case QuestDefine.EState.eOccur:
				// 達成ではない
				m_text_Tassei.GetComponent<UISprite>().enabled		= false;
				// NEWマーク
				m_text_NEW.GetComponent<UISprite>().enabled			= true;
				// 受注中ではない
				m_text_received.GetComponent<UISprite>().enabled	= false;
				// 保留中ではない
				mark_Pending.GetComponent<UISprite>().enabled		= false;
				// りとらいできません
				m_text_Notreceived.GetComponent<UISprite>().enabled	= false;
				break;
				
			case QuestDefine.EState.eExec:
				// 達成ではない
				m_text_Tassei.GetComponent<UISprite>().enabled		= false;
				// NEWマーク
				m_text_NEW.GetComponent<UISprite>().enabled			= false;
				// 受注中
				m_text_received.GetComponent<UISprite>().enabled	= true;
				// 保留中ではない
				mark_Pending.GetComponent<UISprite>().enabled		= false;
				// りとらいできません
				m_text_Notreceived.GetComponent<UISprite>().enabled	= false;
				break;
				
			case QuestDefine.EState.eSuspend:
				// 達成ではない
				m_text_Tassei.GetComponent<UISprite>().enabled		= false;
				// NEWマーク
				m_text_NEW.GetComponent<UISprite>().enabled			= false;
				// 受注中ではない
				m_text_received.GetComponent<UISprite>().enabled	= false;
				// 保留中
				mark_Pending.GetComponent<UISprite>().enabled		= true;
				// りとらいできません
				m_text_Notreceived.GetComponent<UISprite>().enabled	= false;
				break;
				
			case QuestDefine.EState.eClear:
				// 達成
				m_text_Tassei.GetComponent<UISprite>().enabled		= true;
				// NEWマーク
				m_text_NEW.GetComponent<UISprite>().enabled			= false;
				// 受注中ではない
				m_text_received.GetComponent<UISprite>().enabled	= false;
				// 保留中ではない
				mark_Pending.GetComponent<UISprite>().enabled		= false;
				// りとらいできません
				m_text_Notreceived.GetComponent<UISprite>().enabled	= false;
				break;
				
			case QuestDefine.EState.eComplete:
				// 達成ではない
				m_text_Tassei.GetComponent<UISprite>().enabled		= false;
				// NEWマーク
				m_text_NEW.GetComponent<UISprite>().enabled			= false;
				// 受注中ではない
				m_text_received.GetComponent<UISprite>().enabled	= false;
				// 保留中ではない
				mark_Pending.GetComponent<UISprite>().enabled		= false;
				// りとらいできません
				m_text_Notreceived.GetComponent<UISprite>().enabled	= m_QstInfo.NotRechallenge;
				break;
				
			case QuestDefine.EState.eFailed:
			case QuestDefine.EState.eTimerOver:
			default:
				// 達成ではない
				m_text_Tassei.GetComponent<UISprite>().enabled		= false;
				// NEWマーク
				m_text_NEW.GetComponent<UISprite>().enabled			= false;
				// 受注中ではない
				m_text_received.GetComponent<UISprite>().enabled	= false;
				// 保留中ではない
				mark_Pending.GetComponent<UISprite>().enabled		= false;
				// りとらいできません
				m_text_Notreceived.GetComponent<UISprite>().enabled = false;
				break;
		}
	}
	
	
	
	// サブミッションのボタンビューの処理
	private void SetSubQuestMarker( QuestInfo questInfo ){
		// The count comes from the scene by scenario ID; for example, 3 shows the marker with x3.
		int SubQuestmissionCount = m_Manager.SceneGetSubQuestCount(questInfo.SeanarioID);
		
		// サブミッション数が０なら非表示
		if( SubQuestmissionCount == 0 )
		{
			SubQuest.SetActive(false);
		}
		else
		{
			SubQuest.SetActive(true);
			Labels["Label_subQuestNum"].text = "x" + SubQuestmissionCount.ToString();
		}
	}
	
	// 時間切れの処理
	private void UpdateState_TimeOver(){
		UpdateState(QuestDefine.EState.eTimerOver);
	}
	
	// ヒットボタン
	private void Btn(){
		m_Manager.SceneQuestDetail(m_QstInfo);	// クエスト詳細ビューに移行
	}

	// 初期化
	public override void CreateFromPool(){
	}

	// 解放
	public override void DisposeFromPool(){
		// Cleared so a pooled item keeps neither the manager nor a quest alive. Init must run
		// again before the item is reused.
		m_Manager = null;
		m_QstInfo = null;
		m_Term = null;
	}
}
