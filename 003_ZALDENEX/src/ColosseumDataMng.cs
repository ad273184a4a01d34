/*
 * Holds the client-side state of the colosseum league event. Server responses arrive through the
 * UpdateFrom overloads, which store them as raw Roc objects or wrap them into league, held-league
 * and rival objects that getters then serve to UI and battle setup. The event phase is derived
 * from four TimeLimitCounter deadlines that UpdateColloseumEndTime fills from the master table and
 * GetState checks from last to first. Init must run before any state query, because the counters
 * start null. Many getters read the session or battle response directly, so the matching
 * UpdateFrom must have run first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZALDENEX.Net;

public sealed class ColosseumDataMng
{
	/// <summary>
	/// The chain count wraps every 60 wins. Chain and ChainWinCount fold the raw count into 1..60,
	/// returning 0 only for a raw count of 0.
	/// </summary>
	private const int ChainLimit = 60;

	/// <summary>
	/// Rebuilt from each RocColosseum. The joined league is found by scanning it for IsJoin rather
	/// than being stored separately.
	/// </summary>
	private ColosseumLeagueInfo[] m_LeagueInfoAry;
	/// <summary>
	/// Snapshot taken by HoldJoinLeagueInfo. Session updates shift its Rank into OldRank, and it
	/// keys rank labels, next-rank lookup and template rival cards.
	/// </summary>
	private ColosseumHoldLeagueInfo m_HoldJoinLeagueInfo;
	/// <summary>
	/// Built by the rival-list UpdateFrom, each rival carrying a distinct shuffled display rank.
	/// </summary>
	private ColosseumRivalInfo[] m_RivalInfoAry;
	/// <summary>
	/// Rival picked for the current fight. GetBattlPlayerInfo dereferences it, so
	/// SetBattleRivalInfo must be called first.
	/// </summary>
	private ColosseumRivalInfo m_BattleRivalInfo;

	//roc received data
	private ZALDENEX.Net.RocColosseum m_RocColosseum;
	/// <summary>
	/// Source of chain rate, gained points and the bonus point list. Those getters read it with no
	/// null check, so the session UpdateFrom must have run.
	/// </summary>
	private ZALDENEX.Net.RocColosseumSession m_RocColosseumSession;
	/// <summary>
	/// Source of win, lose, remaining-battle, chain, reward and rival-card data. IsBattleSetFinish
	/// and the User/NPC branch of GetBattlPlayerInfo read it unguarded.
	/// </summary>
	private ZALDENEX.Net.RocColosseumBattle m_RocColosseumBattle;
	/// <summary>
	/// Replay data, also forwarded to BattleMng when it is stored.
	/// </summary>
	private ZALDENEX.Net.RocBattle m_RocBattle;
	/// <summary>
	/// Written only by the ranking UpdateFrom and exposed as RankingList.
	/// </summary>
	private ZALDENEX.Net.RocColosseumRankingList m_RocColosseumRankingList;

	//table master data
	private ColosseumRuleInfo	m_ActiveInfo;

	/// <summary>
	/// TOTAL winCnt
	/// </summary>
	private int m_TotalWinCount = 0;

	/// <summary>
	/// TOTAL loseCnt
	/// </summary>
	private int m_TotalLoseCount = 0;

	/// <summary>
	/// Property:現在の開催状態
	/// </summary>
	public ColosseumDefine.EState State
	{
		// Recomputed from the counters on every read, so it changes as deadlines pass without any
		// new server data.
		get { return GetState (); }
	}

	/// <summary>
	/// Property:開催中のコロシアムテンプレートID
	/// </summary>
	public int TemplateID
	{
		// 0 means no colosseum data. GetLeagueNum uses 0 as its cue to fall back to arena IDs.
		get { return m_RocColosseum != null ? m_RocColosseum.ColosseumTemplateId : 0; }
	}

	/// <summary>
	/// Property:シーズン期間
	/// </summary>
	public string Season
	{
		// Set only by UpdateFrom(RocColosseum), as "MM/dd-MM/dd" of the start and end dates in
		// JST.
		get;
		private set;
	}

	/// <summary>
	/// Property:サーバーから取得したコロシアム現在情報
	/// </summary>
	public ColosseumRuleInfo ActiveInfo
	{
		get { return m_ActiveInfo; }
	}
	/// <summary>
	/// Property:コロシアム開催フラグ
	/// </summary>
	public bool isRuleActive
	{
		// A rule object alone is not enough; it must also report at least one league.
		get { return ActiveInfo != null && ActiveInfo.LeagueNum > 0; }
	}

	/// <summary>
	/// Property:開始15min後の時間
	/// </summary>
	public TimeLimitCounter FirstAfter15minEnd
	{
		get { return m_FirstAfter15minEnd; }
	}

	/// <summary>
	/// Property:前半の終了時間
	/// </summary>
	public TimeLimitCounter FirstEnd
	{
		get { return m_FirstEnd; }
	}

	/// <summary>
	/// Property:後半の開始時間
	/// </summary>
	public TimeLimitCounter HalfTimeEnd
	{
		get { return m_HalfTimeEnd; }
	}

	/// <summary>
	/// Property:コロシアム終了時間
	/// </summary>
	public TimeLimitCounter SecondEnd
	{
		get { return m_SecondEnd; }
	}

	/// <summary>
	/// Property:TOTAL winCnt
	/// </summary>
	public int TotalWinCount
	{
		get { return m_TotalWinCount; }
	}

	/// <summary>
	/// Property:TOTAL loseCnt
	/// </summary>
	public int TotalLoseCount
	{
		get { return m_TotalLoseCount; }
	}

	/// <summary>
	/// グローバル時間
	/// </summary>
	private ulong StartDatetime {
		// Raw times from the last RocColosseum, 0 when none has arrived. The timing checks below
		// add or subtract RANKING_SHOW_* (900) from them and compare against server time.
		get { return m_RocColosseum != null ? m_RocColosseum.StartDatetime : 0; }
	}
	private ulong EndDatetime {
		get { return m_RocColosseum != null ? m_RocColosseum.EndDatetime : 0; }
	}
	private ulong SecondStartDatetime {
		get { return m_RocColosseum != null ? m_RocColosseum.SecondStartDatetime : 0; }
	}
	private ulong SecondEndDatetime {
		get { return m_RocColosseum != null ? m_RocColosseum.SecondEndDatetime : 0; }
	}

	/// <summary>
	/// ランキング情報
	/// </summary>
	public RocColosseumRankingList RankingList {
		get { return m_RocColosseumRankingList; }
	}

	/// <summary>
	/// Property:セッション起動中かどうか
	/// </summary>
	public bool InSession
	{
		get{ 
			// Only the two fighting phases count as a session; halftime and close do not.
			var state = GetState ();
			if( state == ColosseumDefine.EState.eFirst || state == ColosseumDefine.EState.eSecond ){
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Created by Init and Clear. GetState, IsEntryWarning and UpdateColloseumEndTime dereference
	/// them.
	/// </summary>
	private TimeLimitCounter m_FirstAfter15minEnd;
	private TimeLimitCounter m_FirstEnd;
	private TimeLimitCounter m_HalfTimeEnd;
	private TimeLimitCounter m_SecondEnd;

	// 初期化
	public void Init()
	{
		// Must precede UpdateFrom(RocColosseum), which writes deadlines into these counters
		// through UpdateColloseumEndTime.
		m_FirstAfter15minEnd = new TimeLimitCounter ();
		m_FirstEnd = new TimeLimitCounter ();
		m_HalfTimeEnd = new TimeLimitCounter ();
		m_SecondEnd = new TimeLimitCounter ();
	}

	public void Dispose()
	{
		// Unlike Clear, this nulls the counters too, so State and UpdateFrom(RocColosseum) need
		// Init again before use.
		m_LeagueInfoAry = null;
		m_HoldJoinLeagueInfo = null;
		m_RivalInfoAry = null;
		m_BattleRivalInfo = null;
		m_RocColosseum = null;
		m_RocColosseumSession = null;
		m_RocColosseumBattle = null;
		m_RocBattle = null;

		m_ActiveInfo = null;

		m_FirstAfter15minEnd	= null;
		m_FirstEnd				= null;
		m_HalfTimeEnd			= null;
		m_SecondEnd				= null;
	}
		
	public bool IsBattleSetFinish()
	{
		// Least is the number of battles left in the current set; 0 marks the set as finished.
		return (m_RocColosseumBattle.Least == 0);
	}

	/// <summary>
	/// 　エントリーしているかどうか
	/// </summary>
	/// <returns></returns>
	public bool IsEntry()
	{
		// Entered means at least one league reports IsJoin.
		if( GetJoinLeagueInfo() == null ){
			return false;
		}
		return true;
	}

	//エントリー中のリーグ情報
	public ColosseumLeagueInfo GetJoinLeagueInfo()
	{
		if( m_LeagueInfoAry == null ){
			return null;
		}
		// If several leagues report IsJoin, the first in array order wins.
		foreach( ColosseumLeagueInfo leagueinfo in m_LeagueInfoAry ){
			if (leagueinfo.IsJoin ()) {
				return leagueinfo;
			}
		}
		return null;
	}

	/// <summary>
	/// コロシアム使用済みカード
	/// </summary>
	/// <param name="card"></param>
	/// <returns></returns>
	public bool IsUsedCard(CardInfo card)
	{
		if (card == null) {
			return false;
		}
		
		// A used card only counts when it was used in the colosseum template now held. A card used
		// under another template ID returns false.
		return card.IsUsed && TemplateID == card.UsedColoosseumId;
	}

	/// <summary>
	/// 現在カードバトル中かどうか
	/// </summary>
	/// <returns></returns>
	public bool IsCardBattle()
	{
		return AppMng.Inst.PreScene == Define.EScene.eCardBattle;
	}

	/// <summary>
	/// リーグ数を取得する
	/// </summary>
	/// <returns></returns>
	public int GetLeagueNum (){
		var templateId = TemplateID;
		if (templateId == 0) {
			// Without live colosseum data, the current arena ID is used while in an arena,
			// otherwise the last one.
			templateId = GameMng.Inst.RecentMng.isArena ? GameMng.Inst.RecentMng.ArenaId : GameMng.Inst.RecentMng.LastArenaId;
		}
		ZALDENEX.Net.Tm_colosseum_league_list[] masterParam = null;
		masterParam = ZALDENEXApp.SharedInstance.ParamManager.GetTmColosseumLeagueList (templateId);
		if (masterParam == null) {
			// With no master rows the league count falls back to CLOSE_LEAGUE_NUM (3).
			return ColosseumDefine.CLOSE_LEAGUE_NUM;
		}
		// One league per master row for that template.
		return masterParam.Length;
	}

	/// <summary>
	/// リーグ情報
	/// </summary>
	/// <param name="idx"></param>
	/// <returns></returns>
	public ColosseumLeagueInfo GetLeagueInfoByIdx( int idx )
	{
		if (m_LeagueInfoAry == null) {
			return null;
		}
		foreach (ColosseumLeagueInfo leagueinfo in m_LeagueInfoAry) {
			// Matches on DisplayIndex, which need not equal the array position.
			if (idx == leagueinfo.DisplayIndex) {
				return leagueinfo;
			}
		}
		return null;
	}

	/// <summary>
	/// Rivalの数を返す
	/// </summary>
	/// <returns></returns>
	public int GetJoinLeagueRivalNum()
	{
		if (m_RivalInfoAry != null ) {
			return m_RivalInfoAry.Length;
		}
		return 0;
	}

	/// <summary>
	/// Rivalの情報
	/// </summary>
	/// <param name="idx"></param>
	/// <returns></returns>
	public ColosseumRivalInfo GetJoinLeagueRivalInfoByIdx( int idx )
	{
		// idx is a position in the rival array, bounded above by the rival count.
		if( (m_RivalInfoAry != null) && (idx < GetJoinLeagueRivalNum()) ){
			return m_RivalInfoAry[idx];
		}
		return null;
	}

	/// <summary>
	/// 対戦相手情報をセットする
	/// </summary>
	/// <param name="rivalInfo"></param>
	public void SetBattleRivalInfo(ColosseumRivalInfo rivalInfo)
	{
		m_BattleRivalInfo = rivalInfo;
	}
	/// <summary>
	/// 対戦相手情報を取得する
	/// </summary>
	/// <returns></returns>
	public ColosseumRivalInfo GetBattleRivalInfo()
	{
		return m_BattleRivalInfo;
	}

	/// <summary>
	/// 対戦相手のplayer情報
	/// </summary>
	/// <returns></returns>
	public VirtualPlayerInfo GetBattlPlayerInfo()
	{
		CardInfo[] cardAry = null;
		// Only NPCUser is flagged as NPC; TemplateUser rivals are not.
		bool isNpc = ( m_BattleRivalInfo.UserType == ColosseumDefine.EUserType.NPCUser );
		switch (m_BattleRivalInfo.UserType) {
		// Template rivals take cards from the master table keyed by the held league and the
		// rival's PlayerID, so HoldJoinLeagueInfo must have been called.
		case ColosseumDefine.EUserType.TemplateUser:
			ZALDENEX.Net.Tm_colosseum_rival_card_list[] masterParamList = ZALDENEXApp.SharedInstance.ParamManager.GetTmColosseumRivalCardList (m_HoldJoinLeagueInfo.ColosseumID, m_HoldJoinLeagueInfo.Index, m_BattleRivalInfo.PlayerID);
			cardAry = new CardInfo[ masterParamList.Length ];
			for (int i = 0; i < cardAry.Length; ++i) {
				cardAry [i] = new CardInfo(masterParamList[i]);
			}
			break;
		// Real users and NPCs take cards from the battle response, with the list position passed
		// to each CardInfo. Any other user type leaves cardAry null.
		case ColosseumDefine.EUserType.User:
		case ColosseumDefine.EUserType.NPCUser:
			cardAry = new CardInfo[ m_RocColosseumBattle.RivalCardList.Length ];
			for (int i = 0; i < cardAry.Length; ++i) {
				cardAry [i] = new CardInfo (i, m_RocColosseumBattle.RivalCardList[i]);
			}
			break;
		}
		
		return new VirtualPlayerInfo (m_BattleRivalInfo.Name, 0, cardAry, isNpc, m_BattleRivalInfo.IsDeathRank, m_BattleRivalInfo.Icon, false);
	}

	/// <summary>
	/// 対戦リプレイ情報
	/// </summary>
	/// <returns></returns>
	public RocBattle GetBattleLog()
	{
		if (m_RocBattle == null) {
			return null;
		}
		return m_RocBattle;
	}

	/// <summary>
	/// 参加中のコロシアム情報を退避する
	/// </summary>
	/// <param name="leagueInfo"></param>
	public void HoldJoinLeagueInfo(ColosseumLeagueInfo leagueInfo)
	{
		// The snapshot starts with OldRank -1, so isRankUp stays false until a session update
		// shifts a real rank into it.
		m_HoldJoinLeagueInfo = new ColosseumHoldLeagueInfo( leagueInfo );
	}

	/// <summary>
	/// ホールド情報
	/// </summary>
	/// <returns></returns>
	public ColosseumHoldLeagueInfo GetHoldJoinLeagueInfo()
	{
		return m_HoldJoinLeagueInfo;
	}

	/// <summary>
	/// 現在のwin数
	/// </summary>
	/// <returns></returns>
	public int GetWin()
	{
		if (m_RocColosseumBattle != null) {
			// -1 distinguishes "no battle response yet" from a real count of 0.
			return m_RocColosseumBattle.Win;
		}
		return -1;
	}
	/// <summary>
	/// 現在のlose数
	/// </summary>
	/// <returns></returns>
	public int GetLose()
	{
		if (m_RocColosseumBattle != null) {
			return m_RocColosseumBattle.Lose;
		}
		return -1;
	}
	
	/// <summary>
	/// 現在のchain数
	/// </summary>
	/// <returns></returns>
	public int Chain()
	{
		if (m_RocColosseumBattle == null) {
			return 0;
		}
		// Example: a chain of 125 gives round 2 and is not a multiple of 60, so it returns 125 %
		// 60 = 5. A chain of 120 returns 60 and 59 returns 59.
		int chain = m_RocColosseumBattle.Chain;
		int round = chain / ChainLimit;
		if (round == 0) { //60以内の中途半端な勝利回数
			return chain;
		} else if (chain == round * ChainLimit) { //60回転時の勝利回数
			return ChainLimit;
		} else { //2週目以降の端数
			return chain % ChainLimit;
		}
	}

	/// <summary>
	/// 現在の残りバトル数
	/// </summary>
	/// <returns></returns>
	public int GetLeast()
	{
		if (m_RocColosseumBattle != null) {
			return m_RocColosseumBattle.Least;
		}
		return -1;
	}
	
	/// <summary>
	/// 現在のCHAINステージ状態
	/// </summary>
	/// <returns></returns>
	public bool IsChain()
	{
		if (m_HoldJoinLeagueInfo != null) {
			// True while the chain timer copied at hold time is still valid. Without a held league
			// it is false.
			return m_HoldJoinLeagueInfo.isChain;
		}
		return false;
	}
	
	/// <summary>
	/// 現在のCHAIN倍率
	/// </summary>
	/// <returns></returns>
	public int GetChainRate()
	{
		// Requires the session response; no null check.
		return m_RocColosseumSession.ChainRate;
	}

	/// <summary>
	/// 現在のセッション毎のポイント
	/// </summary>
	/// <returns></returns>
	public int GetGainPoint()
	{
		return m_RocColosseumSession.GainPoint;
	}
	/// <summary>
	/// 現在の累積ポイント
	/// </summary>
	/// <returns></returns>
	public int GetTotalGainPoint()
	{
		return m_RocColosseumSession.TotalGainPoint;
	}
	
	/// <summary>
	/// WIN/LOSEポイントを取得
	/// </summary>
	/// <returns></returns>
	public int GetWinLosePoint()
	{
		int point = 0;
		// Sums every WINLOSE entry, whereas the other bonus getters take only the first matching
		// entry.
		point += GetPoint(ServerDefine.BONUS_TYPE_WINLOSE);
		return point;
	}

	/// <summary>
	/// 累積WINポイントを取得
	/// </summary>
	/// <param name="val"></param>
	/// <param name="point"></param>
	public void GetTotalWinPoint(ref int val, ref int point)
	{
		// When no entry matches, val and point are left untouched, so the caller's initial values
		// act as defaults.
		var roc = GetRocColosseumPoint(ServerDefine.BONUS_TYPE_EARLY);
		if (roc != null) {
			point = roc.Point;
			val = roc.Value;
		}
	}

	/// <summary>
	/// ボーナスポイントを取得
	/// </summary>
	/// <param name="point"></param>
	public void GetBonusPoint(ref int point)
	{
		var roc = GetRocColosseumPoint(ServerDefine.BONUS_TYPE_SEIKEN);
		if (roc != null) {
			point = roc.Point;
		}
	}

	/// <summary>
	/// ALLWINポイントを取得
	/// </summary>
	/// <returns></returns>
	public int GetAllWinPoint()
	{
		var roc = GetRocColosseumPoint(ServerDefine.BONUS_TYPE_ALLWIN);
		if (roc != null) {
			return roc.Point;
		}
		return 0;
	}
	
	
	/// <summary>
	/// 連勝ボーナスポイントを取得
	/// </summary>
	/// <param name="val"></param>
	/// <param name="point"></param>
	public void GetChainWinPoint(ref int val, ref int point)
	{
		var roc = GetRocColosseumPoint(ServerDefine.BONUS_TYPE_RENSHO);
		if (roc != null) {
			// Value is folded by ChainWinCount, e.g. 61 wins display as 1.
			val = ChainWinCount(roc.Value);
			point = roc.Point;
		}
	}
	private int ChainWinCount(int val)
	{
		if (val < ChainLimit) {
			return val;
		}
		// Example: val 130 gives round 2 and is not 120, so it returns 130 - 120 = 10. val 60
		// returns 60, matching Chain's folding.
		int round = val / ChainLimit;
		if (val == round * ChainLimit) { //60回転時の勝利回数
			return ChainLimit;
		} else { //2週目以降の端数
			return val - (round * ChainLimit);
		}
	}
	


	/// <summary>
	/// Property：確定順位
	/// </summary>
	/// <returns></returns>
	public int GetHoldRank()
	{
		if (m_HoldJoinLeagueInfo != null) {
			return m_HoldJoinLeagueInfo.Rank;
		}
		return -1;
	}
	
	/// <summary>
	/// Property：参加人数
	/// </summary>
	/// <returns></returns>
	public int GetHoldPlayerCnt()
	{
		if (m_HoldJoinLeagueInfo != null) {
			return m_HoldJoinLeagueInfo.PlayerCount;
		}
		// Falls back to 1 when no league is held.
		return 1;
	}
	
	/// <summary>
	/// Property：階級
	/// </summary>
	/// <returns></returns>
	public string GetHoldJudge()
	{
		if (m_HoldJoinLeagueInfo == null) {
			return GetJudgeRank (0,0,0,false);
		}
		// An unset rank (0 or less) is looked up as if the player were last, e.g. 500 players
		// looks up rank 500.
		if( m_HoldJoinLeagueInfo.Rank <= 0 ){
			return GetJudgeRank( m_HoldJoinLeagueInfo.ColosseumID, m_HoldJoinLeagueInfo.Index, m_HoldJoinLeagueInfo.PlayerCount, false );
		}
		return GetJudgeRank( m_HoldJoinLeagueInfo.ColosseumID , m_HoldJoinLeagueInfo.Index, m_HoldJoinLeagueInfo.Rank, false );
	}
	/// <summary>
	/// Property：ひとつ前の順位
	/// </summary>
	/// <returns></returns>
	public string GetHoldOldJudge()
	{
		if (m_HoldJoinLeagueInfo == null) {
			return GetJudgeRank (0,0,0,false);
		}
		// OldRank is -1 right after holding, so this falls back to the player-count rank until a
		// session update arrives.
		if( m_HoldJoinLeagueInfo.OldRank <= 0 ){
			return GetJudgeRank( m_HoldJoinLeagueInfo.ColosseumID, m_HoldJoinLeagueInfo.Index, m_HoldJoinLeagueInfo.PlayerCount, false );
		}
		return GetJudgeRank( m_HoldJoinLeagueInfo.ColosseumID , m_HoldJoinLeagueInfo.Index, m_HoldJoinLeagueInfo.OldRank, false );
	}

	/// <summary>
	/// 順位が上がったかどうか
	/// </summary>
	/// <returns></returns>
	public bool isRankUp()
	{
		// ランキングが変わる可能があるチュートリアル最後はランクアップを表示しない
		if (!TutorialMng.Inst.IsEnd) {
			return false;
		}
		if (m_HoldJoinLeagueInfo == null) {
			return false;
		}
		// A smaller number is a better rank. A rank-up is reported only when a previous rank
		// exists, the rank improved and the tier label changed; moving up within one tier is not
		// reported.
		if( m_HoldJoinLeagueInfo.OldRank > 0 && m_HoldJoinLeagueInfo.Rank < m_HoldJoinLeagueInfo.OldRank ){
			if ( GetHoldJudge().CompareTo(GetHoldOldJudge()) != 0) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// ランクを取得
	/// </summary>
	/// <param name="info"></param>
	/// <param name="isInterim"></param>
	/// <param name="playerCount"></param>
	/// <returns></returns>
	public string GetJudge(ColosseumLeagueInfo info, bool isInterim, int playerCount = 0)
	{
		if (info == null) {
			return GetJudgeRank (0,0,0,false);
		}
		// Interim rank is used mid-season. The playerCount fallback defaults to 0, which makes
		// GetJudgeRank skip the range search and return the last row's tier.
		if (isInterim) {
			if( info.InterimRank <= 0 ){
				return GetJudgeRank( info.ColosseumID , info.Index, playerCount, false );
			}
			return GetJudgeRank( info.ColosseumID , info.Index, info.InterimRank, false );
		}

		if( info.Rank <= 0 ){
			return GetJudgeRank( info.ColosseumID , info.Index, playerCount, false );
		}
		return GetJudgeRank( info.ColosseumID , info.Index, info.Rank, false );
	}

	/// <summary>
	/// ランクを取得
	/// </summary>
	/// <param name="info"></param>
	/// <param name="isPrev"></param>
	/// <returns></returns>
	public string GetJudge(PersonalInfo info, bool isPrev)
	{
		if (info == null) {
			return GetJudgeRank (0,0,0,false);
		}
		if (isPrev) {
			// Fields are passed as they are with no fallback, so a rank of 0 or less gets the last
			// row's tier.
			return GetJudgeRank( info.ColosseumTemplateIdPrev, info.LeagueIndexPrev, info.ColosseumPrevRank, false );
		}
		return GetJudgeRank( info.ColosseumTemplateId, info.LeagueIndex, info.ColosseumRank, false );
	}

	/// <summary>
	/// Label used when the template ID is 0 or no tier text exists for the tier.
	/// </summary>
	private static String default_RankName = "F";


	/// <summary>
	/// ランク取得
	/// </summary>
	public static string GetJudgeRank (int templateId, int leagueIdx, int rank, bool viaLocalize = false)
	{
		// Template 0 returns before any table lookup.
		if (templateId == 0) {
			return default_RankName;
		}
		ZALDENEX.Net.Tm_colosseum_reward_list[] masterParamTmp = ZALDENEXApp.SharedInstance.ParamManager.GetTmColosseumRewardList (templateId, leagueIdx);

		// The default tier is that of the last reward row. It applies when the rank is 0 or less
		// or falls in no range, and requires a non-empty table.
		var tierId = masterParamTmp [masterParamTmp.Length - 1].tier_id;

		if (rank > 0) {
			for (int i = 0; i < masterParamTmp.Length; ++i) {
				var startRank = masterParamTmp[i].start_rank;
				var endRank = masterParamTmp[i].end_rank;
				// Ranges are inclusive and the first matching row wins. Example: rows 1–10 and
				// 11–100 with rank 11 select the second row's tier.
				if (rank <= endRank && rank >= startRank) {
					tierId = masterParamTmp[i].tier_id;
					break;
				}
			}
		}

		var masterParam = ZALDENEXApp.SharedInstance.ParamManager.GetTmColosseumTierTextList (tierId);

		if (masterParam != null) {
			// Tier 0 yields a fixed "L" unless viaLocalize is set. Every call in this class passes
			// false.
			if (tierId == 0 && !viaLocalize) {
				return "L";
			} else {
				return Localization.Localize (masterParam.tier_name);
			}
		}
		return default_RankName;
	}

	/// <summary>
	/// コロシアム名を取得
	/// </summary>
	public static string GetColosseumName (int colosseumId, int leagueIdx)
	{
		return LocalizeName.ColosseumLeagueName ( colosseumId, leagueIdx, true );
	}
	
	/// <summary>
	/// 次の昇給までの順位
	/// </summary>
	/// <returns></returns>
	public int GetNextRank()
	{
		// Needs a held league, because the private overload reads its colosseum ID and index.
		return GetNextRank( GetHoldRank() );
	}

	/// <summary>
	/// 当該リーグの勝ち数によるコロシアムの報酬配列取得
	/// </summary>
	/// <returns></returns>
	public RocPresentInfo[] GetRewardTypeAry()
	{
		//Win時
		if (m_RocColosseumBattle != null) {
			// Player rewards come first, then NPC rewards. The result is null when there is no
			// battle response.
			List<RocPresentInfo> rewardInfoAry = new List<RocPresentInfo>();
			foreach (var rocPresentInfo in m_RocColosseumBattle.RewardList) {
				rewardInfoAry.Add(rocPresentInfo);
			}
			foreach (var rocPresentInfo in m_RocColosseumBattle.NpcRewardList) {
				rewardInfoAry.Add(rocPresentInfo);
			}
			return rewardInfoAry.ToArray();
		}
		return null;
	}
	
	/// <summary>
	/// クリア
	/// </summary>
	public void Clear()
	{
		// Unlike Dispose, this creates fresh counters, so state queries and UpdateColloseumEndTime
		// stay usable without another Init.
		m_LeagueInfoAry = null;
		m_HoldJoinLeagueInfo = null;
		m_RivalInfoAry = null;
		m_BattleRivalInfo = null;
		m_RocColosseum = null;
		m_RocColosseumSession = null;
		m_RocColosseumBattle = null;
		m_RocBattle = null;

		m_ActiveInfo = null;

		m_FirstAfter15minEnd	= new TimeLimitCounter();
		m_FirstEnd				= new TimeLimitCounter();
		m_HalfTimeEnd			= new TimeLimitCounter();
		m_SecondEnd				= new TimeLimitCounter();
	}

	/// <summary>
	/// エントリー締め切り迄の残り（アラート用）
	/// </summary>
	/// <returns></returns>
	public bool IsEntryWarning()
	{
		ColosseumLeagueInfo info = GetJoinLeagueInfo ();
		// No warning while the joined league still has battles left. Otherwise it warns in the
		// last ENTRY_WARNING_MINUTE (5) minutes of either phase: 0d 0h 4m warns, 0d 1h 2m does
		// not.
		if (info != null && info.Least > 0) {
			return false;
		}
		switch (State) {
		case ColosseumDefine.EState.eFirst:
			if( (m_FirstEnd.RestDay == 0) && (m_FirstEnd.RestHour == 0) &&
			    (m_FirstEnd.RestMin < ColosseumDefine.ENTRY_WARNING_MINUTE) ){
				return true;
			}
			break;
		case ColosseumDefine.EState.eSecond:
			if( (m_SecondEnd.RestDay == 0) && (m_SecondEnd.RestHour == 0) &&
			    (m_SecondEnd.RestMin < ColosseumDefine.ENTRY_WARNING_MINUTE) ){
				return true;
			}
			break;
		}
		return false;
	}

	/// <summary>
	/// セッション前順位
	/// </summary>
	/// <returns></returns>
	public int GetFirstRank()
	{
		var info = GetJoinLeagueInfo ();
		if (info != null) {
			// 0 when no league is joined.
			return info.InterimRank;
		}
		return 0;
	}

	#region Data Update

	/// <summary>
	/// ユーザから取得した、開催中の情報のアップデート
	/// </summary>
	/// <param name="rocColosseum"></param>
	public void UpdateFrom(ZALDENEX.Net.RocColosseum rocColosseum)
	{
		// 一時的にここでセット
		m_RocColosseum = rocColosseum;
		Season = ZALDENEX.UnixTimeHelper.GetDateTimeJST(rocColosseum.StartDatetime ).ToString("MM/dd")+"-"+ZALDENEX.UnixTimeHelper.GetDateTimeJST(rocColosseum.EndDatetime ).ToString("MM/dd");
		// The deadlines come from the master row for the player's template ID, not from this
		// response.
		UpdateColloseumEndTime ();
		m_ActiveInfo = new ColosseumRuleInfo( rocColosseum );
		// The array is rebuilt entirely, so earlier per-league updates from the league UpdateFrom
		// are replaced.
		m_LeagueInfoAry = new ColosseumLeagueInfo[ rocColosseum.LeagueList.Length ];
		for (int reffIdx = 0; reffIdx < m_LeagueInfoAry.Length; ++reffIdx) {
			m_LeagueInfoAry[reffIdx] = new ColosseumLeagueInfo( rocColosseum.LeagueList[reffIdx] );
		}
		m_TotalWinCount = rocColosseum.TotalWinCount;
		m_TotalLoseCount = rocColosseum.TotalLoseCount;
		// Must follow the rebuild, since rates are computed from the new leagues' PlayerCount.
		CalcPlayerRate ();
	}
	
	/// <summary>
	/// ユーザから取得した、リーグの参加人数の情報のアップデート
	/// </summary>
	/// <param name="rocColosseumLeague"></param>
	public void UpdateFrom( ZALDENEX.Net.RocColosseumLeague rocColosseumLeague )
	{
		if (m_LeagueInfoAry == null) {
			return;
		}
		foreach (ColosseumLeagueInfo leagueinfo in m_LeagueInfoAry) {
			// Every league matching both template ID and league index is updated.
			if( leagueinfo.ColosseumID == rocColosseumLeague.ColosseumTemplateId && 
			    leagueinfo.Index == rocColosseumLeague.LeagueIndex ){
				leagueinfo.UpdateFrom( rocColosseumLeague );
			}
		}
	}
	
	/// <summary>
	/// ユーザから取得した、ライバルユーザの情報のアップデート
	/// </summary>
	/// <param name="rocColosseumRivalList"></param>
	public void UpdateFrom( ZALDENEX.Net.RocColosseumRivalList rocColosseumRivalList )
	{
		// Requires a joined league, which is dereferenced below.
		ColosseumLeagueInfo joinLeagueInfo = GetJoinLeagueInfo();
		//ライバル数分の順位を作成
		List<int> targetRank = new List<int> ();
		for (int i = 0; i < rocColosseumRivalList.RivalList.Length; ++i) {
			// Candidate ranks are PlayerCount+1 to PlayerCount+n, all distinct. Example: 100
			// players and 3 rivals give 101, 102 and 103.
			targetRank.Add( joinLeagueInfo.PlayerCount + (i+1) );	//上位の人数から作らないとdupliが発生
		}

		// Seeding with the colosseum ID makes the rank shuffle repeat for the same ID and rival
		// count.
		UnityEngine.Random.seed = joinLeagueInfo.ColosseumID;
		m_RivalInfoAry = new ColosseumRivalInfo[rocColosseumRivalList.RivalList.Length];
		for (int reffIdx = 0; reffIdx < m_RivalInfoAry.Length; ++reffIdx) {
			// A random remaining rank is drawn and removed so no two rivals share one. Removing by
			// value works because the candidates are distinct.
			int idx = UnityEngine.Random.Range(0,targetRank.Count);
			int rank = targetRank[idx];
			targetRank.Remove(rank);
			m_RivalInfoAry[reffIdx] = new ColosseumRivalInfo( rank, rocColosseumRivalList.RivalList[reffIdx],joinLeagueInfo );
		}
	}

	/// <summary>
	/// ユーザから取得した、リーグ参加済みのセッション情報のアップデート
	/// </summary>
	/// <param name="rocColosseumSession"></param>
	public void UpdateFrom( ZALDENEX.Net.RocColosseumSession rocColosseumSession )
	{
		m_RocColosseumSession = rocColosseumSession;
		// The held snapshot moves its Rank into OldRank and then stores the session rank, which
		// isRankUp relies on.
		if (m_HoldJoinLeagueInfo != null) {
			m_HoldJoinLeagueInfo.UpdateFrom( rocColosseumSession );
		}
	}

	/// <summary>
	/// ユーザから取得した、リーグ参加済みのバトル情報のアップデート
	/// </summary>
	/// <param name="rocColosseumBattle"></param>
	public void UpdateFrom( ZALDENEX.Net.RocColosseumBattle rocColosseumBattle )
	{
		m_RocColosseumBattle = rocColosseumBattle;
		// Requires a joined league, which is dereferenced on the next line.
		ColosseumLeagueInfo joinLeagueInfo = GetJoinLeagueInfo();
		joinLeagueInfo.UpdateFrom ( rocColosseumBattle);
		m_TotalWinCount = rocColosseumBattle.TotalWinCount;
		m_TotalLoseCount = rocColosseumBattle.TotalLoseCount;
	}

	/// <summary>
	/// ユーザから取得した、リーグ参加済みのバトル結果情報のアップデート
	/// </summary>
	/// <param name="rocBattle"></param>
	public void UpdateFrom( ZALDENEX.Net.RocBattle rocBattle )
	{
		m_RocBattle = rocBattle;
		// The replay is also pushed into BattleMng so battle playback can use it.
		GameMng.Inst.BattleMng.UpdateFrom (m_RocBattle);
	}

	/// <summary>
	/// ユーザから取得した、リーグ参加済みのユーザランキング情報のアップデート
	/// </summary>
	/// <param name="rocColosseumRankingList"></param>
	public void UpdateFrom( ZALDENEX.Net.RocColosseumRankingList rocColosseumRankingList )
	{
		m_RocColosseumRankingList = rocColosseumRankingList;
	}
	#endregion


	#region 時間設定関連処理
	/// <summary>
	/// 各テキストを時間設定
	/// </summary>
	public void UpdateColloseumEndTime()
	{
		ZALDENEX.Net.Tm_colosseum_list masterParam = null;

		PlayerInfo player = GameMng.Inst.PlayerInfo;
		// With no template ID, or no master row, the counters keep their previous values.
		if (player.ColosseumTemplateID > 0)
		{
			masterParam = ZALDENEXApp.SharedInstance.ParamManager.GetTmColosseumList(player.ColosseumTemplateID);
		}

		

		if (masterParam != null)
		{
			m_FirstAfter15minEnd.Update20Decimal(masterParam.start_datetime);
			// Start time plus RANKING_SHOW_START_MIN (900).
			m_FirstAfter15minEnd.AddTime(ColosseumDefine.RANKING_SHOW_START_MIN);
			m_FirstEnd.Update20Decimal(masterParam.end_datetime);
			m_HalfTimeEnd.Update20Decimal(masterParam.interim_end_datetime);
			m_SecondEnd.Update20Decimal(masterParam.second_end_datetime);
		}
	}

	public ColosseumDefine.EState GetState()
	{
		// Checked from the latest deadline back: second end no longer valid gives close; otherwise
		// halftime end invalid gives second; otherwise first end invalid gives halftime; all valid
		// gives first.
		if (false == m_SecondEnd.isValid) {
			//終了
			return ColosseumDefine.EState.eClose;
		} else if (false == m_HalfTimeEnd.isValid) {
			//二次予選開始
			return ColosseumDefine.EState.eSecond;
		} else if (false == m_FirstEnd.isValid) {
			//前半終了
			return ColosseumDefine.EState.eHalfTime;
		}
		//初回
		return ColosseumDefine.EState.eFirst;
	}
	#endregion

	#region デバッグ

	/// <summary>
	/// 表示
	/// </summary>
	/// <param name="str"></param>
	public void Dump(ref string str )
	{
		// Appends one line per league with its state and player count.
		if( m_LeagueInfoAry == null ){return;}
		for (int reffIdx = 0; reffIdx < m_LeagueInfoAry.Length; ++reffIdx) {
			str += "League[ "+reffIdx+"].State : " + m_LeagueInfoAry[reffIdx].State +"( "+m_LeagueInfoAry[reffIdx].PlayerCount+")\n";
		}
	}

	/// <summary>
	/// 表示
	/// </summary>
	public void Dump()
	{
		string str = string.Empty;
		Dump(ref str);
	}

	#endregion

	#region Logic
	/// <summary>
	/// タイプ別のポイントを合算
	/// </summary>
	/// <param name="bonusType"></param>
	/// <returns></returns>
	private int GetPoint(ServerDefine bonusType)
	{
		int point = 0;
		RocColosseumPoint[] pointArray = GetRocColosseumPointAry(bonusType);
		foreach(RocColosseumPoint bonusPoint in pointArray)
		{
			point += bonusPoint.Point;
		}
		
		return point;
	}

	/// <summary>
	/// タイプに一致する最初のポイント情報を取得
	/// </summary>
	/// <param name="bonusType"></param>
	/// <returns></returns>
	private RocColosseumPoint GetRocColosseumPoint(ServerDefine bonusType){
		// The enum is cast to int to compare against the entry's Type.
		int typeCnt = (int)bonusType;
		// Requires the session response. Only the first matching entry is returned.
		foreach(RocColosseumPoint bonusPoint in m_RocColosseumSession.PointList ){
			if (bonusPoint.Type == typeCnt) {
				return bonusPoint;
			}
		}
		return null;
	}

	/// <summary>
	/// タイプに一致するポイント情報をすべて取得
	/// </summary>
	/// <param name="bonusType"></param>
	/// <returns></returns>
	private RocColosseumPoint[] GetRocColosseumPointAry(ServerDefine bonusType){
		List<RocColosseumPoint> ret = new List<RocColosseumPoint> ();
		int typeCnt = (int)bonusType;
		foreach(RocColosseumPoint bonusPoint in m_RocColosseumSession.PointList ){
			if( bonusPoint.Type == typeCnt ){
				ret.Add( bonusPoint );
			}
		}
		return ret.ToArray();
	}

	/// <summary>
	/// NEXT RANK
	/// </summary>
	/// <returns></returns>
	private int GetNextRank(int rank)
	{
		ZALDENEX.Net.Tm_colosseum_reward_list[] reward_list_arr = ZALDENEXApp.SharedInstance.ParamManager.GetTmColosseumRewardList (m_HoldJoinLeagueInfo.ColosseumID, m_HoldJoinLeagueInfo.Index);

		// Scans reward rows from last to first and returns the first end_rank above (numerically
		// below) the given rank. Example: ends 10, 100, 1000 with rank 150 return 100; rank 5
		// returns 0. Assumes rows are in rank order.
		for (int i = reward_list_arr.Length-1; i >= 0; --i) {
			if (rank> reward_list_arr[i].end_rank) {
				return reward_list_arr[i].end_rank;
			}
		}
		return 0;
	}

	/// <summary>
	/// リーグ参加人数率を計算
	/// </summary>
	private void CalcPlayerRate()
	{	
		//リーグ総人数
		int sum = 0;
		int[] quantity = new int[m_LeagueInfoAry.Length];
		for (int i = 0; i < m_LeagueInfoAry.Length; ++i) {
			quantity [i] = m_LeagueInfoAry [i].PlayerCount;
			sum += quantity [i];
		}
		// With no leagues or no players, every rate is 0, which also avoids dividing by zero.
		if (sum <= 0) {
			for (int i = 0; i < m_LeagueInfoAry.Length; ++i) {
				m_LeagueInfoAry[i].UpdatePlayerRate(0);
			}
			return;
		}

		//人数比率
		int[] rate = new int[m_LeagueInfoAry.Length];
		for (int i = 0; i < rate.Length; ++i) {
			// Integer truncation. Example: counts 1, 1, 1 give 33 each for a total of 99, and the
			// remainder below makes the first league 34.
			rate [i] = (int)(quantity [i] * 100f / sum);
		}
		int rateSum = 0;
		for (int i = 0; i < rate.Length; ++i) {
			rateSum += rate [i];
		}
		//100%になるための余剰を処理
		rate [0] += (100 - rateSum);
		
		//ゲーム情報に反映
		for (int i = 0; i < m_LeagueInfoAry.Length; ++i) {
			m_LeagueInfoAry[i].UpdatePlayerRate ( rate [i] );
		}
	}
	#endregion

	/// <summary>
	/// 機能開放を受けた時点で呼ぶ。
	/// </summary>
	public void RequestGetList(Action<bool> didLoad)
	{
		// Forwards didLoad to the colosseum get request.
		ZALDENEXNetManager.SharedInstance.NetAPI.Colosseum.RequestColosseumGet(false, didLoad);
	}

	/// <summary>
	/// 開始15分経過後のコロシアム解放時間
	/// </summary>
	/// <returns>The first arena block.</returns>
	public ulong GetFirstArenaAfter15min(){
		ulong ret = 0;
		var state = GetState ();
		switch (state) {
		case ColosseumDefine.EState.eFirst:
			ret = StartDatetime + ColosseumDefine.RANKING_SHOW_START_MIN;
			break;
		}

		//コロシアムの時間はデバック時変更されるのでとりあえず撤廃
		ret = 20151110210000;
		return ret;
	}

	/// <summary>
	/// 開始15分経過前かどうか
	/// </summary>
	/// <returns><c>true</c> if is first arena after15min; otherwise, <c>false</c>.</returns>
	public bool IsFirstArenaAfter15min(){
		// True only in the first phase before start time plus 900 has passed on the server clock.
		bool ret = false;
		var state = GetState ();
		switch (state) {
		case ColosseumDefine.EState.eFirst:
			ulong unlockTimeMin = StartDatetime + ColosseumDefine.RANKING_SHOW_START_MIN;
			ulong nowTimeMin = ZALDENEXNetManager.SharedInstance.ServerTime;
			if (nowTimeMin < unlockTimeMin) {
				ret = true;
			}
			break;
		}

		return ret;
	}

	/// <summary>
	/// 前集計許可時間になったかどうか
	/// </summary>
	/// <returns>true なったとき。false 持ち点リストを表示</returns>
	public bool IsFirstTotalization()
	{
		bool ret = false;
		ColosseumDefine.EState state = GetState ();
		switch (state) {
		case ColosseumDefine.EState.eFirst: {
				// In the first phase, true from RANKING_SHOW_END_MIN before EndDatetime until
				// SecondStartDatetime plus RANKING_SHOW_START_MIN. During halftime it is always
				// true.
				ulong startTotalTime = EndDatetime - ColosseumDefine.RANKING_SHOW_END_MIN;
				ulong permitTime = SecondStartDatetime + ColosseumDefine.RANKING_SHOW_START_MIN;
				ulong nowTimeMin = ZALDENEXNetManager.SharedInstance.ServerTime;
				if ((startTotalTime <= nowTimeMin) && (nowTimeMin < permitTime)) {
					ret = true;
				}
			}
			break;
		case ColosseumDefine.EState.eHalfTime:
			ret = true;
			break;
		}
		return ret;
	}
	
	/// <summary>
	/// 後集計許可時間になったかどうか
	/// </summary>
	/// <returns>true なったとき。false 持ち点リストを表示</returns>
	public bool IsSecondTotalization()
	{
		bool ret = false;
		ColosseumDefine.EState state = GetState ();
		switch (state) {
		case ColosseumDefine.EState.eSecond: {
				// In the second phase, true from RANKING_SHOW_END_MIN before SecondEndDatetime
				// onward. After close it is always true.
				ulong permitTime = SecondEndDatetime - ColosseumDefine.RANKING_SHOW_END_MIN;
				ulong nowTimeMin = ZALDENEXNetManager.SharedInstance.ServerTime;
				if (permitTime <= nowTimeMin) {
					ret = true;
				}
			}
			break;
		case ColosseumDefine.EState.eClose:
			ret = true;
			break;
		}
		
		return ret;
	}

	#region ランキング

	/// <summary>
	/// ランキング一覧を要求する
	/// </summary>
	/// <param name="didEnd"></param>
	public void RequestRankingList(int colosseumTemplateId, int leagueIndex = -1, int pageIndex = 0, Action<bool> didEnd = null)
	{

		// The callback is wrapped so didEnd may be null. leagueIndex defaults to -1 and pageIndex
		// to 0.
		ZALDENEXNetManager.SharedInstance.NetAPI.Colosseum.RequestGetColosseumRanking(colosseumTemplateId, leagueIndex, pageIndex,
			(success) =>
			{
				if (didEnd != null)
				{
					didEnd(success);
				}
			});

	}

	#endregion

}
