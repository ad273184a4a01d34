/*
 * Front quest menu view. Init runs only once: it caches the scene and the fame-level label, shows
 * the player's fame level, and destroys BRoot_LimitedQ when limited quests are unavailable or the
 * tutorial is unfinished. Valid shows the view, replays its position tweens and opens one UIEvent
 * message chosen by priority. Invalid hides the view and disposes any UIEvent in the scene.
 * SetQmark lights a main or limited mark when a first-time cleared quest of that kind exists.
 * InitTween routes the first tween's finish to onTweenEvent, which calls the scene during the
 * tutorial.
 */
using UnityEngine;
using System;
using System.Collections;

public class QUIFront : MCView
{
	/// <summary>
	/// Comma-separated localization keys, split once into _labelVars; they form the random message
	/// pool when no other message in Valid applies.
	/// </summary>
	private const string _LabelVar	= "MISSION_QUEST_EVENT_00,MISSION_QUEST_EVENT_04,MISSION_QUEST_EVENT_05,MISSION_QUEST_EVENT_06,MISSION_QUEST_EVENT_07,MISSION_QUEST_EVENT_08,MISSION_QUEST_EVENT_09";
	
	private bool					m_Init			= false;
	private SceneQuest				m_Scene			= null;
	private UILabel					m_fameLevel		= null;
	[SerializeField]
	private GameObject				FLevelAnchor_L	= null;
	[SerializeField]
	private GameObject				BRoot_LimitedQ	= null;
	[SerializeField]
	private GameObject				LimitedQmark	= null;
	[SerializeField]
	private GameObject				MainQmark		= null;
	
	// 新規クエストのメッセージは最初の一回だけ
	private bool					m_isNewQuest = true;
	
	private readonly string[]		_labelVars		= _LabelVar.Split(',');
	
	
	public void Init()
	{
		if( m_Init ){ return; }
		
		InitInternalPSP2Cursor();
		
		m_Scene			= GameMng.Inst.ThisScene<SceneQuest>();
		m_fameLevel		= FLevelAnchor_L.GetComponentInChildren<UILabel>();
		SetFameLevel( GameMng.Inst.PlayerInfo.FameLevel.Level );
		transform.localPosition = Vector3.zero;
		
		// The boost-complete tutorial revision also counts as finished here, even when the whole
		// tutorial is not yet over.
		bool isTutorialEnd = TutorialMng.Inst.IsEnd || TutorialMng.Inst.IsRevision(TutorialDefine.ETutorialRivision.eBoostComplete); 
		
		// Once destroyed and nulled, the root is never recreated, so later Valid calls skip it.
		if( false == GameMng.Inst.QuestMng.QuestInfoMng.IsEnableLimitQuest() || false == isTutorialEnd){
			Destroy(BRoot_LimitedQ);
			BRoot_LimitedQ = null;
		}
		
		// イベントランダムで使用
		UnityEngine.Random.seed = DateTime.Now.Minute * 60 + DateTime.Now.Second;
		
		m_Init = true;
	}

	public void SetQmark(bool isLimitQuest = false){
		
		GameObject _mark = null;
		
		if( isLimitQuest && BRoot_LimitedQ != null){
			_mark = LimitedQmark;
		}else{
			_mark = MainQmark;
		}
		
		if(_mark == null){ return; }
		
		// The mark is hidden first and shown again only if the loop finds a match, so each call
		// reflects the current quest list.
		_mark.SetActive(false);
		
		ArrayList questInfo = QuestInfoMng.Inst.GetAllQuestAry();
		
		for (int i = 0; i < questInfo.Count; i++){
			QuestInfo info = (QuestInfo)questInfo[i];
			// A match needs a quest that is not a replay, is in the clear state, and has a limited
			// flag equal to the requested kind. The first match is enough.
			if (info.isReplay == false && info.QuestState == QuestDefine.EState.eClear && info.isLimitedQuest == isLimitQuest) {
				//クエストクリアクリア状態を確認
				_mark.SetActive(true);
				break;
			}
		}
	}

	public void SetFameLevel( int fameLv )
	{
		m_fameLevel.text = fameLv.ToString();
	}

