/*
 * Serves as the shared frame for mission floor events: a subclass supplies Init and UpdateEvent,
 * and the owner calls Init(eventMng, uiMng), then Start, then Update once per frame until it
 * returns false. Update drives a private three-phase machine: the first call after Start runs the
 * subclass Init, later calls run UpdateEvent, and once the subclass calls SetFaseEnd the next call
 * clears isEvent. The other protected helpers wrap fades, sound, save data, skip-battle UI and HP
 * checks on the GameMng and AppMng singletons for subclasses to call between phases.
 */
using UnityEngine;
using System.Collections;

public abstract class MEventBase
{
	protected const float FADE_TIME_FAST	= 0.25f;	//!< 早いフェードアウト時間
	protected const float FADE_TIME			= 0.5f;		//!< フェードアウト時間
	protected const float FADE_TIME_SLOW	= 1.0f;		//!< 遅いフェードアウト時間

	private enum EFase : int
	{
		eInit = 0,	//!< 初期化
		eWait,		//!< 同期
		eEnd,		//!< 終了
	}

	/// <summary>
	/// Starts at eInit, the enum default, so the first Update after Start runs the subclass Init;
	/// no member of this class sets it back to eInit.
	/// </summary>
	private EFase m_Fase;

	public bool isEvent { get; private set; }			//!< イベントフラグ

	public bool isSuccess { get; protected set; }		//!< 成功フラグ

	public MissionFloorArea Floor { get; private set; }	//!< エリア情報

	public MEventMng EventMng { get; private set; }		//!< イベントマネージャー

	public MissionUIManager UIMng { get; private set; }	//!< UIマネージャー

	/// <summary>
	/// Fetched from GameData once in the constructor; subclasses change this object and SaveEvent
	/// stores it back.
	/// </summary>
	protected MissionData _Data;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public	MEventBase( MissionFloorArea floor )
	{
		isEvent = false;
		isSuccess = false;
		Floor = floor;

		_Data = ZALDENEXApp.SharedInstance.LocalData.GameData.Get<MissionData>();
	}

