using UnityEngine;

namespace ZALDENEX.Net {
/// <summary>
/// One enum holds every shared code, so many members share a value (0 alone names dozens). Compare
/// a value only against members of the group it came from. Enum.ToString, Enum.GetName and
/// Enum.Parse cannot tell the groups apart, so convert to and from int rather than names. The
/// underlying type is int, which is what lets a member hold -1.
/// </summary>
public enum ServerDefine {
	PLAYER_INVALID_ID                   = 0,		/* アカウント情報無効識別情報 */

	/// <summary>
	/// The account status codes are contiguous from 0 to 3, and the account type codes reuse 0 and
	/// 1. Keep these values in step with the server, because both sides read the same numbers.
	/// </summary>
	ACCOUNT_STATUS_ACTIVE				= 0x00,	/* アクティブ状態 */
	ACCOUNT_STATUS_CONSTRAINT			= 0x01,	/* 要制約状態 */
	ACCOUNT_STATUS_DENIED				= 0x02,	/* 利用不能状態 */
	ACCOUNT_STATUS_TRANSFER				= 0x03,	/* 転送中 */
	ACCOUNT_TYPE_USER					= 0x00,	/* ユーザ */
	ACCOUNT_TYPE_SUPER					= 0x01,	/* スーパーユーザ */
	/// <summary>
	/// The dialog codes run from 0 to 5. NODLG_BOOT is a separate boot code, not a flag combined
	/// with DLG_BOOT.
	/// </summary>
	DLG_APP_UPDATE						= 0x00,	/* クライアント更新速報	*/
	DLG_API_UPDATE						= 0x01,	/* サーバ更新速報 */
	DLG_CONTINUE						= 0x02,	/* 継続確認用 */
	DLG_BOOT							= 0x03,	/* ブート */
	DLG_MAINTENANCE						= 0x04,	/* メンテナンス中 */
	NODLG_BOOT							= 0x05,	/* ブート (リソース取得ある側でダイアログを出す) */

	/*--------------------------------*/
	/*     最近の出来事のタイプ       */
	/*--------------------------------*/
	RECENT_TYPE_CARDGET					= 0,	/* カードゲット */
	/// <summary>
	/// The recent-event types are plain indices, starting at 0.
	/// </summary>
	RECENT_TYPE_CHEER					= 1,	/* CHEERポイント移行 */

	/*--------------------------------*/
	/*             アイテム種別       */
	/*--------------------------------*/
	ITEM_TYPE_HEALING					= 0x00,	/* 回復アイテム */
	/// <summary>
	/// The gem item types are 0x01 to 0x06, one per stat. ITEM_TYPE_GEM_ABI, at 0x07, sits directly
	/// after them.
	/// </summary>
	ITEM_TYPE_GEM_HP					= 0x01,	/* 宝石 HP */
	ITEM_TYPE_GEM_MP					= 0x02,	/* 宝石 MP */
	ITEM_TYPE_GEM_ATK					= 0x03,	/* 宝石 攻撃力 */
	ITEM_TYPE_GEM_DEF					= 0x04,	/* 宝石 防御力 */
	ITEM_TYPE_GEM_SPD					= 0x05,	/* 宝石 素早さ */
	ITEM_TYPE_GEM_INT					= 0x06,	/* 宝石 賢さ */
	ITEM_TYPE_GEM_ABI					= 0x07,	/* 宝石 二宝石全部が含まれる */
	ITEM_TYPE_EVENTHUNT_TICKET			= 0x08,	/* イベント狩場用 */
	ITEM_TYPE_ABILITY_RESET				= 0x09,	/* アビリティリセット券 */
	ITEM_TYPE_EQUIP_LEVELUP_KIT			= 0x0A,	/* 装備強化セット */
	ITEM_TYPE_AMMUNITION_PACK			= 0x0B,	/* 弾数補給セット */

	/*--------------------------------*/
	/*          デッキ 種別の通し値    */
	/*--------------------------------*/
	DECK_INDEX_FIELD					= 0,	/* 狩場用のデッキ */
	/// <summary>
	/// The DECK_INDEX and DECK_LABEL members use the same 0/1 numbering, so a deck index can serve
	/// as its label value.
	/// </summary>
	DECK_INDEX_COLOSSEUM				= 1,	/* 闘技場用のデッキ */

	DECK_LABEL_FIELD					= 0,	/* 狩場用のデッキのラベル */
	DECK_LABEL_COLOSSEUM				= 1,	/* 闘技場用のデッキのラベル */

	/*--------------------------------*/
	/*      カードの性格タイプ        */
	/*--------------------------------*/

	CARD_PERSONALITY_COOL				= 0,	/* クール */
	CARD_PERSONALITY_CHAOS				= 1,	/* カオス */
	CARD_PERSONALITY_SEXY				= 2,	/* セクシー */
	CARD_PERSONALITY_POWERFULL			= 3,	/* パワフル */
	CARD_PERSONALITY_BRAVE				= 4,	/* ブレイブ */
	CARD_PERSONALITY_HASTE				= 5,	/* ハスト */
	CARD_PERSONALITY_INTEL				= 6,	/* インテル */
	CARD_PERSONALITY_ACE				= 7,	/* エース */
	/// <summary>
	/// CARD_PERSONALITY_TOTALCOUNT is the count of the personality codes 0 to 7, which is 8. That
	/// makes it usable as an array length, with valid indices below it. Raise it whenever a
	/// personality is added.
	/// </summary>
	CARD_PERSONALITY_TOTALCOUNT			= 8,	/* 性格タイプの総数 */

	/*--------------------------------*/
	/*      カードの属性タイプ        */
	/*--------------------------------*/

	CARD_ATTR_00						= 0x00,	/* 属性00 */
	CARD_ATTR_01						= 0x01,	/* 属性01 */
	CARD_ATTR_02						= 0x02,	/* 属性02 */
	CARD_ATTR_03						= 0x03,	/* 属性03 */
	CARD_ATTR_04						= 0x04,	/* 属性04 */
	CARD_ATTR_05						= 0x05,	/* 属性05 */
	CARD_ATTR_06						= 0x06,	/* 属性06 */
	CARD_ATTR_07						= 0x07,	/* 属性07 */
	CARD_ATTR_08						= 0x08,	/* 属性08 */
	CARD_ATTR_09						= 0x09,	/* 属性09 */
	CARD_ATTR_10						= 0x0a,	/* 属性10 */
	/// <summary>
	/// MAX_CARD_ATTR is the count of the attribute codes 0x00 to 0x0a, which is 11. Valid attribute
	/// indices are 0 to 10.
	/// </summary>
	MAX_CARD_ATTR						= 11,	/* 属性の総数 */

	/*--------------------------------*/
	/*      カードの相性タイプ        */
	/*--------------------------------*/
	CARD_CHEM_NORMAL					= 0x00,	/* 相性普通 */
	CARD_CHEM_GOOD						= 0x01,	/* 相性良い */
	CARD_CHEM_BAD						= 0x02,	/* 相性悪い */

	/*--------------------------------*/
	/*      カードレアリティ          */
	/*--------------------------------*/
	CARD_RARITY_0						= 0x00,	/* ★0　ノーマル */
	/// <summary>
	/// The rarity codes are ordered 0 to 4, so numeric comparison ranks cards by rarity.
	/// </summary>
	CARD_RARITY_1						= 0x01,	/* ★1　稀 */
	CARD_RARITY_2						= 0x02,	/* ★2　激稀 */
	CARD_RARITY_3						= 0x03,	/* ★3　超激稀 */
	CARD_RARITY_4						= 0x04,	/* ★4　激稀 */

	/*--------------------------------*/
	/*      カードのプロフィールタイプ*/
	/*--------------------------------*/
	CARD_SPECIAL_NONE					= 0x00,	/* 特殊無し */
	/// <summary>
	/// CARD_SPECIAL_0 to CARD_SPECIAL_2 are offset by one from their value, because 0x00 is taken
	/// by NONE. CARD_SPECIAL_1, for example, is 0x02.
	/// </summary>
	CARD_SPECIAL_0						= 0x01,	/* 特殊0 */
	CARD_SPECIAL_1						= 0x02,	/* 特殊1 */
	CARD_SPECIAL_2						= 0x03,	/* 特殊2 */
	CARD_SPECIAL_OTHER					= 0x04,	/* 特殊分類外 フロント固定 */

