/*
 * Shows the limited-time event hunt button and its countdown. Init reads the active event stage,
 * sets up the quest icon and the time label, and loads an atlas asynchronously. The button counts
 * as initialized and visible only when that atlas arrives. After that, Update refreshes the label
 * each frame, starts the label's blink under one minute, and opens an end dialog when the limit
 * runs out unless dialogs are locked.
 */
using System;
using System.Collections;
using UnityEngine;

public class HSStageBtnEvent : MCView
{
	[UnityEngine.SerializeField] string m_DummyDate = "2014/7/1 12:15:12";
	[UnityEngine.SerializeField] UISprite m_QuestIcon;
	[UnityEngine.SerializeField] UILabel Label_TimeLimit;
	public bool m_IsDummyActive = false;

	private const int REST_FIVE_MIN = 60 * 5;	// 秒数5分
	private const int REST_MIN = 60; // 秒数60秒

	private enum EArgs
	{
		eMonth,
		eDay,
		eHour,
		eMin,

		eMax
	}

	public int HuntID
	{
		get;
		private set;
	}

	public ulong EndTime
	{
		get;
		private set;
	}

	TimeLimitCounter m_Limit = new TimeLimitCounter();
	bool m_Init = false;
	bool m_IsValid = false;
	bool m_IsVisible = false;
	bool m_IsLockDispDialog = false;
	TweenAlpha m_TA = null;

	public bool IsEndEvent
	{
		get
		{
			return !m_Limit.isValid;
		}
	}

	public void Init(Action<bool> didEnd = null){
		// A null callback is replaced with an empty one, so every exit path can call didEnd.
		if( didEnd == null ) didEnd = delegate( bool result ) { };

		if( m_Init == true )
		{
			didEnd( false );
			return;
		}

		// With no active event stage the button is hidden. Dialogs are locked so Update shows no
		// end notice, and Init is marked done so later calls report false.
		if( SetActiveEventHunt() == false )
		{
			Dispose();
			m_IsLockDispDialog = true;
			m_Init = true;
			didEnd( false );
			return;
		}

		m_QuestIcon.enabled = false;
		CheckQuestIcon();
		InitInternalSprite();
		m_TA = Label_TimeLimit.gameObject.GetComponent<TweenAlpha>();
		m_TA.enabled = false;
		Label_TimeLimit.text = SetHuntTimeText();

		string strAtlas = "At_limited_hunt";
		if( GameMng.Inst.HuntInfo.IsActiveEventVer2() ) {
			strAtlas = "At_limited_hunt_Ver2";
		}

		ZALDENEXApp.SharedInstance.ItemIconAssets.LoadAtlas( strAtlas, false, delegate(UIAtlas atlas) {
			// A null atlas leaves m_Init false and never calls didEnd, so Update does nothing.
			if( atlas != null )
			{
				foreach( UISprite sprite in Sprites.Values )
				{
					// Only sprites that still lack an atlas are filled in; those with a UILocalize
					// take their sprite name from its key.
					if( sprite == null || sprite.atlas != null ) continue;
					sprite.atlas = atlas;

					UILocalize localize = sprite.gameObject.GetComponent<UILocalize>();
					if(localize != null)
					{
						sprite.spriteName = Localization.Localize(localize.key);
					}
				}

				m_IsLockDispDialog = false;
				m_IsVisible = true;
				m_Init = true;
				didEnd( true );
			}
		});
	}

	public void Dispose()
	{
		m_IsVisible = false;
		this.gameObject.SetActive( false );
		m_QuestIcon.enabled = false;
	}

	public bool IsVisibleObj()
	{
		return m_IsVisible;
	}

	public void SetLockDispDialog( bool isLock = false )
	{
		m_IsLockDispDialog = isLock;
	}

	public void SetEnabled(bool enabled=true){
		this.GetComponent<BoxCollider>().enabled = enabled;
	}

	void Start () {
		if(GameMng.Inst.TutorialMng.IsEnd) return;
		this.GetComponent<UIButton>().SetEnable(false);
	}
	
