using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// サーバーデータを除く定義
/// </summary>
public class ColosseumDefine {
	/// <summary>
	/// Number of leagues used when the league master table is missing.
	/// </summary>
	public static readonly int CLOSE_LEAGUE_NUM		= 3;
	/// <summary>
	/// Minutes before a half ends at which the entry warning appears.
	/// </summary>
	public static readonly int ENTRY_WARNING_MINUTE	= 5;
	
	// コロシアムUI制御（有効時間テスト用）
	public static readonly float LEAGUE_OPEN_DELAY	= 0.3f;
	public static readonly float LEAGUE_OPEN_DURATION = 0.5f;
	public static readonly float OPTION_OPEN_DELAY = 0.2f;
	public static readonly float OPTION_OPEN_DURATION = 0.5f;
	public static readonly float TITLE_OPEN_DELAY	= 0.2f;
	public static readonly float TITLE_OPEN_DURATION = 0.5f;
	
	// ランキング表示可能個数
	public static readonly int RANKING_ITEM_NUM = 50;
	
	// ランキング情報を展開する時間
	public static readonly ulong RANKING_SHOW_START_MIN	= 15*60;	//15分
	public static readonly ulong RANKING_SHOW_END_MIN	= 15*60;	//15分
	
	/// <summary>
	/// タイトルバー画像名出力
	/// </summary>
	/// <param name="nameIdx"></param>
	/// <returns></returns>
	public static string GetTexName_TitleBar( int nameIdx ){
		// The index is zero-padded to two digits, so 3 becomes "TEX_COLISEUM_TITLE_BAR_03".
		return Localization.Localize("TEX_COLISEUM_TITLE_BAR_"+nameIdx.ToString("00"));
	}
	/// <summary>
	/// リーグ名画像名出力
	/// </summary>
	/// <param name="nameIdx"></param>
	/// <returns></returns>
	public static string GetTexName_TitleLeagueName( int nameIdx ){
		return Localization.Localize("TEX_COLISEUM_LIST_TITLE_"+nameIdx.ToString("00"));
	}

	/// <summary>
	/// リーグ種別
	/// </summary>
	/// <summary>
	/// Arena template IDs: season n has template ID ZERO + n (the ranking tips count seasons from it).
	/// </summary>
	public enum E_TEMPLATE_ID{
		ZERO = 0,
	}

	public enum ELeague{
		eBeginner1 = 0,
		eBeginner2,
		eAdvanced1,
		eSenior1,
		eLeague5,
		
		/// <summary>
		/// Count sentinel; it must stay last.
		/// </summary>
		eNum,
	}
	
	// リーグ開催周期
	public enum EState{
		/// <summary>
		/// The order follows GetState's checks on the deadlines: first, halftime, second, close.
		/// </summary>
		eFirst = 0,	// 一次予選
		eHalfTime,	// 二次リーグまでの期間
		eSecond,	// 二次リーグ
		eClose,		// 終了状態
	}

	// ユーザー種別
	public enum EUserType{
		User = 0,
		TemplateUser,
		NPCUser,
	}

	// 対戦結果
	public enum EBattleResult{
		eResult_Non = 0,
		eResult_Win ,
		eResult_Lose ,
		eResult_Max ,
	}
	
	// 自分リーグ状態
	public enum ELeagueState{
		eEntryDisable = 0,		//!< エントリー不能
		eEntryEnable,			//!< エントリー可能
		eJoinEntryDisable,		//!< 参加＆エントリー不能
		eJoinEntryEnable,		//!< 参加＆エントリー可能
		
	}
	
	// ライバル状態
	public enum ERivalState{
		eNoBattle = 0,	//!< 未戦闘
		eWin,			//!< 戦闘結果　勝利
		eLose,			//!< 戦闘結果　敗北
	}
	
}

/// <summary>
/// 参加中に必要なリーグ情報
/// </summary>
public class ColosseumHoldLeagueInfo
{
	//連勝ステージ情報
	TimeLimitCounter m_ChainTimer = new TimeLimitCounter();

	public ColosseumHoldLeagueInfo( ColosseumLeagueInfo leagueInfo )
	{
		ColosseumID = leagueInfo.ColosseumID;
		Index = leagueInfo.Index;
		Rank = leagueInfo.Rank;
		PlayerCount = leagueInfo.PlayerCount;
		
		//ひとつ前の順位（初期化の場合は-1を入れておく)
		OldRank = -1;
		
		//インデックス
		DisplayIndex = leagueInfo.DisplayIndex;
		//名称
		NameIndex = leagueInfo.NameIndex;
		//連勝ステージ
		m_ChainTimer.Copy (leagueInfo.GetChainTimer());
	}

	// コロシアムマスタID
	public int ColosseumID{ get; private set;}
	// コロシアム情報インデックス
	public int Index{ get; private set;}
	// 順位
	public int Rank{ get; private set; }
	// 順位（ひとつ前のセッションで取得した順位）
	public int OldRank{ get; private set; }
	// 参加人数
	public int PlayerCount{ get; private set; }
	
	public bool isChain{ get { return m_ChainTimer.isValid;}}
	
	/// <summary>
	/// リーグの順序
	/// </summary>
	public int DisplayIndex{ get; private set; }
	
	/// <summary>
	/// 名称
	/// </summary>
	public int NameIndex{ get; private set; }
	
	/// <summary>
	/// ユーザから取得した、リーグ参加済みのセッション情報のアップデート
	/// </summary>
	/// <param name="roc"></param>
	public void UpdateFrom( RocColosseumSession roc )
	{
		SetInfo (roc.Rank);
	}
	
	/// <summary>
	/// ランキング情報を更新する
	/// </summary>
	/// <param name="rank"></param>
	private void SetInfo(int rank)
	{
		// The previous rank is kept so rank changes can be compared after each session update.
		OldRank = Rank;
		Rank = rank;
	}
}