	/// <summary>
	/// -1 marks "no silhouette", so that code stays outside the 0x00 to 0x07 range used for real
	/// silhouette indices.
	/// </summary>
	CARD_SILHOUETTE_NONE				= -1, 	/* シルエット無し */
	CARD_SILHOUETTE_00					= 0x00,	/* 影無し */
	CARD_SILHOUETTE_01					= 0x01,	/* 影有り */
	CARD_SILHOUETTE_02					= 0x02,	/* 予約 */
	CARD_SILHOUETTE_03					= 0x03,	/* 予約 */
	CARD_SILHOUETTE_04					= 0x04,	/* 予約 */
	CARD_SILHOUETTE_05					= 0x05,	/* 予約 */
	CARD_SILHOUETTE_06					= 0x06,	/* 予約 */
	CARD_SILHOUETTE_07					= 0x07,	/* 予約 */

	/*--------------------------------*/
	/*      装備エフェクトタイプ      */
	/*--------------------------------*/
	EQUIP_EFFECT_TYPE_CARD_NONE              =   0,/* カード無効 */
	/// <summary>
	/// The equip effect codes are grouped by hundreds. The 100s apply to card parameters and the
	/// 200s to abilities. Add new codes inside the matching hundred.
	/// </summary>
	EQUIP_EFFECT_TYPE_CARD_PARAM_ABS         = 100,/* ステータスと絶対値の加算 */
	EQUIP_EFFECT_TYPE_CARD_PARAM_RATIO       = 101,/* ステータスと割合値の加算 */
	EQUIP_EFFECT_TYPE_CARD_TOLERANCE_ABS     = 102,/* 耐性の絶対値(適用先の耐性参照)の加算 */
	EQUIP_EFFECT_TYPE_ABILITY_DAMAGE_RATIO   = 200,/* アビリティのダメージ割合 */
	EQUIP_EFFECT_TYPE_ABILITY_COST_RATIO     = 201,/* アビリティのコスト割合 */
	EQUIP_EFFECT_TYPE_ABILITY_COUNT          = 202,/* アビリティ使用可能回数(絶対数加算) */
	EQUIP_EFFECT_TYPE_ABILITY_LEFT_HP_MIN    = 203,/* HP残存量[絶対数指定]下限 */
	EQUIP_EFFECT_TYPE_ABILITY_LEFT_HP_MAX    = 204,/* HP残存量[絶対数指定]上限 */
	EQUIP_EFFECT_TYPE_ABILITY_LEFT_HP_RATE_MIN = 205,/* HP残存量[割合指定]下限 */
	EQUIP_EFFECT_TYPE_ABILITY_LEFT_HP_RATE_MAX = 206,/* HP残存量[割合指定]上限 */
	EQUIP_EFFECT_TYPE_ABILITY_SUCCESS_ABS     = 207,/* アビリティ成功率加算 */
	EQUIP_EFFECT_TYPE_ABILITY_EFF_ABS         = 208,/* アビリティ効果値加算 */
	/*--------------------------------*/
	/* プレゼントタイプ               */
	/*--------------------------------*/
	PRESENT_TYPE_NONE					= 0x00, /* プレゼント無し */
	/// <summary>
	/// Each present type names what a present carries. The separate PRESENT_SENDTYPE codes name why
	/// it was sent.
	/// </summary>
	PRESENT_TYPE_CARD					= 0x01, /* カード */
	PRESENT_TYPE_ITEM					= 0x02, /* アイテム */
	PRESENT_TYPE_GP						= 0x03, /* GP */
	PRESENT_TYPE_NORMALHUNT_TICKET		= 0x04, /* 通常狩りチケット */
	PRESENT_TYPE_SPECIALHUNT_TICKET		= 0x05, /* レア狩りチケット */
	PRESENT_TYPE_COLOSSEUM_TICKET		= 0x06, /* 闘技場チケット */
	PRESENT_TYPE_ICON					= 0x07, /* アイコン */
	PRESENT_TYPE_COIN					= 0x08, /* コイン */
	PRESENT_TYPE_LIMITBREAKER_HP		= 0x09, /* リミットブレイカー HP */
	PRESENT_TYPE_CARDBINDER				= 0x0a, /* カードバインダー */
	PRESENT_TYPE_MEDAL					= 0x0b, /* メダル */
	PRESENT_TYPE_EQUIP						= 0x0c, /* 装備 */
	PRESENT_TYPE_HUNTFEVER				= 0x0d, /* ハントフィーバー */
	/* Older names of the present types (reward info lists) and the money item (bolts) */
	PRESENT_TYPE_NOTHING				= PRESENT_TYPE_NONE,
	PRESENT_TYPE_MONEY					= PRESENT_TYPE_GP,
	PRESENT_TYPE_N_TICKET				= PRESENT_TYPE_NORMALHUNT_TICKET,
	PRESENT_TYPE_SP_TICKET				= PRESENT_TYPE_SPECIALHUNT_TICKET,
	PRESENT_TYPE_CL_TICKET				= PRESENT_TYPE_COLOSSEUM_TICKET,
	PRESENT_TYPE_BONUS_TIME				= PRESENT_TYPE_LIMITBREAKER_HP,
	ITEM_TYPE_BOLT						= PRESENT_TYPE_GP,
	/* Row of the item in the held-count table (GameMng.GetCntValueInfo) */
	ETmPresentType_Item					= 0,

	/*--------------------------------*/
	/* プレゼント送付種別             */
	/*--------------------------------*/
	PRESENT_SENDTYPE_NONE					= 0x00, /* NULL */
	/// <summary>
	/// The send-type codes form one continuous run from 0x00 to 0x27 with no gaps.
	/// </summary>
	PRESENT_SENDTYPE_LOGINBONUS				= 0x01, /* ログインボーナス */
	PRESENT_SENDTYPE_INVITEBONUS			= 0x02, /* 招待ボーナス */
	PRESENT_SENDTYPE_SERIALBONUS			= 0x03, /* シリアルナンバーボーナス */
	PRESENT_SENDTYPE_COMEBACKBONUS			= 0x04, /* カムバックボーナス */
	PRESENT_SENDTYPE_COLLECTIONBONUS		= 0x05, /* コレクションボーナス */
	PRESENT_SENDTYPE_QUEST					= 0x06, /* クエストボーナス */
	PRESENT_SENDTYPE_COLOSSEUM				= 0x07, /* 闘技場ボーナス */
	PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING	= 0x08, /* 闘技場ボーナス 中間ランキング報酬 */
	PRESENT_SENDTYPE_COLOSSEUM_RANKING		= 0x09, /* 闘技場ボーナス 累積ポイントランキング報酬 */
	PRESENT_SENDTYPE_COLOSSEUM_ROUNDNUMBER_RANKING	= 0x0A, /* 闘技場ボーナス 規定闘技回数達成ランキング報酬 */
	PRESENT_SENDTYPE_FRIEND					= 0x0B, /* フレンド */
	PRESENT_SENDTYPE_FRIEND_CANCEL			= 0x0C, /* フレンドキャンセル */
	PRESENT_SENDTYPE_TRADE					= 0x0D, /* 譲渡 */
	PRESENT_SENDTYPE_TRADE_CANCEL			= 0x0E, /* 譲渡キャンセル */
	PRESENT_SENDTYPE_TRADE_RESEND_CANCEL	= 0x0F, /* 再譲渡キャンセル */
	PRESENT_SENDTYPE_MANAGEMENT				= 0x10, /* 管理ツールから */
	PRESENT_SENDTYPE_CAMPAIGN_QUEST_SINGLE	= 0x11, /* キャンペーンクエスト個人報酬 */
	PRESENT_SENDTYPE_CAMPAIGN_QUEST_TEAM	= 0x12, /* キャンペーンクエストチーム報酬 */
	PRESENT_SENDTYPE_CAMPAIGN				= 0x13, /* キャンペーン 下記ボーナスを統合 */
	/// <summary>
	/// 20 and 21 are written in decimal, but they equal 0x14 and 0x15, so the run stays continuous
	/// between 0x13 and 0x16.
	/// </summary>
	PRESENT_SENDTYPE_FRIEND_GACHA			= 20, /* フレンドガチャ報酬 */
	PRESENT_SENDTYPE_FRIEND_HUNT			= 21, /* フレンド狩場報酬 */
	PRESENT_SENDTYPE_COMPENSATION			= 0x16, /* 補填 */
	PRESENT_SENDTYPE_RECIEVEINVITE			= 0x17, /* 招待コードの受信報酬 */
	PRESENT_SENDTYPE_LOGINCAMPAIGN			= 0x18, /* ログインキャンペーン */
	PRESENT_SENDTYPE_TUTORIAL_COMPLETE		= 0x19, /* チュートリアル完了報酬 */
	PRESENT_SENDTYPE_MEDAL					= 0x1A, /* メダル */
	PRESENT_SENDTYPE_COLOSSEUM_NPC			= 0x1B, /* NPC戦 */

/* 闘技場ボーナス ランキング 分割版 */
	PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_1	= 0x1C, /* 闘技場ボーナス 中間ランキング報酬 分割 */
	PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_2	= 0x1D, /* 闘技場ボーナス 中間ランキング報酬 分割 */
	PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_3	= 0x1E, /* 闘技場ボーナス 中間ランキング報酬 分割 */
	PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_1			= 0x1F, /* 闘技場ボーナス 最終ランキング報酬 分割 */
	PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_2			= 0x20, /* 闘技場ボーナス 最終ランキング報酬 分割 */
	PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_3			= 0x21, /* 闘技場ボーナス 最終ランキング報酬 分割 */