	void Update ()
	{
		if( m_Init == false ) return;
		if( m_Limit.isEternal ) return;

		// DispEventEnd sets m_IsValid, so the dialog opens only once. While dialogs are locked it
		// returns first and is tried again every frame.
		if( m_IsValid == false && m_Limit.isValid == false )
		{
			DispEventEnd();
			return;
		}
		Label_TimeLimit.text = SetHuntTimeText();
		// This counts the seconds left within the current hour. For example, 0 min 45 s gives 45;
		// with no days or hours left that is at most 60 and starts the blink.
		int seccnt = m_Limit.RestMin * REST_MIN + m_Limit.RestSec;
		// 期間が無くなるまで残り1分以下
		if(m_Limit.RestDay==0 && m_Limit.RestHour==0 && seccnt <= REST_MIN){
			m_TA.enabled = true;
		}
	}

	bool SetActiveEventHunt()
	{
		HuntStageInfo stageInfo = GameMng.Inst.HuntInfo.GetActiveEventHuntStageInfo();
		if( stageInfo == null ) return false;

		HuntID = stageInfo.HuntID;
		EndTime = stageInfo.DatetimeEnd;
		m_Limit.UpdateJST( EndTime );

		return true;
	}

	string SetHuntTimeText()
	{
		System.Collections.ArrayList array = new System.Collections.ArrayList();

		array.Add( m_Limit.RestDay );
		array.Add( m_Limit.RestHour );
		array.Add( m_Limit.RestMin );
		// The three counter values fill places 0 to 2, and the fourth place up to eMax is filled
		// with "--".
		for( int i = array.Count; i < (int)EArgs.eMax; i++ )
		{
			array.Add( "--" );
		}

		string label = Localization.Localize( "HUNT_SELECT_TIME" );
		label = string.Format( label, array.ToArray() );
		int seccnt = m_Limit.RestMin * REST_MIN + m_Limit.RestSec;
		// With under five minutes left the text turns red; for example, 4 min 30 s gives 270,
		// which is at most 300.
		if( m_Limit.RestDay == 0 && m_Limit.RestHour == 0 && seccnt <= REST_FIVE_MIN){
			label = ColorLabel.GetColorText( ColorLabel.EColor.eRed, label );
		}

		array.Clear();
		return label;
	}

	void DispEventEnd()
	{
		if( m_IsLockDispDialog == true ) return;

		string msg = Localization.Localize( "SYSTEMPOP_HUNT_START_08" );
		msg = string.Format( msg, Localization.Localize( "HUNT_FIELD_NAME_" + HuntID.ToString( "x" ) ) );

		Dialog_SystemOk dialog = Dialog_SystemOk.Open( msg, true, true, true );
		dialog.DidOk += ()=> {

			this.gameObject.SetActive( false );
			m_QuestIcon.enabled = false;
			m_IsVisible = false;

			// Confirming the dialog hides the button and the quest icon and sets the ended-event
			// flag in HuntInfo.
			GameMng.Inst.HuntInfo.IsLoginEndEventHunt = true;
			
			dialog.Dispose();
		};
		
		m_IsValid = true;
	}

	void CheckQuestIcon() {
		// ハンティングクエストアイコンを表示する。
		QuestInfo qstInfo = GameMng.Inst.PlayerInfo.Campaign.GetRecievedQuestByType( QuestDefine.EType.eHunt );
		// The campaign's hunt quest is used first, with the regular quest manager as the fallback.
		if( qstInfo == null ) {
			qstInfo = QuestInfoMng.Inst.GetRecievedQuestByType( QuestDefine.EType.eHunt );
		}

		// クリアしている場合は何もしない.
		if( qstInfo != null && qstInfo.QuestState == QuestDefine.EState.eClear ) {
			return;
		}

		if( qstInfo != null ) {
			if( qstInfo.ClrCond_HuntTemplateID != 0 ) {
				// Here the whole template ID is compared with HuntID, without masking.
				m_QuestIcon.enabled = qstInfo.ClrCond_HuntTemplateID == HuntID;
			}
			// クエストの名称設定.
			if( !qstInfo.IsCampaign ) {
				m_QuestIcon.spriteName = Localization.Localize( "TEX_HUNT_SL_004" );
			} else {
				m_QuestIcon.spriteName = Localization.Localize( "TEX_HUNT_SL_005" );
			}
			m_QuestIcon.MakePixelPerfect();
		}
	}

	void PressStageEventBtn()
	{
		GameMng.Inst.ThisScene<SceneHuntSelect>().PressStageEventBtn();
	}
}
