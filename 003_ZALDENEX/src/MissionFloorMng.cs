/*
 * Tracks where the player stands in a mission and drives the server calls that move them on. It
 * keeps the latest server responses (mission, hex info, step, battle, campaign) and builds floor
 * areas from them. Most requests are polled: the first call sends the request and returns false,
 * and the callback sets m_ConnectEnd. A later call sees both flags, clears them and returns true.
 * While m_RoCache is enabled, incoming mission, hex and step data is held in the cache until
 * SyncCache applies it. The reward helpers read lists from m_RocMissionStep, which must already be
 * set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZALDENEX.Net;

public class MissionFloorMng
{
	/// <summary>
	/// Raised only by the step UpdateFrom overload when it stores a step directly; SyncCache
	/// applies cached steps without raising it.
	/// </summary>
	public Action DidUpdate;

	/// <summary>
	/// Set by the mission UpdateFrom before its cache check, so it updates even while responses are
	/// being cached; Init resets it to false.
	/// </summary>
	public bool isContinue{ get; set;}

	/// <summary>
	/// Init replaces this and Dispose nulls it, so Init must run again after Dispose before
	/// SyncCache or the mission UpdateFrom, which both dereference it.
	/// </summary>
	private MStepCounter m_StepCounter = new MStepCounter();
	/// <summary>
	/// Taken from the latest mission UpdateFrom and passed into every MissionFloorArea that
	/// GetNowFloorArea and GetNextFloorArea build.
	/// </summary>
	private int m_CallType;
	private RocMission m_RocMission;
	private RocMissionHexinfo m_RocMissionHexinfo;
	private RocMissionStep m_RocMissionStep;
	private RocBattle m_RocBattle;
	private RocCampaignQuest m_RocCampaign;
	/// <summary>
	/// While isEnabled is true, the mission, hex info and step UpdateFrom overloads store here
	/// instead of into the fields; SyncCache copies the contents out and clears it.
	/// </summary>
	private MissionRoCache m_RoCache = new MissionRoCache();

	/// <summary>
	/// The area last handed to a caller; the step methods compare its HexIndex with a freshly built
	/// area to detect that the player moved.
	/// </summary>
	private MissionFloorArea m_NowFloorArea;
	/// <summary>
	/// Set by SetBackupFloorArea only when the mission reads as cleared; RequestMissionStart reuses
	/// it instead of building a fresh area.
	/// </summary>
	private MissionFloorArea m_LastFloorArea;
	private MissionFloorArea m_LastFloorBattleArea;

	private QuestInfo m_QuestInfo;

	/// <summary>
	/// True from the moment a polled request is sent until a poll collects its result; only one
	/// polled request can be outstanding because every polled method shares this pair.
	/// </summary>
	bool m_Connect;
	bool m_ConnectEnd;
	/// <summary>
	/// Guards PreRequestStepMission on its own; it does not block or get blocked by m_Connect.
	/// </summary>
	bool m_PreConnect;
	/// <summary>
	/// Written by the ProceedMission, EnterRoom and tutorial increment callbacks; the step-mission
	/// callback does not touch it.
	/// </summary>
	bool m_isLastCallError;

	private enum EEventGenerateType
	{
		eBattle,		// 戦闘
		eTreasure,		// お宝
		eNormalEvent,	// 通常イベント
		eNone,			// 発生なし
		eMax,
	}

	/// <summary>
	/// True when the cache holds data; isCollectCache reports whether updates are being diverted
	/// into it.
	/// </summary>
	public bool isRoCache { get { return m_RoCache.isContains; } }
	public bool isCollectCache{ get { return m_RoCache.isEnabled; } }
	public MissionFloorArea LastFloor
	{
		get
		{
			return m_LastFloorArea;
		}
		private set
		{
			m_LastFloorArea = value;
		}
	}
	public MissionFloorArea LastBattleFloor
	{
		get
		{
			return m_LastFloorBattleArea;
		}
		private set
		{
			m_LastFloorBattleArea = value;
		}
	}
	public MStepCounter StepCounter{ get { return m_StepCounter; } }
	public RocMissionStep MissionStep{ get { return m_RocMissionStep; } }

	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init()
	{
		// A new counter is created rather than reused, and the cache is cleared so responses from
		// an earlier mission cannot be synced later.
		m_StepCounter = new MStepCounter ();
		m_StepCounter.Init ();
		m_RoCache.Clear ();
		isContinue = false;
	}

	/// <summary>
	/// ミッション初期化.
	/// </summary>
	/// <returns><c>true</c>, if mission was initialed, <c>false</c> otherwise.</returns>
	public bool InitMission()
	{
		// クエストID取得
		QuestInfo questInfo = GameMng.Inst.MissionInfo.QuestInfo;
		// On either early return the handshake flags are left as they were.
		if ( questInfo == null ) return false;
		if ( questInfo.Type != QuestDefine.EType.eMission ) return false;

		// A live quest is looked up again by ID to get fresh data; a disposed one is kept only
		// when no quest info is stored yet, so a disposed quest never overwrites an existing
		// m_QuestInfo.
		if ( !questInfo.isDisposed )
		{
			// クエスト情報更新
			if (questInfo.IsCampaign)
			{
				m_QuestInfo = GameMng.Inst.PlayerInfo.Campaign.GetQuestInfo(questInfo.ID);
			}
			else
			{
				m_QuestInfo = GameMng.Inst.QuestMng.QuestInfoMng.GetQuestInfo(questInfo.ID);
			}
		}
		else if (m_QuestInfo == null)
		{
			m_QuestInfo = questInfo;
		}

		// Clears the handshake so an unfinished poll from before does not look pending for the new
		// mission.
		m_Connect = false;
		m_ConnectEnd = false;
		return true;
	}

	/// <summary>
	/// ミッション情報破棄.
	/// </summary>
	public void Dispose()
	{
		m_RocMission = null;
		m_RocMissionHexinfo = null;
		m_RocMissionStep = null;
		m_RocBattle = null;
		m_RocCampaign = null;
		m_NowFloorArea = null;
		m_LastFloorArea = null;
		m_LastFloorBattleArea = null;
		if( m_StepCounter != null )
		{
			m_StepCounter.Dispose();
			m_StepCounter = null;
		}
		m_QuestInfo = null;
	}

	/// <summary>
	/// ミッション開始要求.
	/// </summary>
	/// <returns>The mission start.</returns>
	public bool RequestMissionStart( ref MissionFloorArea firstFloorArea )
	{
		// The floor area is resolved even when InitMission fails, so hex info must already be
		// stored; GetNowFloorArea indexes Current[0].
		bool isSuccess = InitMission();

		// マイルーム直前のフロア と マイルーム 両チェック済で
		if( LastFloor == null )
		{
			// 現在エリアを取得
			firstFloorArea = GetNowFloorArea();
		}
		else
		{
			// 記録されていたエリアを引用
			firstFloorArea = LastFloor;
		}

		m_NowFloorArea = firstFloorArea;
		// Drops anything cached before the start so a later SyncCache cannot apply it.
		m_RoCache.Clear ();
		return isSuccess;
	}

	/// <summary>
	/// 結果送信前事前処理の必要の有無.
	/// </summary>
	/// <returns><c>true</c>, if call pre process was ised, <c>false</c> otherwise.</returns>
	public bool IsCallPreProcess()
	{
		// Only enemy floors need the pre-process; RequestProcessToCache completes at once for
		// every other floor type.
		MissionFloorArea nowFloor = GetNowFloorArea ();
		switch (nowFloor.Type) {
		case MissionFloorArea.EType.eEnemy:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// 次のマップへ進める.
	/// </summary>
	/// <returns>The mission step.</returns>
	public bool RequestMissionStep( ref MissionFloorArea nextFloorArea )
	{
		// Polled. With no request pending it first checks whether the stored hex already differs
		// from m_NowFloorArea; if so it reports the new area at once without any network call.
		// Otherwise it sends a step and returns false until the callback succeeds, and the next
		// poll then returns the freshly built area.
		if(  m_Connect )
		{
			// 接続完了
			if( m_ConnectEnd )
			{
				m_Connect = false;
				m_ConnectEnd = false;
				
				// This area is returned without a HexIndex comparison, so the caller gets the
				// current area even if the hex did not change.
				nextFloorArea = GetNowFloorArea();
				m_NowFloorArea = nextFloorArea;
				return true;
			}
		}
		else
		{
			// 差分調べ
			MissionFloorArea newFloorArea = GetNowFloorArea();
			if( m_NowFloorArea.HexIndex != newFloorArea.HexIndex )
			{
				// 差分有り
				nextFloorArea = newFloorArea;
				m_NowFloorArea = nextFloorArea;
				return true;
			}

			// 次へ進める
			RequestStepMission();
		}

		return false;
	}

	/// <summary>
	/// A call made while one is in flight returns at once, and its didEnd is never invoked;
	/// m_Connect and m_ConnectEnd are not touched.
	/// </summary>
	public void PreRequestStepMission(Action<bool> didEnd)
	{
		if (m_PreConnect) {
			return;
		}
		m_PreConnect = true;
		GameMng.Inst.MissionInfo.StepMission (delegate(bool success) {
			m_PreConnect = false;
			didEnd(success);
		});
	}

	/// <summary>
	/// Both branches leave m_NowFloorArea and nextFloorArea set to an area built from the current
	/// hex, whether or not the hex changed.
	/// </summary>
	public void AfterRequestMissionStep(ref MissionFloorArea nextFloorArea)
	{
		MissionFloorArea newFloorArea = GetNowFloorArea();
		if (m_NowFloorArea.HexIndex != newFloorArea.HexIndex) {
			nextFloorArea = newFloorArea;
			m_NowFloorArea = nextFloorArea;
		} else {
			nextFloorArea = GetNowFloorArea();
			m_NowFloorArea = nextFloorArea;
		}
	}

	/// <summary>
	/// 内部：次へ進める要求.
	/// </summary>
	private void RequestStepMission()
	{
		// The flags are set before the call so that a callback firing inside StepMission sets
		// m_ConnectEnd after this reset rather than having it overwritten.
		m_Connect = true;
		m_ConnectEnd = false;
		GameMng.Inst.MissionInfo.StepMission( delegate( bool success )
		                                     {
			if( success )
			{
				// On failure m_ConnectEnd is never set. m_Connect is cleared instead, so the next
				// poll sends the step again.
				m_ConnectEnd = true;
			}
			else
			{
				m_Connect = false;
			}
		} );
	}

	/// <summary>
	/// ミッション処理開始要求.
	/// </summary>
	/// <returns>The mission step.</returns>
	public bool RequestMissionProcess( bool isRight, bool isSuccess, ref bool isError )
	{
		// Polled like RequestMissionStep. Because the ProceedMission callback always sets
		// m_ConnectEnd, a failed call still completes the handshake and is reported through
		// isError. isError is written only on the call that returns true.
		if(  m_Connect )
		{
			// 接続完了
			if( m_ConnectEnd )
			{
				m_Connect = false;
				m_ConnectEnd = false;

				isError = m_isLastCallError;
				return true;
			}
		}
		else
		{
			RequestProcess( isRight, isSuccess );
		}

		return false;
	}

	/// <summary>
	/// Runs the process call outside the polled handshake. Enemy floors turn on caching so that
	/// mission, hex and step updates arriving during the call are held. The wrapper then clears
	/// m_Connect and turns caching off, so no poll will collect this result. The held data takes
	/// effect only when SyncCache is called.
	/// </summary>
	public void RequestProcessToCache(bool isRight, bool isSuccess, Action<bool> didEnd = null)
	{
		// 事前処理の必要が無いイベントの場合
		if (!IsCallPreProcess ()) {
			if (didEnd != null) {
				didEnd (true);
			}
			return;
		}
		m_RoCache.isEnabled = true;
		RequestProcess (isRight, isSuccess, delegate(bool success) {
			m_Connect = false;
			m_RoCache.isEnabled = false;
			if( didEnd != null ){
				didEnd( success );
			}
		});
	}

	/// <summary>
	/// The callback sets m_ConnectEnd and m_isLastCallError before calling didEnd, so a wrapper
	/// such as the one in RequestProcessToCache sees them already updated.
	/// </summary>
	private void RequestProcess(bool isRight, bool isSuccess, Action<bool> didEnd = null)
	{
		m_Connect = true;
		m_ConnectEnd = false;
		GameMng.Inst.MissionInfo.ProceedMission( isRight, isSuccess, delegate(bool success)
		                                        {
			m_ConnectEnd = true;
			m_isLastCallError = !success;
			if( didEnd != null ){
				didEnd( success );
			}
		} );
	}

	/// <summary>
	/// ミッション部屋進入開始要求.
	/// </summary>
	/// <returns>The mission step.</returns>
	public bool RequestMissionEnter( ref bool isError )
	{
		// Polled. A request is sent only when the current area is a room or last room; on any
		// other floor type nothing is sent, m_Connect stays false, and every call returns false.
		if(  m_Connect )
		{
			// 接続完了
			if( m_ConnectEnd )
			{
				m_Connect = false;
				m_ConnectEnd = false;

				isError = m_isLastCallError;
				return true;
			}
		}
		else
		{
			// 部屋進入要求
			if( m_NowFloorArea.Type == MissionFloorArea.EType.eRoom ||
			   m_NowFloorArea.Type == MissionFloorArea.EType.eLastRoom )
			{
				RequestEnter();
			}
		}
		
		return false;
	}

	/// <summary>
	/// 内部：ミッション進入処理要求.
	/// </summary>
	private void RequestEnter()
	{
		// The room sent is RoomIndex of m_NowFloorArea, so the area must have been set by a start
		// or step call first.
		m_Connect = true;
		m_ConnectEnd = false;
		GameMng.Inst.MissionInfo.EnterRoom( m_NowFloorArea.RoomIndex, delegate( bool success )
		                                   {
			m_ConnectEnd = true;
			m_isLastCallError = !success;
		} );
	}

	/// <summary>
	/// チチュトリアル用 player_increment通信.
	/// </summary>
	/// <returns><c>true</c>, if mission enter was requested, <c>false</c> otherwise.</returns>
	/// <param name="isError">If set to <c>true</c> is error.</param>
	public bool RequestTutorialIncrement( ref bool isError )
	{		
		// Same polled handshake as RequestMissionEnter, but the request is sent unconditionally
		// and goes to the player API instead of MissionInfo.
		if(  m_Connect )
		{
			// 接続完了
			if( m_ConnectEnd )
			{
				m_Connect = false;
				m_ConnectEnd = false;
				
				isError = m_isLastCallError;
				return true;
			}
		}
		else
		{
			// 部屋進入要求
			RequestAddTutorialIncrement();
		}
		
		return false;
	}
	
	/// <summary>
	/// 內部：通信
	/// </summary>
	private void RequestAddTutorialIncrement()
	{
		m_Connect = true;
		m_ConnectEnd = false;
		ZALDENEXNetManager.SharedInstance.NetAPI.Player.RequestPlayerIncrementTutorial( delegate( bool success )
		                                                                          {
			m_ConnectEnd = true;
			m_isLastCallError = !success;
		} );
	}

	/// <summary>
	/// ミッションクリア状態を判断する
	/// </summary>
	/// <returns><c>true</c>, if mission state clear was ised, <c>false</c> otherwise.</returns>
	public bool IsMissionStateClear()
	{
		// With no mission response it falls back to the stored quest info, and with neither it
		// returns false. Once a mission response exists, only its State is consulted, compared
		// with 2.
		if (m_RocMission == null) {
			if (m_QuestInfo != null) {
				return m_QuestInfo.IsClear ();
			}
			return false;
		}
		return (m_RocMission.State == 2);
	}

	/// <summary>
	/// The battle floor is always recorded; the last floor is kept only for a cleared mission and
	/// otherwise nulled, so RequestMissionStart builds a fresh area.
	/// </summary>
	public void SetBackupFloorArea()
	{
		LastBattleFloor = m_NowFloorArea;

		if (IsMissionStateClear ()) {
			m_LastFloorArea = m_NowFloorArea;
		} else {
			m_LastFloorArea = null;
		}
	}

	public void CleanBackupFloorArea()
	{
		LastFloor = null;
		LastBattleFloor = null;
	}
	public void CleanBackupFloorBattleArea()
	{
		LastBattleFloor = null;
	}

	/// <summary>
	/// ミッションフロアIndexを取得
	/// </summary>
	/// <returns>The mission floor index.</returns>
	public int RequestMissionFloorIdx()
	{
		// Requires a mission response; m_RocMission is dereferenced without a check, as in
		// RequestMissionAreaIdx.
		return m_RocMission.Floor;
	}

	/// <summary>
	/// ハクスIndexを取得
	/// </summary>
	/// <returns>The mission area index.</returns>
	public int RequestMissionAreaIdx()
	{
		return m_RocMission.HexIndex;
	}

	/// <summary>
	/// The campaign flag is read from GameMng's current quest, while the ID comes from m_QuestInfo,
	/// which must be non-null.
	/// </summary>
	public void UpdateQuestInfo()
	{
		// クエスト情報更新
		if (GameMng.Inst.MissionInfo.QuestInfo.IsCampaign)
		{
			m_QuestInfo = GameMng.Inst.PlayerInfo.Campaign.GetQuestInfo(m_QuestInfo.ID);
		}
		else
		{
			m_QuestInfo = GameMng.Inst.QuestMng.QuestInfoMng.GetQuestInfo(m_QuestInfo.ID);
		}
	}

	/// <summary>
	/// ミッションイベント進行数を取得
	/// </summary>
	/// <returns>The mission event number.</returns>
	public int RequestMissionClearEventNum()
	{
		// Campaign totals are used only when the quest is a campaign and a campaign response has
		// been stored; otherwise the quest info's running sum is returned.
		if (GameMng.Inst.MissionInfo.QuestInfo.IsCampaign && m_RocCampaign != null)
		{
			return m_RocCampaign.MissionEventCountTotal;
		}
		return m_QuestInfo.GetClearEventSum_Now();
	}

	/// <summary>
	/// ミッションイベント進行数を取得(戦闘後取得用)
	/// </summary>
	/// <returns>The mission event number.</returns>
	public int RequestMissionAfterBattleEventNum()
	{
		if (GameMng.Inst.MissionInfo.QuestInfo.IsCampaign && m_RocCampaign != null)
		{
			return m_RocCampaign.MissionEventCountTotal;
		}
		return m_QuestInfo.GetClearEventSum_Now();
	}

	/// <summary>
	/// 倒した敵数
	/// </summary>
	/// <returns>The mission killed enemy number.</returns>
	public int RequestMissionKilledEnemyNum()
	{
		if (GameMng.Inst.MissionInfo.QuestInfo.IsCampaign && m_RocCampaign != null)
		{
			return m_RocCampaign.MissionEnemyCountTotal;
		}
		return m_QuestInfo.GetClearEnemySum_Now();
	}

	/// <summary>
	/// ミッション情報を取得
	/// </summary>
	/// <returns>The mission point info.</returns>
	public QuestInfo GetQuestInfo()
	{
		return m_QuestInfo;
	}

	/// <summary>
	/// 戦闘情報取得
	/// </summary>
	/// <returns>The battle log.</returns>
	public RocBattle GetBattleLog()
	{
		if (m_RocBattle == null)
		{
			return null;
		}
		return m_RocBattle;
	}

	/// <summary>
	/// レベルアップ情報チェック
	/// </summary>
	public bool CheckLvUp(ref LvupDefine.PlayerLvState prePlayerLvState, ref LvupDefine.PlayerLvState newPlayerLvState)
	{
		// Returns false, leaving both ref states untouched, when there is no step or the level did
		// not change. The exp value passed is the total exp for the next level, e.g. an old level
		// of 5 looks up GetPlayerTotalExp(6).
		if (m_RocMissionStep == null)
		{
			return false;
		}
		if (m_RocMissionStep.OldLevel == m_RocMissionStep.NowLevel)
		{
			return false;
		}
		prePlayerLvState = new LvupDefine.PlayerLvState(m_RocMissionStep.OldLevel, GetPlayerTotalExp(m_RocMissionStep.OldLevel + 1), m_RocMissionStep.OldMaxCard, m_RocMissionStep.OldMaxFriend);
		newPlayerLvState = new LvupDefine.PlayerLvState(m_RocMissionStep.NowLevel, GetPlayerTotalExp(m_RocMissionStep.NowLevel + 1), m_RocMissionStep.NowMaxCard, m_RocMissionStep.NowMaxFriend);
		return true;
	}

	/// <summary>
	/// 差分経験値取得
	/// </summary>
	/// <returns>The dif exp.</returns>
	public int GetDifExp()
	{
		// Builds the full reward list through GetBattleReward and sums the entries flagged isExp;
		// e.g. exp entries of 30 and 20 give 50.
		if (m_RocMissionStep == null)
		{
			return 0;
		}
		List<BattleReward> rewardList = new List<BattleReward>();
		GetBattleReward(out rewardList);
		List<BattleReward> valueList = rewardList.FindAll(obj => obj.isExp);

		int total = 0;
		foreach (BattleReward reward in valueList) {
			total += reward.Value;
		}
		return total;
	}

	/// <summary>
	/// 差分HP取得
	/// </summary>
	/// <returns>The dif hp.</returns>
	public int GetDifHP()
	{
		if (m_RocMissionStep == null)
		{
			return 0;
		}
		// Old minus new, so a drop from 100 to 80 gives 20 and healing gives a negative value.
		return (m_RocMissionStep.OldHp - m_RocMissionStep.NowHp);
	}

	/// <summary>
	/// 差分お金取得
	/// </summary>
	/// <returns>The dif gp.</returns>
	public int GetDifGp( bool isAbs = false )
	{
		// Requires a step response. Plain values use isAbs, while over values are always made
		// absolute and flagged over. Both go into one list, so matching entries merge before the
		// isMoney entries are summed.
		List<BattleReward> difList = new List<BattleReward> ();
		SetValueList (0, m_RocMissionStep.ValueList, ref difList, isAbs, false);
		SetValueList (0, m_RocMissionStep.ValueOverList, ref difList, true, true);
		List<BattleReward> valueList = difList.FindAll(item => item.isMoney);

		int total = 0;
		foreach (BattleReward reward in valueList) {
			total += reward.Value;
		}
		return total;
	}

	/// <summary>
	/// センサー取得
	/// </summary>
	/// <returns>The sensor enemy I.</returns>
	public int GetSensorEnemyID()
	{
		// The first current hex's EventValue selects a row in the event battle table named by the
		// floor table for this scenario and floor. Campaign quests read the campaign floor table
		// instead. Hex info, mission and quest info must all be stored.
		RocMissionHex now = m_RocMissionHexinfo.Current [0];

		// キャンペーンクエストかどうか
		if (m_QuestInfo.IsCampaign) {
			// ミッション情報取得
			var tableCMFL = ZALDENEXApp.SharedInstance.ParamManager.GetTmCampaignMissionFloorList (m_RocMission.MissionScenarioId, m_RocMission.Floor);
			// 進行ステージ → 敵ID
			var tableMEB = ZALDENEXApp.SharedInstance.ParamManager.GetTmMissionEventBattleList (tableCMFL.event_battle_id, now.EventValue);
			return tableMEB.enemy_id;
		}

		// ミッション情報取得
		var tableMFL = ZALDENEXApp.SharedInstance.ParamManager.GetTmMissionFloorList (m_RocMission.MissionScenarioId, m_RocMission.Floor);
		// 進行ステージ → 敵ID
		var tableMEBA = ZALDENEXApp.SharedInstance.ParamManager.GetTmMissionEventBattleList (tableMFL.event_battle_id, now.EventValue);
		return tableMEBA.enemy_id;
	}

	/// <summary>
	/// The cached responses are copied into the fields first, so the step counter and player info
	/// below are updated from them. Cached player HP is applied only if present, and the cache is
	/// cleared last. DidUpdate is not raised here.
	/// </summary>
	public void SyncCache(bool isCampaign)
	{
		m_RoCache.GetMissionQ (ref m_RocMission, ref m_RocMissionStep, ref m_RocMissionHexinfo);
		m_StepCounter.UpdateFrom (m_RocMission);
		GameMng.Inst.PlayerInfo.UpdateFrom (isCampaign, m_RocMissionStep);
		RocPlayerHp roc = null;
		if (m_RoCache.GetPlayerQ (ref roc)) {
			GameMng.Inst.PlayerInfo.UpdateFrom (roc);
		}

		m_RoCache.Clear ();
	}

	/// <summary>
	/// ミッション更新
	/// </summary>
	/// <param name="rocMission">Roc mission.</param>
	public void UpdateFrom( bool campaign, int callType, bool missionContinue, RocMission rocMission )
	{
		// A null response is ignored without changing isContinue. Call type and isContinue apply
		// even while caching, so floor areas built before SyncCache already use the new call type.
		if (rocMission == null) {
			return;
		}

		isContinue = missionContinue;
		m_CallType = callType;
		if (m_RoCache.isEnabled) {
			m_RoCache.Cache( rocMission );
			return;
		}

		m_StepCounter.UpdateFrom (rocMission);
		m_RocMission = rocMission;
	}

	/// <summary>
	/// ヘクス情報更新
	/// </summary>
	/// <param name="rocMissionHexinfo">Roc mission hexinfo.</param>
	public void UpdateFrom( bool campaign, RocMissionHexinfo rocMissionHexinfo )
	{
		// Null responses are ignored; while caching, the hex info waits in the cache for
		// SyncCache.
		if (rocMissionHexinfo == null) {
			return;
		}

		if (m_RoCache.isEnabled) {
			m_RoCache.Cache( rocMissionHexinfo );
			return;
		}

		m_RocMissionHexinfo = rocMissionHexinfo;
	}

	/// <summary>
	/// ミッションステップ情報更新
	/// </summary>
	/// <param name="rocMissionStep">Roc mission step.</param>
	public void UpdateFrom( bool campaign, bool step, RocMissionStep rocMissionStep )
	{
		// While caching the step is held and DidUpdate is not raised; only a direct store raises
		// it.
		if(rocMissionStep == null) {
			return;
		}

		if (m_RoCache.isEnabled) {
			m_RoCache.Cache( rocMissionStep );
			return;
		}
		m_RocMissionStep = rocMissionStep;

		if (DidUpdate != null) {
			DidUpdate ();
		}
	}

	/// <summary>
	/// 戦闘情報更新
	/// </summary>
	public void UpdateFrom( RocBattle rocBattle )
	{
		// Battle data is never cached and is forwarded to BattleMng at once.
		if (rocBattle == null) {
			return;
		}

		m_RocBattle = rocBattle;
		GameMng.Inst.BattleMng.UpdateFrom (m_RocBattle);
	}

	/// <summary>
	/// キャンペーン情報情報更新
	/// </summary>
	public void UpdateFrom( RocCampaignQuest roc )
	{
		// Stored even when null, which sends the event and enemy totals back to the quest info
		// sums.
		m_RocCampaign = roc;
	}

	/// <summary>
	/// プレイヤー体力情報情報をキャッシュ
	/// </summary>
	public void ContainCache( RocPlayerHp roc )
	{
		// Caches regardless of isEnabled; SyncCache applies it to the player info.
		m_RoCache.Cache( roc );
	}


	#region UI系

	/// <summary>
	/// コイントスでWin元ネタに繋がる
	/// </summary>
	public bool IsCoinTossSuccess()
	{
		// Tests bit 1 (value 2) of EventValue: EventValue 3 gives 3 & 2 = 2, true; EventValue 1
		// gives 0, false.
		int val = m_RocMissionHexinfo.Current [0].EventValue & ( 1 << 1 );
		return ( val > 0 );
	}

	/// <summary>
	/// イベント結果より取得できたもの( 1個のみ )
	/// </summary>
	public void GetCurrentGet( ref MissionDefine.ERubbleReward reward, ref int val )
	{
		// Only the first non-empty list is used, in the order cards, equipment, items, values,
		// over values, and only its first element. Cards report the card count, equipment reports
		// 1, and value entries report new minus old. If every list is empty, reward and val are
		// left untouched.
		if (m_RocMissionStep.CardList.Length > 0) {
			reward = MissionDefine.ERubbleReward.eCard;
			val = m_RocMissionStep.CardList.Length;

		} else if (m_RocMissionStep.EquipList.Length > 0) {
			GetCurrentGet (ref reward, ref val, ServerDefine.PRESENT_SENDTYPE_TRADE_RESEND_CANCEL, m_RocMissionStep.EquipList [0].EquipTemplateId);

		} else if (m_RocMissionStep.ItemList.Length > 0) {
			GetCurrentGet (ref reward, ref val, m_RocMissionStep.ItemList [0]);

		} else if (m_RocMissionStep.ValueList.Length > 0) {
			GetCurrentGet (ref reward, ref val, m_RocMissionStep.ValueList [0]);

		} else if (m_RocMissionStep.ValueOverList.Length > 0) {
			GetCurrentGet (ref reward, ref val, m_RocMissionStep.ValueOverList [0]);
		
		}
	}
	/// <summary>
	/// Uses the same list order as GetCurrentGet. Cards return their Id, and 0 is returned when
	/// every list is empty. isOver is true only when the value comes from ValueOverList.
	/// </summary>
	public ulong GetCurrentGetTemplateID( ref bool isOver )
	{
		isOver = false;
		if (m_RocMissionStep.CardList.Length > 0) {
			return (ulong)m_RocMissionStep.CardList [0].Id;
			
		} else if (m_RocMissionStep.EquipList.Length > 0) {
			return (ulong)m_RocMissionStep.EquipList [0].EquipTemplateId;
			
		} else if (m_RocMissionStep.ItemList.Length > 0) {
			return m_RocMissionStep.ItemList [0].ItemTemplateId;
			
		} else if (m_RocMissionStep.ValueList.Length > 0) {
			return m_RocMissionStep.ValueList [0].ItemTemplateId;
			
		} else if (m_RocMissionStep.ValueOverList.Length > 0) {
			isOver = true;
			return m_RocMissionStep.ValueOverList [0].ItemTemplateId;
		}
		return 0;
	}

	/// <summary>
	/// 戦闘後の報酬全て(経験値込み)
	/// </summary>
	public void GetBattleReward( out List<BattleReward> reward )
	{
		// Entries are appended in the order cards, equipment, items, values, the step entry (only
		// with quest info), then over values. Over values pass the same merge check as the rest,
		// so one that matches an earlier entry is added to it instead of getting its own isOver
		// entry.
		List<BattleReward> rewardList = new List<BattleReward> ();
		SetCardList (0, ref rewardList, false);
		SetEquipList (0, ref rewardList, false);
		SetValueList (0, m_RocMissionStep.ItemList, ref rewardList, false, false);
		SetValueList (0, m_RocMissionStep.ValueList, ref rewardList, false, false);

		if (m_QuestInfo != null) {
			rewardList.Add (new BattleReward (m_RocMissionStep));
		}

		SetValueList (0, m_RocMissionStep.ValueOverList, ref rewardList, true, true);
		reward = rewardList;
	}
	#endregion

	/// <summary>
	/// 新規のサブクエストを獲得したことを取得で記載
	/// </summary>
	/// <returns><c>true</c>, if new special quest was ised, <c>false</c> otherwise.</returns>
	public bool IsNewSpecialQuest()
	{
		if (m_RocMissionStep != null &&  m_RocMissionStep.SubquestList.Length > 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// 現在の歩数分進行したステージ情報を取得
	/// </summary>
	/// <returns>The now floor area.</returns>
	private MissionFloorArea GetNowFloorArea()
	{
		// Each call builds a new instance, which is why the step methods compare HexIndex instead
		// of references.
		RocMissionHex now = m_RocMissionHexinfo.Current [0];
		return new MissionFloorArea (m_CallType, m_RocMission, now);
	}

	public MissionFloorArea GetNextFloorArea()
	{
		// Returns null when there is no next hex; only the first next hex is used.
		if (m_RocMissionHexinfo.Next == null ||
			m_RocMissionHexinfo.Next.Length == 0) {
			return null;
		}
		RocMissionHex next = m_RocMissionHexinfo.Next [0];
		return new MissionFloorArea (m_CallType, m_RocMission, next);
	}

	/// <summary>
	/// プレイヤーの総経験値を獲得.
	/// </summary>
	/// <returns>The player total exp.</returns>
	/// <param name="lv">Lv.</param>
	private int GetPlayerTotalExp(int lv)
	{
		return ZALDENEXApp.SharedInstance.ParamManager.GetPlayerTotalExp(lv);
	}

	/// <summary>
	/// 報酬情報：個体
	/// </summary>
	private void GetCurrentGet(ref MissionDefine.ERubbleReward reward, ref int val, RocValueInfo rocValueInfo)
	{
		// reward is reset to eNone first, so a type the mapping does not handle stays eNone. val
		// is new minus old and can be negative, e.g. 5 down to 3 gives -2.
		reward = MissionDefine.ERubbleReward.eNone;
		val = (rocValueInfo.NowValue - rocValueInfo.OldValue);
		GetCurrentGet (ref reward, (ServerDefine)rocValueInfo.Type, (int)rocValueInfo.ItemTemplateId);
	}

	/// <summary>
	/// 報酬情報：アイテム
	/// </summary>
	private void GetCurrentGet(ref MissionDefine.ERubbleReward reward, ref int val, ServerDefine valueType, int templeteID)
	{
		// val is fixed at 1. reward is not reset, so an unhandled type leaves the caller's
		// previous value in place.
		val = 1;
		GetCurrentGet (ref reward, valueType, templeteID);
	}
	private void GetCurrentGet(ref MissionDefine.ERubbleReward reward, ServerDefine valueType, int templeteID)
	{
		switch( valueType ) {
		case ServerDefine.PLAYER_INVALID_ID:
			// アイテム
			Tm_item_list recordItemGain = ZALDENEXApp.SharedInstance.ParamManager.GetTmItemList (templeteID);
			// Items whose table type is 0 count as medicine; any other type counts as an item.
			if (recordItemGain.type == 0) {
				reward = MissionDefine.ERubbleReward.eMedicine;
			} else {
				reward = MissionDefine.ERubbleReward.eItem;
			}
			break;

		case ServerDefine.ACCOUNT_STATUS_DENIED:
			reward = MissionDefine.ERubbleReward.eColosseumTicket;
			break;
		case ServerDefine.ACCOUNT_STATUS_TRANSFER:
			reward = MissionDefine.ERubbleReward.eFreeHuntTicket;
			break;
		case ServerDefine.DLG_MAINTENANCE:
			reward = MissionDefine.ERubbleReward.eNormalHuntTicket;
			break;
		case ServerDefine.NODLG_BOOT:
			reward = MissionDefine.ERubbleReward.eSpecialHuntTicket;
			break;
		case ServerDefine.ITEM_TYPE_GEM_INT:
			reward = MissionDefine.ERubbleReward.eGP;
			break;
		case ServerDefine.ITEM_TYPE_GEM_ABI:
			reward = MissionDefine.ERubbleReward.eCoin;
			break;

		case ServerDefine.PRESENT_TYPE_EQUIP:
			reward = MissionDefine.ERubbleReward.eMedal;
			break;

		case ServerDefine.PRESENT_SENDTYPE_TRADE_RESEND_CANCEL:
			reward = MissionDefine.ERubbleReward.eEquip;
			break;
		// This type returns without touching reward, the same as any type not listed here.
		case ServerDefine.ACCOUNT_STATUS_CONSTRAINT:
			return;
		}
	}

	/// <summary>
	/// 報酬情報：最大フレンド数
	/// </summary>
	private void GetCurrentGet(ref MissionDefine.ERubbleReward reward, ref int val, int valueOverInfo)
	{
		// val starts at 1 and drops to 0 only for types outside the switch, whose reward stays
		// eNone.
		reward = MissionDefine.ERubbleReward.eNone;
		val = 1;
		switch( valueOverInfo ) {
		case ((int)ServerDefine.PLAYER_INVALID_ID):
			int medicineTemplateID = 0;
			int itemCnt = 0;
			string medicineName = string.Empty;
			GameMng.Inst.GetCntValueInfo( GameMng.Inst.PlayerInfo.Value.Item.Medicine.TemplateID, 
			                             ServerDefine.PLAYER_INVALID_ID, ref medicineTemplateID, ref itemCnt, ref medicineName );
			// Medicine is chosen when the player's medicine count equals the count GetCntValueInfo
			// reports; otherwise the reward counts as an item.
			if( GameMng.Inst.PlayerInfo.Value.Item.Medicine.Item_Count == itemCnt ) {
				reward = MissionDefine.ERubbleReward.eMedicine;
			} else {
				reward = MissionDefine.ERubbleReward.eItem;
			}
			break;

		case ((int)ServerDefine.ITEM_TYPE_GEM_INT):
			reward = MissionDefine.ERubbleReward.eGP;
			break;

		case ((int)ServerDefine.ACCOUNT_STATUS_DENIED):
			reward = MissionDefine.ERubbleReward.eColosseumTicket;
			break;
		case ((int)ServerDefine.ACCOUNT_STATUS_CONSTRAINT):
			reward = MissionDefine.ERubbleReward.eCard;
			break;
		case ((int)ServerDefine.ACCOUNT_STATUS_TRANSFER):
			reward = MissionDefine.ERubbleReward.eFreeHuntTicket;
			break;
		case ((int)ServerDefine.DLG_MAINTENANCE):
			reward = MissionDefine.ERubbleReward.eNormalHuntTicket;
			break;
		case ((int)ServerDefine.NODLG_BOOT):
			reward = MissionDefine.ERubbleReward.eSpecialHuntTicket;
			break;
		case ((int)ServerDefine.ITEM_TYPE_GEM_ABI):
			reward = MissionDefine.ERubbleReward.eCoin;
			break;
			
		case ((int)ServerDefine.PRESENT_TYPE_EQUIP):
			reward = MissionDefine.ERubbleReward.eMedal;
			break;
		case ((int)ServerDefine.PRESENT_SENDTYPE_TRADE_RESEND_CANCEL):
			reward = MissionDefine.ERubbleReward.eEquip;
			break;
		default:
			val = 0;
			break;
		}
	}
	
	/// <summary>
	/// 報酬情報：カード
	/// </summary>
	/// <param name="idx">Index.</param>
	private void SetCardList(int idx, ref List<BattleReward> list, bool isOver)
	{
		// Recurses by index and adds one entry per card, each with value 1 and the card's Id;
		// recursion depth equals the list length.
		if (m_RocMissionStep.CardList.Length <= idx) {
			return;
		}
		list.Add (new BattleReward( 1, 1, m_RocMissionStep.CardList [idx].Id, isOver ));
		SetCardList (idx + 1, ref list, isOver);
	}
	
	/// <summary>
	/// 報酬情報：装備
	/// </summary>
	/// <param name="idx">Index.</param>
	private void SetEquipList(int idx, ref List<BattleReward> list, bool isOver)
	{
		// Adds one entry per piece of equipment with value 1 and its template id, recursing like
		// SetCardList.
		if (m_RocMissionStep.EquipList.Length <= idx) {
			return;
		}
		list.Add (new BattleReward (12, 1, m_RocMissionStep.EquipList [idx].EquipTemplateId, isOver));
		SetEquipList (idx + 1, ref list, isOver);
	}

	/// <summary>
	/// 報酬情報：アイテム・バリュー
	/// </summary>
	/// <param name="idx">Idx.</param>
	private void SetValueList(int idx, RocValueInfo[] roc, ref List<BattleReward> list, bool isValueAbs, bool isOver)
	{
		// A null array or an index past the end stops the recursion, so an empty array adds
		// nothing.
		if (roc == null) {
			return;
		}
		if (roc.Length <= idx) {
			return;
		}
		RocValueInfo valueInfo = roc [idx];

		// 同一が有れば加算
		int val = valueInfo.NowValue - valueInfo.OldValue;
		// With the flag set, a drop from 10 to 4 is recorded as 6 rather than -6.
		if (isValueAbs) {
			val = Mathf.Abs (val);
		}
		// The match uses the mapped type together with the template id, and a match only adds val.
		// The recursion then moves on, so no new entry is created for a duplicate.
		BattleReward sameInfo = list.Find (obj => obj.Type == (int)ToPresentType((ServerDefine)valueInfo.Type) && obj.TemplateId == (int)valueInfo.ItemTemplateId);
		if (sameInfo != null) {
			sameInfo.AddValue (val);
			SetValueList (idx + 1, roc, ref list, isValueAbs, isOver);
			return;
		}

		// ValueInfoが正常でなくても除外しない
		// リストが空になるため、LabelPopupで演出制御できないため
		switch( (ServerDefine)valueInfo.Type ) {
		case(ServerDefine.PLAYER_INVALID_ID):	// アイテム
			// アイテム
			list.Add (new BattleReward (2, val, (int)valueInfo.ItemTemplateId, isOver));
			break;

		case(ServerDefine.ITEM_TYPE_GEM_INT):	// 最大ゲスト数
			list.Add (new BattleReward (3, val, 0, isOver));
			break;
		case(ServerDefine.ACCOUNT_STATUS_DENIED):
			list.Add (new BattleReward (6, val, 0, isOver));
			break;
		case(ServerDefine.DLG_MAINTENANCE):
			list.Add (new BattleReward (4, val, 0, isOver));
			break;
		case(ServerDefine.NODLG_BOOT):
			list.Add (new BattleReward (5, val, 0, isOver));
			break;
		case(ServerDefine.ITEM_TYPE_GEM_ABI):
			list.Add (new BattleReward ( 8, val, 0, isOver ));
			break;

		case(ServerDefine.PRESENT_TYPE_EQUIP):
			list.Add (new BattleReward ( 11, val, 0, isOver ));
			break;
			
		case(ServerDefine.PRESENT_SENDTYPE_TRADE_RESEND_CANCEL):
			list.Add (new BattleReward (  12, val, (int)valueInfo.ItemTemplateId, isOver ));
			break;

		// Types not listed add no entry, but the recursion below still continues through the rest
		// of the array.
		default:
			break;
		}

		SetValueList (idx + 1, roc, ref list, isValueAbs, isOver);
	}
	
	/// <summary>
	/// Each int is a type code worth 1. Entries are matched by mapped type alone, ignoring
	/// template. A new entry uses the same mapped type as the match check, so [DENIED, DENIED]
	/// yields one entry with value 2. Only the four listed types create entries, each flagged over
	/// with template 0.
	/// </summary>
	private void SetOverList(int idx, int[] rocList, ref List<BattleReward> list)
	{
		if (rocList  == null) {
			return;
		}
		if( rocList.Length <= idx ) {
			return;
		}
		int infoType = rocList[idx];

		int val = 1;

		// 同一が有れば加算
		BattleReward sameInfo = list.Find( obj => obj.Type == ((int)ToPresentType((ServerDefine)infoType)) );
		if( sameInfo != null )
		{
			sameInfo.AddValue (val);
			SetOverList (idx + 1, rocList, ref list);
			return;
		}

		switch( (ServerDefine)infoType ) {
		case ServerDefine.ACCOUNT_STATUS_DENIED:
		case ServerDefine.DLG_MAINTENANCE:
		case ServerDefine.NODLG_BOOT:
		case ServerDefine.ITEM_TYPE_GEM_INT:
			sameInfo = new BattleReward ((int)ToPresentType((ServerDefine)infoType), val, 0, true);
			break;
			
		default:
			break;
		}
		if (sameInfo != null) {
			list.Add (sameInfo);
		}
		
		SetOverList (idx + 1, rocList, ref list);
	}

	/// <summary>
	/// Maps a value type to the Type that reward entries are matched against; any type not listed
	/// maps to PLAYER_INVALID_ID.
	/// </summary>
	private ServerDefine ToPresentType( ServerDefine valueInfoType )
	{
		switch (valueInfoType) {
		case ServerDefine.ACCOUNT_STATUS_DENIED:
			return ServerDefine.ITEM_TYPE_GEM_INT;
		case ServerDefine.DLG_MAINTENANCE:
			return ServerDefine.DLG_MAINTENANCE;
		case ServerDefine.NODLG_BOOT:
			return ServerDefine.NODLG_BOOT;
		case ServerDefine.ITEM_TYPE_GEM_INT:
			return ServerDefine.ACCOUNT_STATUS_TRANSFER;
		case ServerDefine.PLAYER_INVALID_ID:
			return ServerDefine.ACCOUNT_STATUS_DENIED;
		case ServerDefine.ITEM_TYPE_GEM_ABI:
			return ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET;

		case ServerDefine.PRESENT_TYPE_EQUIP:
			return ServerDefine.ITEM_TYPE_AMMUNITION_PACK;
		}
		return ServerDefine.PLAYER_INVALID_ID;
	}
}