	PRESENT_SENDTYPE_COIN_BONUS_EVENT_ITEM			= 0x22,	/* コインボーナスイベント アイテム */
	PRESENT_SENDTYPE_MULTIPLAY_REWARD_LEADER_BASE   = 0x23,/* 協力プレイ 拠点報酬 */
	PRESENT_SENDTYPE_MULTIPLAY_REWARD_OPERATION		= 0x24,/* 協力プレイ 回線狩場報酬 */
	PRESENT_SENDTYPE_MULTIPLAY_REWARD_ONETIME_CLEAR	= 0x25,/* 協力プレイ 期間限定 クリア報酬 */
	PRESENT_SENDTYPE_MULTIPLAY_REWARD_ONETIME_MATCH	= 0x26,/* 協力プレイ 期間限定 マッチ報酬 */
	PRESENT_SENDTYPE_HUNT_SET = 0x27, //!< 装備品セットプレゼント

	/*--------------------------------*/
	/* フレンド状態タイプ             */
	/*--------------------------------*/
	FRIEND_STATE_INVALID				= 0x00, /* 未登録 */
	/// <summary>
	/// The friend states follow a request's path: none, sent, received, then friends.
	/// </summary>
	FRIEND_STATE_SEND_APPLIED			= 0x01, /* 送信申請中 */
	FRIEND_STATE_RECV_APPLIED			= 0x02, /* 受信申請中 */
	FRIEND_STATE_FRIEND					= 0x03, /* フレンド */

	/*--------------------------------*/
	/* フレンド申請場所タイプ         */
	/*--------------------------------*/
	FRIEND_PLACE_INVALID				= 0x00, /* 不明 */
	FRIEND_PLACE_CARD_EXCHANGE			= 0x01, /* カード交換所 */
	FRIEND_PLACE_SEARCH					= 0x02, /* 検索場所 */
	FRIEND_PLACE_OTHER					= 0x03, /* その他 */

	/// <summary>
	/// The friend reply codes start at 1, so 0 is not a valid reply.
	/// </summary>
	FRIEND_OK							= 0x01, /* OK */
	FRIEND_NG							= 0x02, /* NG */
	FRIEND_WITHDRAWAL					= 0x03, /* 退会 */

	/* 数値情報 */
	VALUE_INFO_ITEM						= 0,	/* アイテム */
	/// <summary>
	/// The VALUE_INFO codes are a contiguous run from 0 to 16. Coins appear as a total (7) and also
	/// split into free coins (13) and purchased coins (14).
	/// </summary>
	VALUE_INFO_CARD						= 1,	/* カード */
	VALUE_INFO_COLOSSEUM_TICKET			= 2,	/* 闘技場チケット */
	VALUE_INFO_HUNT_FREE				= 3,	/* 狩りフリーパス */
	VALUE_INFO_HUNT_NORMAL_TICKET		= 4,	/* 狩り通常チケット */
	VALUE_INFO_HUNT_SPECIAL_TICKET		= 5,	/* 狩りレアチケット */
	VALUE_INFO_GP						= 6,	/* ゴールドポイント */
	VALUE_INFO_COIN						= 7,	/* コイン */
	VALUE_INFO_CHEER_POINT				= 8,	/* CHEERポイント */
	VALUE_INFO_ICON						= 9,	/* アイコン */
	VALUE_INFO_MONTH_PURCHASE			= 10,	/* 月間課金額 */
	VALUE_INFO_MAX_CARD					= 11,	/* カードメモリ拡張分 */
	VALUE_INFO_MEDAL					= 12,	/* メダル(プラチナ)  */
	VALUE_INFO_COIN_PRESENTED			= 13,	/* 無料コイン */
	VALUE_INFO_COIN_PURCHASED			= 14,	/* 課金コイン */
	VALUE_INFO_EQUIP					= 15,	/* 装備 */
	VALUE_INFO_HUNTFEVER				= 16,	/* ハントフィーバー */
	
	/* ポイント情報 */
	POINT_INFO_YC						= 1,	/* CHEERポイント */
	/// <summary>
	/// The POINT_INFO codes are grouped into bands: 1 to 4 are points, 10 to 14 are player stats,
	/// 30 to 32 are missions and 100 and up are tickets. The codes are not contiguous, so they must
	/// not be used as array indices.
	/// </summary>
	POINT_INFO_YP						= 2,	/* ハート */
	POINT_INFO_SP						= 3,	/* 得意度ポイント */
	POINT_INFO_EP						= 4,	/* 経験者ポイント */
	POINT_INFO_ACTION_POINT				= 10,	/* AP */
	POINT_INFO_GAME_POINT				= 11,	/* 経験値 */
	POINT_INFO_MAX_CARD					= 12,	/* カード最大所持枚数 */
	POINT_INFO_MAX_WAREHOUSE_CARD		= 13,	/* カード倉庫枚数 */
	POINT_INFO_TUNE_UP					= 14,	/* チューンアップ経験値 */
	POINT_INFO_MISSIONS_RECOVERY		= 30,	/* 回収数 */
	POINT_INFO_MISSIONS_CONTRIBUTION	= 31,	/* 貢献度 */
	POINT_INFO_MISSIONS_SP				= 32,	/* ミッションスカウトポイント */
	POINT_INFO_TICKET_PLATINUM			= 100,	/* プラチナチケット */
	POINT_INFO_TICKET_GOLD				= 101,	/* ゴールドチケット */

	/* インデックス情報 */
	INDEX_INFO_TYPE_INVALID				= 0x00,	/* 無効 */
	INDEX_INFO_TYPE_DELETE				= 0x01,	/* 削除 */
	INDEX_INFO_TYPE_SELL				= 0x02,	/* 売却 */

	/* クエストの状態 */
	QUEST_STATE_NEW						= 0,	/* 新規 */
	/// <summary>
	/// The quest states are ordered roughly by how far a quest has progressed, but SUSPEND, DISPOSE
	/// and TIMEOVER do not follow a single sequence. Check for a state by equality, not by range.
	/// </summary>
	QUEST_STATE_READY					= 1,	/* 準備中 */
	QUEST_STATE_START					= 2,	/* 実施中 */
	QUEST_STATE_SUSPEND					= 3,	/* 一時停止 */
	QUEST_STATE_CLEAR					= 4,	/* クリア済み */
	QUEST_STATE_ARCHIVE					= 5,	/* 履歴入り */
	QUEST_STATE_DISPOSE					= 6,	/* 破棄 */
	QUEST_STATE_TIMEOVER				= 7,	/* 時間切れの為終了した */