	/// <summary>
	/// セーブ
	/// </summary>
	public void SaveEvent()
	{
		// The Set must come before WriteToGameData so the written game data includes the current
		// _Data.
		ZALDENEXApp.SharedInstance.LocalData.GameData.Set<MissionData>( _Data );
		ZALDENEXApp.SharedInstance.LocalData.WriteToGameData();
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init( MEventMng eventMng, MissionUIManager uiMng )
	{
		// Must run before the first Update, since subclass Init and UpdateEvent read UIMng and
		// EventMng.
		EventMng = eventMng;
		UIMng = uiMng;
	}

	public void UpdateFloor( MissionFloorArea floor )
	{
		Floor = floor;
	}

	protected abstract void Init();

	protected abstract void UpdateEvent();

	/// <summary>
	/// イベント開始
	/// </summary>
	/// <returns>true:開始 / false:処理中</returns>
	public virtual bool Start( MissionFloorArea.EType eventType )
	{
		// A second Start while the event is running returns false and leaves the phase as it is.
		if ( isEvent ) {
			return false;
		}

		isEvent = true;

		return true;
	}
	
	/// <summary>
	/// 更新
	/// </summary>
	/// <returns>true:完了 / false:処理</returns>
	public bool Update()
	{
		// Update returns isEvent, so it gives true while the event is active and false before
		// Start and after End has run.
		if ( isEvent == false ) {
			return false;
		}

		switch( m_Fase ) {
		case EFase.eInit:
			// The phase is advanced before Init is called, so a subclass Init that calls
			// SetFaseEnd is not overwritten.
			m_Fase = EFase.eWait;
			Init();
			break;

		case EFase.eWait:
			UpdateEvent();
			break;

		case EFase.eEnd:
			// End clears isEvent, so this call returns false and later calls return at the first
			// check.
			End();
			break;
		}

		return isEvent;
	}

	protected void SetFaseEnd()
	{
		m_Fase = EFase.eEnd;
	}

	/// <summary>
	/// 終了処理
	/// </summary>
	/// <returns>true:終了 / false:終了済み</returns>
	private bool End()
	{
		if ( isEvent == false ) {
			return false;
		}

		isEvent = false;

		return true;
	}

	/// <summary>
	/// ミッション成功時
	/// </summary>
	public virtual void MissionSuccess( SceneMission scene ) {}

	/// <summary>
	/// ミッション失敗時
	/// </summary>
	public virtual void MissionFailed( SceneMission scene ) {}

	/// <summary>
	/// 最終更新
	/// </summary>
	public virtual bool LastUpdate()
	{
		return false;
	}

	/// <summary>
	/// フェードイン設定
	/// </summary>
	protected void FadeIn( float time )
	{
		AppMng.Inst.GraphicsMng.Fade.In( time );
	}

	/// <summary>
	/// フェードアウト設定
	/// </summary>
	protected void FadeOut( float time )
	{
		AppMng.Inst.GraphicsMng.Fade.Out( time );
	}

	/// <summary>
	/// フェード終了順
	/// </summary>
	/// <returns>true:終了 / false:途中</returns>
	protected bool IsFadeEnd()
	{
		return AppMng.Inst.GraphicsMng.Fade.End;
	}

	/// <summary>
	/// 足踏みボタンのオプションを取得
	/// </summary>
	/// <returns>The walk option.</returns>
	protected int GetBtnOptionFromFloor()
	{
		// Maps the floor's IsDispensable flag to the option passed as the third argument of
		// SetBtnMode: 1 when dispensable, 0 otherwise.
		int option = Floor.IsDispensable ? 1 : 0;
		return option;
	}

	/// <summary>
	/// 情報を保持
	/// </summary>
	protected void SetBackupFloor()
	{
		GameMng.Inst.MissionInfo.FloorMng.SetBackupFloorArea();
	}

	/// <summary>
	/// バックアップしたバトル情報を削除
	/// </summary>
	protected void ClearnBackupBattleFloor()
	{
		GameMng.Inst.MissionInfo.FloorMng.CleanBackupFloorBattleArea();
	}

	protected void PlayEnemySe( M3DEnemyDefine.EEnemyType type ) {
		switch( type )
		{
		case M3DEnemyDefine.EEnemyType.eZonbie_Man2_Run:
		case M3DEnemyDefine.EEnemyType.eZonbie_Man2_Attack:
		case M3DEnemyDefine.EEnemyType.eZonbie_Man2_Appear:
			AppMng.Inst.SoundMng.SE.Play( SoundDefine.SE.SND2011, false, false );
			break;
		default:
			AppMng.Inst.SoundMng.SE.Play( SoundDefine.SE.SND2011, false, false );
			break;
		}
	}

	protected void EventClose( System.Action didEnd )
	{
		// On both branches didEnd runs before EventClose returns, so callers see its effects in
		// the same frame.
		if ( GameMng.Inst.MissionInfo.FloorMng.IsNewSpecialQuest() )
		{
			if ( didEnd != null )
			{
				didEnd();
			}
		} else {
			didEnd();
		}
	}

	/// <summary>
	/// スキップボタン表示
	/// </summary>
	protected void Disp_SkipBattle()
	{
		// チュートリアル終了フラグがたっていなかったら表示しない
		if ( GameMng.Inst.TutorialMng.IsEnd == false ) {
			return;
		}

		int EnemyId = Floor.GetEnemyId();

		// An enemy id of 0 returns without touching the skip button.
		if ( EnemyId == 0 )
		{
			return;
		}

		var virual_info = GameMng.Inst.VirtaulServerInfo.GetVirtualEnemyInfo( EnemyId );
		UIMng.EventUIMng.Disp_SkipBattle( virual_info.isSkip );
	}

	/// <summary>
	/// スキップフラグを設定
	/// </summary>
	protected void SetBattleSkipFlag()
	{
		// The skip button is hidden first so it disappears even when the tutorial check below
		// returns early.
		UIMng.EventUIMng.Disp_SkipBattle( false );

		// チュートリアル終了フラグがたっていなかったら表示しない
		if ( GameMng.Inst.TutorialMng.IsEnd == false ) {
			return;
		}

		// Reads the Triangle trigger for this frame only; if pressed, the flag is then replaced by
		// the enemy's isSkip, so skipping holds only when both allow it. Example: pressed with
		// isSkip false leaves isBattleSkip false.
		GameMng.Inst.MissionInfo.isBattleSkip = PSP2KeyInput.GetKeyButtonTrigger( PSP2KeyInput.ButtonName.Triangle );

		if ( GameMng.Inst.MissionInfo.isBattleSkip )
		{
			int EnemyId = Floor.GetEnemyId();
			var virual_info = GameMng.Inst.VirtaulServerInfo.GetVirtualEnemyInfo( EnemyId );

			GameMng.Inst.MissionInfo.isBattleSkip = virual_info.isSkip;
		}
	}

	/// <summary>
	/// コイントス結果-タップで閉じる
	/// </summary>
	/// <param name="disp">If set to <c>true</c> disp.</param>
	protected void Disp_CoinTossEnd( bool disp ) {
		UIMng.EventUIMng.Disp_CoinTossEnd( disp );
	}

	/// <summary>
	/// 歩ける？
	/// </summary>
	protected bool IsWalkHP() {
		QuestInfo info = GameMng.Inst.MissionInfo.FloorMng.GetQuestInfo();
		// Moving is allowed when HP is at least the quest's move cost: HP 5 with Mission_MoveHP 5
		// gives true, HP 4 gives false.
		return GameMng.Inst.PlayerInfo.HP >= info.Mission_MoveHP;
	}

	/// <summary>
	/// イベントID「」に関する表示フォーマット
	/// </summary>
	protected void SetFormatTextHuntFever()
	{
		System.Collections.ArrayList parameter = new System.Collections.ArrayList();
		// A template id of zero or less returns before SetFormatText, so any earlier format text
		// is left in place.
		if ( GameMng.Inst.MissionInfo.FloorMng.MissionStep.HuntTemplateId <= 0 )
		{
			return;
		}
		parameter.Add( LocalizeName.HuntFieldName( GameMng.Inst.MissionInfo.FloorMng.MissionStep.HuntTemplateId ) );
		UIMng.EventStage.SetFormatText( parameter.ToArray() );
	}
}