	// 更新無効
	public void Invalid()
	{
	  gameObject.SetActive( false );
	  
	  // イベントの表示ライン消しとく
	   UIEvent uiEvent = ( UIEvent )UnityEngine.Object.FindObjectOfType( typeof( UIEvent ) );
	   if( uiEvent != null )
	   {
	       uiEvent.Dispose();
	   }
	  
	}

	// 更新有効
	public void Valid( Action DidEnd=null ){
		gameObject.SetActive( true );
		
		// Limited quests can become unavailable between visits, so this check repeats the one in
		// Init.
		if( BRoot_LimitedQ != null && false == GameMng.Inst.QuestMng.QuestInfoMng.IsEnableLimitQuest()){
			Destroy( BRoot_LimitedQ );
			BRoot_LimitedQ = null;
		}
		
		PlayTween();
		
		int cnt_clear		= GameMng.Inst.QuestMng.QuestInfoMng.GetClearQuestNum();
		var arrylst_newQuest	= GameMng.Inst.QuestMng.QuestInfoMng.GetNewQuestIDAry();
		
		EventSimpleInfo simpleInfo = null;
		
		// Priority order: any cleared quests (count above zero); then an unfinished tutorial; then
		// new quests, on the first such visit only; otherwise a random key from _labelVars.
		if( cnt_clear > 0 ){
			simpleInfo = new EventSimpleInfo("ICON_NAME_0f000001", "MISSION_QUEST_EVENT_01", string.Empty, false, 1, EventStageDefine.EPos.eLeft );
		}
		else if( ! TutorialMng.Inst.IsEnd ){
			simpleInfo = new EventSimpleInfo("ICON_NAME_0f000001", "MISSION_QUEST_EVENT_03", string.Empty, false, 1, EventStageDefine.EPos.eLeft );
		}
		else if( arrylst_newQuest.Count > 0 && m_isNewQuest ){
			simpleInfo = new EventSimpleInfo("ICON_NAME_0f000001", "MISSION_QUEST_EVENT_02", string.Empty, false, 1, EventStageDefine.EPos.eLeft );
			m_isNewQuest = false;
		}
		else{
			// Range with int bounds excludes the maximum, so ia is 0 to 6 for the seven keys.
			int ia = UnityEngine.Random.Range( 0, _labelVars.Length );
			simpleInfo = new EventSimpleInfo("ICON_NAME_0f000001", _labelVars[ia], string.Empty, false, 1, EventStageDefine.EPos.eLeft );
		}
		
		var uiEvent = UIEvent.Open( simpleInfo, true );
		// DidEnd runs when the message window closes, not when Valid returns.
		uiEvent.DidClose += delegate(){ if(DidEnd != null){DidEnd();} };
	}

	/// <summary>
	/// Disables every TweenPosition, including those on inactive children. PlayTween later
	/// re-enables only the tweens on active objects.
	/// </summary>
	public void InitTween(){
		TweenPosition[] tweens = transform.GetComponentsInChildren< TweenPosition >(true);
		foreach( TweenPosition tween in tweens ){
			tween.enabled = false;
		}
		tweens[ 0 ].eventReceiver	= gameObject;
		tweens[ 0 ].callWhenFinished	= "onTweenEvent";
	}

	private void PlayTween(){
		TweenPosition[] tweens = transform.GetComponentsInChildren< TweenPosition >();
		foreach( TweenPosition tween in tweens ){
			tween.enabled = true;
			tween.Reset();
			tween.Play(true);
		}
	}

	private void onTweenEvent(){
		// After the tutorial ends this does nothing. During it, the scene's ValidDispIconOrder
		// runs when the first tween finishes.
		if( TutorialMng.Inst.IsEnd ){ return; }
		m_Scene.ValidDispIconOrder();
	}


	/// <summary>
	/// BtnQuest and BtnLimitedQuest differ only in the first QuestList argument: false here, true
	/// in BtnLimitedQuest.
	/// </summary>
	private void BtnQuest(){
		m_Scene.QuestList(false, true, true);
	}
	
	private void BtnLimitedQuest(){
		m_Scene.QuestList(true, true, true);
	}
}