	/* クエストのカテゴリ */
	QUEST_CATEGORY_NORMAL				= 0,	/* ノーマルクエスト */
	QUEST_CATEGORY_SPECIAL				= 1,	/* スペシャルクエスト */
	QUEST_CATEGORY_LIMITED				= 2,	/* 限定クエスト */
	QUEST_CATEGORY_DAILY				= 3,	/* デイリークエスト */

	/* クエストのタイプ */
	QUEST_TYPE_HUNT						= 0,	/* 狩り */
	QUEST_TYPE_MISSION					= 1,	/* ミッション */

	/* 狩場タイプ */
	HUNT_AREA_USUAL						= 0,	/* 通常狩場 */
	HUNT_AREA_EXTRA						= 1,	/* イベント狩場 */
	/* 狩場使用タイプ */
	HUNT_USETYPE_FREE					= 0,	/* フリー */
	HUNT_USETYPE_NORMAL					= 1,	/* 通常チケット */
	HUNT_USETYPE_SPECIAL				= 2,	/* レアチケット */
	/// <summary>
	/// This member is paired with HUNT_SPECIAL_SHOPID_FIRST, as its own comment says. Keep the two
	/// in step if either one changes.
	/// </summary>
	HUNT_USETYPE_COIN_FIRST				= 3,	/* コイン 食い違いを修正出来ないためクライアント用に分離。全く同じ作用している @see HUNT_SPECIAL_SHOPID_FIRST */
	HUNT_USETYPE_COIN					= 4,	/* コイン */
	HUNT_USETYPE_EVENTTICKET			= 5,	/* イベント用ノーマルチケット */
	/// <summary>
	/// Per its comment, the tutorial use type is handled like HUNT_USETYPE_FREE internally, even
	/// though the two codes differ.
	/// </summary>
	HUNT_USETYPE_TUTORIAL				= 6,	/* チュートリアル用 内部的にはフリーと同じ扱い */
	HUNT_USETYPE_EVENTSPECIALTICKET		= 7,	/* イベント用スペシャルチケット */
	HUNT_USETYPE_EVENTCOIN				= 8,	/* イベント狩場コイン狩り */
	HUNT_USETYPE_MULTITICKET			= 9,	/* マルチプレイチケット */
	/* 狩り結果タイプ */
	HUNT_RESULTTYPE_NONE				= 0,	/* 空振り */
	HUNT_RESULTTYPE_CHARITY				= 1,	/* 恵み箱 */
	HUNT_RESULTTYPE_SHOT				= 2,	/* ハズレ箱 */
	HUNT_RESULTTYPE_GIMMICK				= 3,	/* ギミック開放 LG*/
	HUNT_RESULTTYPE_MACHINEGUN			= 4,	/* マシンガン LB*/
	HUNT_RESULTTYPE_BOM					= 5,	/* 爆弾 LI*/
	HUNT_RESULTTYPE_CRITICALGUN			= 6,	/* 狙撃 LN*/
	HUNT_RESULTTYPE_BOMGUN			    = 7,	/* 砲撃 LS*/

	/* 狩猟結果詳細フラグ */
	HUNT_RESULTSTATUS_MASK				= 0x1F, 
	/// <summary>
	/// The status values are single bits and can be combined. NONE (0x00) means no bit is set.
	/// </summary>
	HUNT_RESULTSTATUS_NONE				= 0x00,
	HUNT_RESULTSTATUS_NORMAL			= 0x01, /*  Normal (...) */
	HUNT_RESULTSTATUS_10SEC				= 0x02, /* Cylinder10 */
	HUNT_RESULTSTATUS_BREAK				= 0x04, /* シリンダ破壊 */
	HUNT_RESULTSTATUS_DRUM_BREAK		= 0x08, /*  Trash Break */
	HUNT_RESULTSTATUS_DRUM_STUN			= 0x10, /*  Trash Stun */

	/* ギミック演出フラグ */
	HUNT_EXTENSION_EFFECT_TYPE_NONE			= 0,	/* 無し */
	HUNT_EXTENSION_EFFECT_TYPE_ADDTIME		= 1,	/* 加算時間ギミック */
	HUNT_EXTENSION_EFFECT_TYPE_MACHINEGUN	= 2,	/* マシンガンギミック */
	HUNT_EXTENSION_EFFECT_TYPE_BOM			= 3,	/* 爆弾ギミック */
	HUNT_EXTENSION_EFFECT_TYPE_CRITICALGUN	= 4,	/* 狙撃ギミック */
	HUNT_EXTENSION_EFFECT_TYPE_BOMGUN		= 5,	/* 砲撃ギミック */

	/* 輸送ギミック関連列挙 Trash 基本的に数値同じ */
	CASINO_DRUMTYPE_NONE				= 0,	/* No Type */
	CASINO_DRUMTYPE_ADDTIME				= 1,	/* 時間回復 ADD */
	CASINO_DRUMTYPE_ALLBREAK			= 2,	/* 一斉破壊 BOM */
	CASINO_DRUMTYPE_QUICKRELOAD			= 3,	/* リロードタイム短縮 Q */
	CASINO_DRUMTYPE_ALLSTUN				= 4,	/* 一斉機能停止 ALL */

	/* 増援ギミック関連列挙 Zero 　基本的に数値同じ */
	CARRIER_SUPPLYTYPE_NONE				= 0,	/* No Type */
	CARRIER_SUPPLYTYPE_ADDTIME			= 1,	/* 時間回復 ADD */
	CARRIER_SUPPLYTYPE_QUICKRELOAD		= 2,	/* リロードタイム短縮 Q */
	CARRIER_SUPPLYTYPE_BOM				= 3,	/* 爆撃支援 BOM */

	/* ショップID関連 イベントガチャ用 */
	HUNT_SPECIAL_SHOPID_FIRST			= 0,	/* 初回購入用のショップID 7/16時点 @see HUNT_USETYPE_COIN_FIRST */
	HUNT_SPECIAL_SHOPID					= 1,	/* 通常時のショップID */

	/* リトライ連続入場可能回数 */
	HUNT_RETRY_LIMIT_DAY				= 3,	/* 狩り失敗からの入場可能回数 */	

	/*--------------------------------*/
	/* ハントフィーバー               */
	/*--------------------------------*/

	HUNTFEVER_TRIGGER_TYPE_RANDOM_OF_ALL			= 0,		/* 全ての有効リストからランダムで1つ */
	/// <summary>
	/// The trigger types choose how the fever is picked: from all active entries, from the
	/// permanent list only, or by a given ID.
	/// </summary>
	HUNTFEVER_TRIGGER_TYPE_RANDOM_OF_PERMANENT		= 1,		/* 常設リストからランダムで1つ */
	HUNTFEVER_TRIGGER_TYPE_ID						= 2,		/* 発動指定 */

	HUNTFEVER_TRIGGER_SENDER_MISSION				= 1,		/* ミッションクリア報酬（カード獲得ゲージ) */
	HUNTFEVER_TRIGGER_SENDER_NORMAL_HUNT			= 2,		/* 通常狩猟報酬（カード獲得ゲージ) */
	HUNTFEVER_TRIGGER_SENDER_SPECIAL_HUNT			= 3,		/* スペシャル狩猟報酬（カード獲得ゲージ) */
	/// <summary>
	/// The sender codes 1001 and above mark non-gameplay sources. They stay well above the gameplay
	/// senders (1 to 3), so new gameplay senders have room to grow.
	/// </summary>
	HUNTFEVER_TRIGGER_SENDER_MANAGEMENT				= 1001,		/* 管理ツール発動 */
	HUNTFEVER_TRIGGER_SENDER_DEVELOPER				= 1002,		/* 開発用出品リスト強制発動用 */
	HUNTFEVER_TRIGGER_SENDER_BATCH					= 1003,		/* バッチによる発動（有効期間切れ削除以外） サーバ以外では利用しない */

	/// <summary>
	/// HUNTFEVER_GAUGE_MAX is the gauge ceiling. A gauge of 50000 therefore reads as 50% full.
	/// </summary>
	HUNTFEVER_GAUGE_MAX								= 100000,	/* 最大ゲージ */

	HUNTFEVER_STATUS_OFF							= 0,		/* フィーバー無し */
	/// <summary>
	/// The fever status moves from OFF through START and ON to STOP.
	/// </summary>
	HUNTFEVER_STATUS_START							= 1,		/* 開始時刻前 */
	HUNTFEVER_STATUS_ON								= 2,		/* フィーバー中 */
	HUNTFEVER_STATUS_STOP							= 3,		/* 終了処理中 */

	/* ハントフィーバー カード置き換え方式 */
	HUNTFEVER_CARD_SWAP_TYPE_NONE					= 0,		/* なし */
	HUNTFEVER_CARD_SWAP_TYPE_NORMAL					= 1,		/* 通常 ( 出品リスト時のみ ) */
	HUNTFEVER_CARD_SWAP_TYPE_INSURANCE				= 2,		/* 確定（接待） */

	/*--------------------------------*/
	/* アビリティリセット用定数       */
	/*--------------------------------*/
	ABILITY_RESET_USETYPE_ITEM						= 0,		/* アビリティリセット型アイテム消費 */
	ABILITY_RESET_USETYPE_COIN						= 1,		/* コイン消費 */
	/// <summary>
	/// ABILITY_RESET_SHOPID is the shop ID used when the reset is paid with coins
	/// (ABILITY_RESET_USETYPE_COIN).
	/// </summary>
	ABILITY_RESET_SHOPID							= 9,		/* コイン消費型のショップID */

	/*--------------------------------*/
	/*   ミッション・迷宮クエスト     */
	/*--------------------------------*/
	/* ミッションイベント・ステップタイプ */
	MISSION_EVENTTYPE_NONE				= 0,	/* なし */
	MISSION_EVENTTYPE_STAIRS			= 1,	/* 階段 */
	MISSION_EVENTTYPE_ROOM				= 2,	/* 部屋 */
	/// <summary>
	/// Each JUNCTION code is named for the number of choices its comment gives: 3, 2 or 1.
	/// </summary>
	MISSION_EVENTTYPE_JUNCTION_0		= 3,	/* 分岐 3択 */
	MISSION_EVENTTYPE_JUNCTION_1		= 4,	/* 分岐 2択 */
	MISSION_EVENTTYPE_JUNCTION_2		= 5,	/* 分岐 1択 */
	MISSION_EVENTTYPE_BATTLE			= 6,	/* 戦闘 */
	MISSION_EVENTTYPE_TREASURE			= 7,	/* 宝箱 */
	MISSION_EVENTTYPE_DEBRIS			= 8,	/* 瀬礫 */
	MISSION_EVENTTYPE_BOM				= 9,	/* 爆弾 */
	MISSION_EVENTTYPE_PITFALL			= 10,	/* 落とし穴 */
	MISSION_EVENTTYPE_SENSOR			= 11,	/* センサー板 */
	MISSION_EVENTTYPE_WARP				= 12,	/* ワープ */
	MISSION_EVENTTYPE_FOOD				= 13,	/* 食料品 */
	MISSION_EVENTTYPE_CHAR				= 14,	/* 発言イベント */

	/* ミッション部屋イベントタイプ */
	MISSION_ROOMEVENT_NONE				= 0,	/* なし */
	MISSION_ROOMEVENT_CAMP				= 1,	/* 野営 */
	MISSION_ROOMEVENT_BYWAY				= 2,	/* 横道 */

	/* ミッション戦闘・分岐勝利イベント */
	MISSION_EVENTOCCUR_NONE				= 0,	/* なし */
	MISSION_EVENTOCCUR_WIN				= 1,	/* 正解 */
	MISSION_EVENTOCCUR_LOSE				= 2,	/* 不正解 */

	/* ミッション分岐イベント */
	MISSION_DOOR_LEFT					= 0,	/* 左 */
	MISSION_DOOR_RIGHT					= 1,	/* 右 */
	MISSION_DOOR_LEFT_A					= 2,	/* 左 */
	MISSION_DOOR_RIGHT_A				= 3,	/* 右 */
	MISSION_DOOR_LEFT_B					= 4,	/* 左 */
	MISSION_DOOR_RIGHT_B				= 5,	/* 右 */
	MISSION_DOOR_CENTER					= 6,	/* 中央 */

	/* ミッション探索状態 */
	MISSION_STATE_NONE					= 0,	/* なし */
	MISSION_STATE_PLAY					= 1,	/* 探索中 */
	MISSION_STATE_CLEAR					= 2,	/* 探索成功 */
	MISSION_STATE_FAILED				= 3,	/* 探索失敗 */
	/* ミッション分岐探索状態 */
	MISSION_ROOMSTATE_NONE				= 0,	/* 作成前 */
	MISSION_ROOMSTATE_ENABLE			= 1,	/* 作成中 */
	MISSION_ROOMSTATE_DISABLE			= 2,	/* 作成済み */

	/* ミッション分岐勝利条件 */
	MISSION_JUNCTION_NONE				= 0,	/* 作成前 */
	MISSION_JUNCTION_SUCCESS			= 1,	/* 成功 */
	MISSION_JUNCTION_FAILED				= 2,	/* 失敗 */

	/* ミッション君と進ぶ時の定数 */
	MISSION_COINTOSS_ANSWER_BIT			= 1,	/* 決定時の扉 1:正解が左 */
	MISSION_COINTOSS_SUCCESS_BIT		= 2,	/* 成功情報 結果に使用 */
	MISSION_COINTOSS_DONE_BIT			= 4,	/* 再設定可否 */
	MISSION_COINTOSS_ENABLE_BIT			= 8,	/* 代行可否 トレジャーデビリやユニークスキル 0:代行不可 */

	/* 瑞の 礫詳細情報マスク */
	MISSION_DEBRI_RANK_BITMASK			= 0x00FF,
	MISSION_DEBRI_RANK_BITSHIFT			= 0,	
	MISSION_DEBRI_REWARD_INDEX_BITMASK	= 0xFF00,
	MISSION_DEBRI_REWARD_INDEX_BITSHIFT	= 8,

	/* 戦闘イベントタイプ */
	BATTLE_EVENT_NONE					= 0,	/* ゼロ 終端 */
	BATTLE_EVENT_SET_FIELD				= 1,	/* フィールド状態設定 */
	BATTLE_EVENT_ATTACK					= 2,	/* 攻撃 */
	BATTLE_EVENT_ABILITY				= 3,	/* 通常スキル */
	BATTLE_EVENT_REPEAT					= 4,	/* 連撃 */
	BATTLE_EVENT_POISON					= 5,	/* 毒ダメージ */

	/// <summary>
	/// The RESULT codes from 13 onward follow the same order as ABILITY_TYPE from 4 onward, but the
	/// offset between them is not constant throughout. Map between the two sets by name.
	/// </summary>
	BATTLE_EVENT_RESULT_POISON			= 6,	/* 毒 */
	BATTLE_EVENT_CONFUSE				= 7,	/* 混乱 */
	BATTLE_EVENT_RESULT_CONFUSE			= 8,	/* 混乱 */
	BATTLE_EVENT_RESULT_BUF				= 9,	/* バフ付与 */
	BATTLE_EVENT_RESULT_DEBUF			= 10,	/* デバフ付与 */
	BATTLE_EVENT_RESULT_RESET_BUF		= 11,	/* バフ解除 */
	BATTLE_EVENT_RESULT_RESET_DEBUF		= 12,	/* デバフ解除 */
	BATTLE_EVENT_RESULT_SLASH			= 13,	/* 剣ダメージ */
	BATTLE_EVENT_RESULT_MAGICK			= 14,	/* 魔法ダメージ */
	BATTLE_EVENT_RESULT_CRITICAL		= 15,	/* クリティカル */
	BATTLE_EVENT_RESULT_HEAL			= 16,	/* 回復 */
	BATTLE_EVENT_RESULT_DRAIN			= 17,	/* ドレイン */
	BATTLE_EVENT_RESULT_ASPIRATE		= 18,	/* アスピレイ */
	BATTLE_EVENT_RESULT_MEGAMAGICK		= 19,	/* メガ魔法ダメ */
	BATTLE_EVENT_RESULT_DEATH			= 20,	/* デス死亡 */
	BATTLE_EVENT_RESULT_MEATH			= 21,	/* メディスン蘇生 */
	BATTLE_EVENT_RESULT_RERAISE			= 22,	/* リレイズ*/
	BATTLE_EVENT_RESULT_SAVE			= 23,	/* 身代わり */
	BATTLE_EVENT_RESULT_AVOID			= 24,	/* 魔法回避 */
	BATTLE_EVENT_RESULT_ATTACK			= 25,	/* 通常攻撃 */
	BATTLE_EVENT_RESULT_M_SLASH			= 26,	/* ソードマスターダメージ */
	BATTLE_EVENT_RESULT_M_MAGICK		= 27,	/* ブラックマジシャンダメージ */
	BATTLE_EVENT_RESULT_BLINK			= 28,	/* 幻影*/
	BATTLE_EVENT_RESULT_DEATH_ATK		= 29,	/* デッドアタック */
	BATTLE_EVENT_RESULT_MPSUCK			= 30,	/* MP吸収 */
	BATTLE_EVENT_RESULT_KILLERSTRIKE	= 31,	/* キラーストライク */
	BATTLE_EVENT_RESULT_MAGICK_FIXED	= 32,	/* 魔法固定魔法 */
	BATTLE_EVENT_RESULT_BLOCK_QUICK		= 33,	/* 抜刀防御 */
	BATTLE_EVENT_RESULT_REPEAT			= 34,	/* 連撃 */
	BATTLE_EVENT_RESULT_COUNTER			= 35,	/* 反撃 */
	BATTLE_EVENT_RESULT_HPMPSWAP		= 36,	/* HPMP入換 */
	BATTLE_EVENT_RESULT_M_MEGAMAGICK	= 37,	/* ブラックメガマジシャン魔法ダメージ */
	BATTLE_EVENT_RESULT_ENEMY_DEFORM	= 38,	/* 対象のステータスを耐性分回復 */
	BATTLE_EVENT_RESULT_POISON_ATTACK	= 39,	/* ポイズンアタック */
	BATTLE_EVENT_RESULT_REGENERATE		= 40,	/* リジェネレート */
	BATTLE_EVENT_RESULT_HP_SACRIFICE	= 41,	/* HP消費 */
	BATTLE_EVENT_RESULT_RANDOM_BUF		= 42,	/* ランダムバフ付与 */
	BATTLE_EVENT_RESULT_DEBUF_ATTACK	= 43,	/* デバフ付与とダメージ */
	BATTLE_EVENT_RESULT_PRESSURE		= 44,	/* プレッシャー */
	BATTLE_EVENT_RESULT_TOLERANCE		= 45,	/* 抵抗 */
	BATTLE_EVENT_RESULT_M_REGENERATE	= 46,	/* 魔界リジェネレート */
	BATTLE_EVENT_RESULT_REPEAT_MAGICK	= 47,	/* リピートマジック */
	BATTLE_EVENT_RESULT_REPEAT_DEATH	= 48,	/* リピートデス */
	BATTLE_EVENT_RESULT_PREVENT_ACTION	= 49,	/* 移動阻害 */
	BATTLE_EVENT_RESULT_PREDATOR		= 50,   /* プレデター */
	BATTLE_EVENT_RESULT_CONFUSE_ATTACK	= 51,   /* コンフィューズアタック */
	BATTLE_EVENT_RESULT_TURNOVER		= 52,   /* ターンオーバー */
	BATTLE_EVENT_RESULT_REFLECTION		= 53,   /* リフレクション */

	/// <summary>
	/// SET_SUPPORT is placed after the last result code, so it does not move the existing numbers.
	/// </summary>
	BATTLE_EVENT_SET_SUPPORT			= 54,	/* サポートカード設定 */

	/* バトルエフェクトタイプ・ステータス */
	BATTLE_EFFECT_NORMAL				= 0,	/* 通常 */
	BATTLE_EFFECT_CRITICAL				= 1,	/* クリティカル */
	BATTLE_EFFECT_BLOCK					= 2,	/* 防御 */

	/* 闘技場特別枠ビット */
	COLOSSEUM_SPECIALBIT_NONE				= 0x00,	/* なし */
	/// <summary>
	/// The special bits are flags that can be combined. For example, 0x05 means a middle match that
	/// is also a special match.
	/// </summary>
	COLOSSEUM_SPECIALBIT_MIDDLE				= 0x01,	/* 中堅戦 */
	COLOSSEUM_SPECIALBIT_GREATE				= 0x02,	/* 有名戦 */
	COLOSSEUM_SPECIALBIT_SPECIAL			= 0x04,	/* 特別戦 */
	COLOSSEUM_SPECIALBIT_OTHER				= 0x08,	/* その他 */
	/* 闘技場リーグ開催状態 */
	COLOSSEUM_LEAGUESTATE_DISABLE			= 0,	/* リーグ期間外 */
	COLOSSEUM_LEAGUESTATE_ENABLE			= 1,	/* リーグ期間内 */
	COLOSSEUM_LEAGUESTATE_PLAY_DISABLE		= 2,	/* 条件未達プレイ中 */
	COLOSSEUM_LEAGUESTATE_PLAY_ENABLE		= 3,	/* プレイ中 */
	/* 対戦履歴結果 */
	COLOSSEUM_RIVALSTATE_NONE				= 0,	/* 対戦なし */
	COLOSSEUM_RIVALSTATE_WIN				= 1,	/* 自分勝利 */
	COLOSSEUM_RIVALSTATE_LOSE				= 2,	/* 自分敗北 */
	/* 闘技場のライバルの取得元 */
	COLOSSEUM_RIVALTYPE_PLAYER				= 0,	/* プレイヤー */
	COLOSSEUM_RIVALTYPE_TEMPLATE			= 1,	/* テンプレート */
	COLOSSEUM_RIVALTYPE_NPC					= 2,	/* NPC */
	/* 闘技場報酬タイプ */
	COLOSSEUM_BONUSTYPE_WIN					= 0,	/* 勝利ボーナス */
	COLOSSEUM_BONUSTYPE_PERFECT_WIN			= 1,	/* パーフェクトボーナス */
	COLOSSEUM_BONUSTYPE_TOTAL_WIN			= 2,	/* 累計勝利数ボーナス */
	COLOSSEUM_BONUSTYPE_CHAIN_WIN			= 3,	/* 連勝数ボーナス */
	COLOSSEUM_BONUSTYPE_RIVAL				= 4,	/* ライバルボーナス */
	/* Older names of the arena reward types (arena point lists) */
	BONUS_TYPE_WINLOSE						= COLOSSEUM_BONUSTYPE_WIN,
	BONUS_TYPE_ALLWIN						= COLOSSEUM_BONUSTYPE_PERFECT_WIN,
	BONUS_TYPE_EARLY						= COLOSSEUM_BONUSTYPE_TOTAL_WIN,
	BONUS_TYPE_RENSHO						= COLOSSEUM_BONUSTYPE_CHAIN_WIN,
	BONUS_TYPE_SEIKEN						= COLOSSEUM_BONUSTYPE_RIVAL,
	/* 闘技場イベント対戦状態 */
	COLOSSEUM_EVENTSTATE_FIRST				= 0,	/* 1次予選 */
	COLOSSEUM_EVENTSTATE_INTERIMRANKING		= 1,	/* 中間ランキング */
	COLOSSEUM_EVENTSTATE_SECOND				= 2,	/* 2次予選 */
	COLOSSEUM_EVENTSTATE_TOTALRANKING		= 3,	/* 累計ポイントランキング 終了直後 */
	/// <summary>
	/// Per its comment, CLOSE records whether the ranking bonus has already been paid, rather than
	/// naming a match phase.
	/// </summary>
	COLOSSEUM_EVENTSTATE_CLOSE				= 4,	/* 過去にランキングボーナスを付与済みであるか */
	/* 闘技場連勝ボーナス */
	COLOSSEUM_CHAINBONUS_NONE				= 0,	/* なし */
	COLOSSEUM_CHAINBONUS_READY				= 1,	/* ボーナス可能 */
	COLOSSEUM_CHAINBONUS_ISSUED				= 2,	/* ボーナス付与済み */
	/* 中間ランキング報酬のsenddatanum */
	COLOSSEUM_INTERIMREWARD_NUM				= 15,	/* 闘技報酬配布報酬数 */
	COLOSSEUM_REWARD_NUM					= 15,	/* 闘技場ボーナス全データ数 */

	/// <summary>
	/// Per its comment, there are 5 divided reward data slots: 4 in use plus 1 unused.
	/// </summary>
	COLOSSEUM_REWARD_DIVIDE_NUM				= 5,	/* 闘技場分割報酬データ数 4+1(未使用) */
	COLOSSEUM_INTERRIMREWARD_DIVIDE_NUM		= 5,	/* 中間ランキング報酬を配布する日 */

	/// <summary>
	/// This is the maximum number of ranking rows returned per page, per its comment. Page offsets
	/// step by 50.
	/// </summary>
	COLOSSEUM_RANKING_RANKS_PER_PAGE		= 50,	/* 1ページあたりの最大取得可能数 */

	/*--------------------------------*/
	/*          アビリティ            */
	/*--------------------------------*/

	ABILITY_TRIGGER_QUICK				= 0,		/* クイック */
	ABILITY_TRIGGER_SUPPORT				= 1,		/* サポート */
	ABILITY_TRIGGER_ATTACK				= 2,		/* アタック */
	ABILITY_TRIGGER_REACTION			= 3,		/* リアクション */
	ABILITY_TRIGGER_PASSIVE				= 4,		/* パッシブ */
	ABILITY_TRIGGER_SUPPORT_RESET		= 5,		/* サポートリセット */
	ABILITY_TRIGGER_SELF_REACTION		= 6,		/* 使用者に対する反応起動 */
	ABILITY_TRIGGER_ATTACK_END			= 7,		/* 全てのアビリティ処理終了後 */

	ABILITY_CATEGORY_BUF				= 0,		/* バフ */
	ABILITY_CATEGORY_DEBUF				= 1,		/* デバフ */
	ABILITY_CATEGORY_SPECIAL			= 2,		/* 特技 */
	/// <summary>
	/// ABILITY_CATEGORY_00 to ABILITY_CATEGORY_08 are numbered 3 to 11. Each suffix is the value
	/// minus 3.
	/// </summary>
	ABILITY_CATEGORY_00					= 3,		/* 状態異常解除 */
	ABILITY_CATEGORY_01					= 4,		/* 特殊回復 */
	ABILITY_CATEGORY_02					= 5,		/* 剣ダメージ */
	ABILITY_CATEGORY_03					= 6,		/* 魔法ダメージ */
	ABILITY_CATEGORY_04					= 7,		/* クリティカル */
	ABILITY_CATEGORY_05					= 8,		/* 吸収 */
	ABILITY_CATEGORY_06					= 9,		/* 特殊MP */
	ABILITY_CATEGORY_07					= 10,		/* 昏倒 */
	ABILITY_CATEGORY_08					= 11,		/* 狙魔 */

	/// <summary>
	/// The ability type numbering is shared with the battle result events. Append new types at the
	/// end rather than renumbering.
	/// </summary>
	ABILITY_TYPE_BUF					= 0,		/* バフ付与 */
	ABILITY_TYPE_DEBUF					= 1,		/* デバフ付与 */
	ABILITY_TYPE_RESET_BUF				= 2,		/* バフ解除 */
	ABILITY_TYPE_RESET_DEBUF			= 3,		/* デバフ解除 */
	/* ダメージ系 */
	ABILITY_TYPE_SLASH					= 4,		/* 剣ダメージ */
	ABILITY_TYPE_MAGICK					= 5,		/* 魔法ダメージ */
	ABILITY_TYPE_CRITICAL				= 6,		/* クリティカル */
	/* 比率系 */
	ABILITY_TYPE_HEAL					= 7,		/* 回復 */
	ABILITY_TYPE_DRAIN					= 8,		/* ドレイン */
	ABILITY_TYPE_ASPIRATE				= 9,		/* アスピレイ */
	/* HP系特殊 */
	ABILITY_TYPE_MEGAMAGICK				= 10,		/* メガ魔法ダメージ */
	ABILITY_TYPE_DEATH					= 11,		/* デス */
	ABILITY_TYPE_MEATH					= 12,		/* メディスン */
	ABILITY_TYPE_RERAISE				= 13,		/* リレイズ */
	ABILITY_TYPE_SAVE					= 14,		/* 身代わり */
	ABILITY_TYPE_AVOID					= 15,		/* 魔法回避 */
	/* ダメージ系 */
	ABILITY_TYPE_M_SLASH				= 16,		/* ソードマスター剣ダメージ */
	ABILITY_TYPE_M_MAGICK				= 17,		/* ブラックマジシャン魔法ダメージ */
	ABILITY_TYPE_BLINK					= 18,		/* 幻影 */
	ABILITY_TYPE_DEATH_ATK				= 19,		/* デッドアタック */
	ABILITY_TYPE_MPSUCK					= 20,		/* MP吸収 */
	ABILITY_TYPE_KILLERSTRIKE			= 21,		/* キラーストライク */
	ABILITY_TYPE_MAGICK_FIXED			= 22,		/* 魔法固定攻撃 */
	ABILITY_TYPE_BLOCK_QUICK			= 23,		/* 抜刀防御 */
	ABILITY_TYPE_REPEAT					= 24,		/* 連撃 */
	ABILITY_TYPE_COUNTER				= 25,		/* 反撃 */
	ABILITY_TYPE_HPMPSWAP				= 26,		/* HPMP入換 */
	ABILITY_TYPE_SADIST					= 27,		/* 悲観の感動 */
	ABILITY_TYPE_ENEMY_DEFORM			= 28,		/* 対象のステータスを耐性分回復 */
	ABILITY_TYPE_M_MEGAMAGICK			= 29,		/* ブラックメガマジシャン魔法ダメージ */
	ABILITY_TYPE_POISON_ATTACK			= 30,		/* ポイズンアタック */
	ABILITY_TYPE_REGENERATE				= 31,		/* リジェネレート */
	ABILITY_TYPE_HP_SACRIFICE			= 32,		/* HP消費 */
	ABILITY_TYPE_RANDOM_BUF				= 33,		/* ランダムバフ付与 */
	ABILITY_TYPE_DEBUF_ATTACK			= 34,		/* デバフ付与とダメージ */
	ABILITY_TYPE_PRESSURE				= 35,		/* プレッシャー */
	ABILITY_TYPE_TOLERANCE				= 36,		/* 抵抗 */
	ABILITY_TYPE_M_REGENERATE			= 37,		/* 魔界リジェネレート */
	ABILITY_TYPE_REPEAT_MAGICK			= 38,		/* リピートマジック */
	ABILITY_TYPE_REPEAT_DEATH			= 39,		/* リピートデス */
	ABILITY_TYPE_PREVENT_ACTION			= 40,		/* 移動阻害 */
	ABILITY_TYPE_PREDATOR				= 41,		/* プレデター */
	ABILITY_TYPE_CONFUSE_ATTACK			= 42,		/* コンフィューズアタック */
	ABILITY_TYPE_REFLECTION				= 43,		/* リフレクション */

	/*--------------------------------*/
	/*    カード所持情報状態 状態名   */
	/*--------------------------------*/

	TRADE_STATE_NONE					= 0,	/* なし */
	TRADE_STATE_SEND					= 1,	/* 出品中 */
	TRADE_STATE_RECEIVE					= 2,	/* 購入予告中 */
	TRADE_STATE_RESEND					= 3,	/* 出品済み */
	TRADE_STATE_RERECEIVE				= 4,	/* 購入確定 */
	TRADE_STATE_CANCEL					= 5,	/* キャンセル済み */
	TRADE_STATE_TIMEOUT					= 6,	/* 期限切れ */
	TRADE_STATE_END						= 7,	/* 期限後の整理済み */

	// CAMPAIGN_EVENTSTATE_OPENとCAMPAIGN_EVENTSTATE_CLOSEのみ利用するので
	// この番号を弄らないでください
	CAMPAIGN_EVENTSTATE_REGISTER		= 0,    /* 告知中（受付前） */
	CAMPAIGN_EVENTSTATE_OPEN			= 1,    /* 受付中 */
	CAMPAIGN_EVENTSTATE_COLLECT			= 2,    /* 受付終了後（報酬配布中） */
	CAMPAIGN_EVENTSTATE_CLOSE			= 3,    /* 報酬配布終了後 */
	/* プレイヤーの受付状態（キャンペーン用） */
	CAMPAIGN_PLAYERSTATE_NONE			= 0,	/* 未受付 */
	CAMPAIGN_PLAYERSTATE_MATCHING		= 1,	/* 受付中 */
	CAMPAIGN_PLAYERSTATE_START			= 2,	/* マッチング済み */
	/* キャンペーン・タイプ */
	CAMPAIGN_TYPE_SINGLE				= 0,	/* １人用 */
	CAMPAIGN_TYPE_TEAM					= 1,	/* チーム用 */
	/* キャンペーンクエスト状態 */
	CAMPAIGN_QUESTSTATE_NONE			= 0,	/* クエスト外 すり抜け */
	CAMPAIGN_QUESTSTATE_OPEN			= 1,	/* クエストオープン */
	CAMPAIGN_QUESTSTATE_START			= 2,	/* クエスト開始 */
	CAMPAIGN_QUESTSTATE_CLEAR			= 3,	/* クエストクリア済み */
	CAMPAIGN_QUESTSTATE_ARCHIVE			= 4,	/* クエスト終了してアーカイブ */
	CAMPAIGN_QUESTSTATE_TIMEOVER		= 5,	/* クエスト終了してブランク */
	CAMPAIGN_QUESTSTATE_SUSPEND			= 6,	/* 一時停止 */

	/*====== Information ======*/
	/* 履歴カテゴリ */
	HISTORY_CATEGORY_MANAGEMENT			= 0,	/* 管理ツールから */
	HISTORY_CATEGORY_COLOSSEUM			= 1,	/* 闘技場 */
	HISTORY_CATEGORY_CAMPAIGN			= 2,	/* キャンペーン */
	HISTORY_CATEGORY_MAINTENANCE		= 3,	/* メンテナンス */
	HISTORY_CATEGORY_OTHERLINK			= 4,	/* デバイスリンク */
	HISTORY_CATEGORY_INVITE				= 5,	/* 招待コード入力 */
	HISTORY_CATEGORY_SERIALNUMBER		= 6,	/* シリアルナンバー入力 */
	HISTORY_CATEGORY_LOGINBONUS			= 7,	/* ログインボーナス */
	HISTORY_CATEGORY_REPORT				= 8,	/* 通報機能 『警告』 */
	HISTORY_CATEGORY_CENSUS				= 9,	/* 国勢調査 */
	/* バナータイプ */
	BANNER_TYPE_LINK					= 0,
	BANNER_TYPE_CAMPAIGN				= 1,
	BANNER_TYPE_COLOSSEM				= 2,
	BANNER_TYPE_INVITE					= 3,
	BANNER_TYPE_REPORT					= 4,
	BANNER_TYPE_SERIALNUMBER			= 5,
	BANNER_TYPE_LOGINBONUS				= 6,
	BANNER_TYPE_INFOMATION				= 7,
	BANNER_TYPE_CENSUS					= 8,
	BANNER_TYPE_HUNT					= 9,

	/// <summary>
	/// The platinum ticket purchase maximum is set to 0, per its comment.
	/// </summary>
	DEFINE_COLOSSEUM_TICKET_PURCHASE_MAX	= 0,	/* プラチナチケットの最大購入数 */

	/*--------------------------------*/
	/* マルチプレイ                   */
	/*--------------------------------*/

	/* 部屋の状態 */
	MULTIPLAY_ROOM_STATE_OPEN_REQUEST	= 0x00,	/*	募集リクエスト中 */
	/// <summary>
	/// The room states are ordered 0 to 3 as a room moves from open request to closed.
	/// </summary>
	MULTIPLAY_ROOM_STATE_OPENED			= 0x01,	/*	募集開始(ゲームセッション解放済み)	*/
	MULTIPLAY_ROOM_STATE_PLAYING		= 0x02,	/*	ゲーム中	*/
	MULTIPLAY_ROOM_STATE_CLOSED			= 0x03,	/*	募集終了 */

	/* 部屋の公開範囲 */
	MULTIPLAY_ROOM_TARGET_NONE			= 0,	/* 無効 */
	MULTIPLAY_ROOM_TARGET_EVERYONE		= 1,	/* 全員 */
	MULTIPLAY_ROOM_TARGET_FRIEND_ONLY	= 2,	/* 友達のみ */

	/* コンテナのレアリティ */
	MULTIPLAY_CONTAINER_RARITY_BRONZE	= 1,
	MULTIPLAY_CONTAINER_RARITY_SILVER	= 2,
	MULTIPLAY_CONTAINER_RARITY_GOLD		= 3,

	/* 報酬の種別 */
	MULTIPLAY_REWARD_TYPE_LEADER_BASE	= 0,	/* 拠点報酬(リーダー) */
	MULTIPLAY_REWARD_TYPE_LEADER_CLEAR	= 1,	/* クリア報酬(リーダー) */
	MULTIPLAY_REWARD_TYPE_COMMON_CLEAR	= 2,	/* クリア報酬(参加者) */
	MULTIPLAY_REWARD_TYPE_ONETIME_CLEAR	= 3,	/* 期間限定クリア報酬(参加者) */
	MULTIPLAY_REWARD_TYPE_DROP			= 4,	/* プレイヤードロップ報酬(参加者) */

	/* 狩場の操作タイプ */
	MULTIPLAY_OPERATION_TYPE_NORMAL		= 0,
	MULTIPLAY_OPERATION_TYPE_REGULAR	= 1,	/* 定常クエスト用 */
	MULTIPLAY_OPERATION_TYPE_EVENT		= 2,	/* 期間限定クエスト用 */
	
	/* プレイ状態 */
	MULTIPLAY_PLAYER_STATE_READY		= 0,	/* プレイ準備中 */
	MULTIPLAY_PLAYER_STATE_PROCESS		= 1,	/* プレイ中 */

	/* ログ操作タイプ */
	MULTIPLAY_LOG_OP_START				= 0,	/* 協力プレイ開始 */
	MULTIPLAY_LOG_OP_CLEAR				= 1,	/* 協力プレイクリア */
	MULTIPLAY_LOG_OP_FAILD				= 2,	/* 協力プレイ失敗 */

	/* 協力プレイメンテナンス状態 */
	MULTIPLAY_MAINTENANCE_CLOSE			= 0,	/* クローズ */
	MULTIPLAY_MAINTENANCE_OPEN			= 1,	/* オープン */
	
	/*--------------------------------*/
	/*      サポートボーナス                  */
	/*--------------------------------*/

	MAX_SUPPORT_CARD_PER_DECK			= 1,		/* デッキ毎の最大有効枚数 */

	/// <summary>
	/// Per its comment, this flag is unused.
	/// </summary>
	SUPPORT_ENABLED_FLAG				= 0x0001,	/* 概念無し,使わない */

	/// <summary>
	/// SUPPORT_CONDITION_COUNT is the number of condition slots, 3. It is not the number of
	/// condition kinds.
	/// </summary>
	SUPPORT_CONDITION_COUNT				= 3,		/* サポート条件数 */

	/// <summary>
	/// These are the condition kinds that can fill one of those slots. NONE (0) marks a slot that
	/// is left empty.
	/// </summary>
	SUPPORT_CONDITION_NONE				= 0,	/* 条件なし */
	SUPPORT_CONDITION_ATTRIBUTE			= 1,	/* 属性 */
	SUPPORT_CONDITION_SPECIAL			= 2,	/* 特殊 */
	SUPPORT_CONDITION_RARITY			= 3,	/* レアリティ */
	SUPPORT_CONDITION_PERSONALITY		= 4,	/* 性格 */
	SUPPORT_CONDITION_GEAR				= 5,	/* 装備 */
	SUPPORT_CONDITION_CARD				= 6,	/* カード */
}

}
