namespace ZALDENEX.Net
{
	///////////////////////////////////////////////////////////////
	// レベルデザイン定義
	///////////////////////////////////////////////////////////////
	
	/// <summary>
	/// レベルデザイン定義.
	/// </summary>
	public enum LevelDefine
	{
		/// <summary>
		/// ＨＰ自然回復時間（秒）
		/// </summary>
		HEALING_TIME_HP = 180,
		
		/// <summary>
		/// 弾数自然回復時間（秒）
		/// </summary>
		HEALING_TIME_AMMUNITION = 540,
		
		/// <summary>
		/// チュートリアルの最大数
		/// </summary>
		TUTORIAL_COUNT_MAX = 12,
		
		/// <summary>
		/// ユーザ名最大長
		/// </summary>
		PLAYER_NAME_LENGTH_MAX = 40,
		
		/// <summary>
		/// ユーザ名推奨名重み
		/// </summary>
		PLAYER_NAME_RECOMMEND_WIDTH = 2,
		
		/// <summary>
		/// ＧＰ初期値
		/// </summary>
		GP_INIT = 1100,

		/// <summary>
		/// ＧＰ上限
		/// </summary>
		GP_MAX = 999999,

		/// <summary>
		/// ＢＰ初期値
		/// </summary>
		BP_INIT = 50,
		
		/// <summary>
		/// 弾数初期値
		/// </summary>
		AMMUNITION_INIT = 50,
		
		/// <summary>
		/// コイン初期値
		/// </summary>
		COIN_INIT = 0,
		
		/// <summary>
		/// コイン上限
		/// </summary>
		COIN_MAX = 2147483647,
		
		/// <summary>
		/// コイン時限：６ヶ月
		/// </summary>
		COIN_TIME_HOLD = 15552000,
		
		/// <summary>
		/// レベル毎能力強化回数
		/// </summary>
		LEVEL_ABILITY_MAX = 5,
		
		/// <summary>
		/// デッキ行数
		/// </summary>
		DECK_MAX = 5,

		/// <summary>
		/// デッキ行初期値
		/// </summary>
		DECK_INIT = 2,

		/// <summary>
		/// ジェム装着箇所数
		/// </summary>
		DECK_MAX_CARD = 10,
		
		/// <summary>
		/// ジェム装着率上限
		/// </summary>
		CARD_GEM_MAXRATE = 50,
		
		/// <summary>
		/// ジェム装着率加算値
		/// </summary>
		CARD_GEM_ADD_MAXRATE = 5,

		/// <summary>
		/// プレゼント受取期限：２週間
		/// </summary>
		PRESENT_TIME_HOLD = 1209600,
		
		/// <summary>
		/// プレゼント一括受取個数
		/// </summary>
		PRESENT_BULKGAIN_COUNT = 50,
		
		/// <summary>
		/// １プレゼント毎のアイテム数
		/// </summary>
		PRESENT_ITEM_MAX = 5,
		
		/// <summary>
		/// １日あたりの送信上限数
		/// </summary>
		PRESENT_SEND_ONEDAY_MAX = 5,

		/// <summary>
		/// 最近あった人最大数
		/// </summary>
		RECENT_MAX_RECORD = 20,

		/// <summary>
		/// 同時出現数最大
		/// </summary>
		HUNT_MAX_ZOMBIE = 40,
		
		/// <summary>
		/// 初期準備時間（秒）
		/// </summary>
		HUNT_START_TIME = 60,
		
		/// <summary>
		/// ボーナス時間獲得条件
		/// </summary>
		HUNT_BONUS_SEC = 10,
		
		/// <summary>
		/// 発射間隔（秒）
		/// </summary>
		HUNT_SHOT_INTERVAL = 1,
		
		/// <summary>
		/// ロード１度目（％）
		/// </summary>
		HUNT_LOADING_BEFORE = 200,
		
		/// <summary>
		/// ロード２度目区切り（％）
		/// </summary>
		HUNT_LOADING_INTERVAL =40,
		
		/// <summary>
		/// ロード予め駆動時間（％）
		/// </summary>
		HUNT_LOADING_TIME = 50,
		
		/// <summary>
		/// ロード３度目（％）
		/// </summary>
		HUNT_LOADING_AFTER = 10,

		/// <summary>
		/// ハンターライセンス保持数
		/// </summary>
		HUNT_MULTITICKET_COUNT = 3,

		/// <summary>
		/// 所持可能ノーマルライセンス数
		/// </summary>
		HUNT_MAX_NORMAL_TICKET = 5,
		
		/// <summary>
		/// 所持可能スペシャルライセンス数
		/// </summary>
		HUNT_MAX_SPECIAL_TICKET = 99,
		
		/// <summary>
		/// URレアレート１５０％から
		/// </summary>
		HUNT_UR_RATIO_150 = 100000,
		
		/// <summary>
		/// URレアレート２００％から
		/// </summary>
		HUNT_UR_RATIO_200 = 200000,
		
		/// <summary>
		/// URレアレート３００％から
		/// </summary>
		HUNT_UR_RATIO_300 = 300000,
		
		/// <summary>
		/// ハントログ取得数
		/// </summary>
		HUNT_HUNTLOG_COUNT = 20,

		/// <summary>
		/// 分岐点１到達で次分岐点レーンに進む事ができる歩数
		/// </summary>
		MISSION_JUNCTION0_STEP = 3,
		
		/// <summary>
		/// 分岐点２到達で次分岐点レーンに進む事ができる歩数
		/// </summary>
		MISSION_JUNCTION1_STEP = 5,
		
		/// <summary>
		/// 分岐点３到達で次分岐点、依頼レーンに進む事ができる歩数
		/// </summary>
		MISSION_JUNCTION2_STEP = 3,
		
		/// <summary>
		/// 横ヘクスに進む事ができる歩数
		/// </summary>
		MISSION_BYWAY_STEP = 5,
	
		/// <summary>
		/// 分岐点到達時獲得するＧＰ
		/// </summary>
		MISSION_JUNCTION_GP = 50,
	
		/// <summary>
		/// 「爆弾」解除成功時獲得する基礎経験値
		/// </summary>
		MISSION_BOM_SUCCESS_EXP = 5,
	
		/// <summary>
		/// 「爆弾」解除成功時獲得する基礎ＧＰ
		/// </summary>
		MISSION_BOM_SUCCESS_GP = 300,
	
		/// <summary>
		/// 「爆弾」解除失敗時受けるダメージ率
		/// </summary>
		MISSION_BOM_FAILED_DAMAGE = 100,
		
		/// <summary>
		/// 「落とし穴」解除成功時獲得する基礎経験値
		/// </summary>
		MISSION_PITFALL_SUCCESS_EXP = 5,
	
		/// <summary>
		/// 「落とし穴」解除成功時獲得する基礎ＧＰ
		/// </summary>
		MISSION_PITFALL_SUCCESS_GP = 300,
	
		/// <summary>
		/// 「落とし穴」解除失敗時受けるダメージ率
		/// </summary>
		MISSION_PITFALL_FAILED_DAMAGE = 100,
	
		/// <summary>
		/// 「センサー」解除成功時獲得する基礎経験値
		/// </summary>
		MISSION_SENSOR_SUCCESS_EXP = 5,
	
		/// <summary>
		/// 「センサー」解除成功時獲得する基礎ＧＰ
		/// </summary>
		MISSION_SENSOR_SUCCESS_GP = 200,
	
		/// <summary>
		/// トラップ「ワープ」解除成功率
		/// </summary>
		MISSION_WARP_SUCCESS_RATE = 40,
	
		/// <summary>
		/// トラップ「ワープ」解除成功時獲得する基礎経験値
		/// </summary>
		MISSION_WARP_SUCCESS_EXP = 5,
	
		/// <summary>
		/// トラップ「ワープ」解除成功時獲得する基礎ＧＰ
		/// </summary>
		MISSION_WARP_SUCCESS_GP = 150,
	
		/// <summary>
		/// トラップ「ワープ」解除失敗時受けるダメージ率
		/// </summary>
		MISSION_WARP_FAILED_DAMAGE = 100,
	
		/// <summary>
		/// 回復「食事」で回復するＨＰ
		/// </summary>
		MISSION_FOOD_HEALINGPOINT = 3,
	
		/// <summary>
		/// 回復「食事」で獲得する基礎経験値
		/// </summary>
		MISSION_FOOD_EXP = 2,
	
		/// <summary>
		/// 回復「食事」で獲得する基礎ＧＰ
		/// </summary>
		MISSION_FOOD_GP = 0,
	
		/// <summary>
		/// 「戦闘」で負けた時に受けるダメージＯＰＰＯＲＴ
		/// </summary>
		MISSION_BATTLE_LOSED_DAMAGE = 5,
	
		/// <summary>
		/// 「戦闘」で負けた時に負けたレーンの現在レベル参照
		/// </summary>
		MISSION_BATTLE_SKIP_LEVEL = 5,

		/// <summary>
		/// Many members of this enum share the value 5, which C# allows. Enum.ToString() or
		/// Enum.GetName() on 5 can return any of those names, so read members by name and never map
		/// a number back to a name. This member has no description of its own, and only its value
		/// is stated here.
		/// </summary>
		MISSION_BATTLE_SPECIAL_DAY = 5,
	
		/// <summary>
		/// 「籤」を引いて特殊レーンデイと判定発生率
		/// </summary>
		MISSION_COINTOSS_RATE = 25,
	
		/// <summary>
		/// 「籤たり」会得する為の必要確立
		/// </summary>
		MISSION_COINTOSS_SUCCESS_RATE = 850,
	
		/// <summary>
		/// 「籤たり」会得ＧＰ
		/// </summary>
		MISSION_COINTOSS_GP = 10,

		/// <summary>
		/// チェイン制閾値：１時間
		/// </summary>
		COLOSSEUM_CHAINPOINT_LOOP = 60,
		
		/// <summary>
		/// チェインポイント加算値
		/// </summary>
		COLOSSEUM_CHAIN_RATE = 120,
		
		/// <summary>
		/// チェイン時間：２時間
		/// </summary>
		COLOSSEUM_CHAIN_TIME = 7200,
		
		/// <summary>
		/// 開催回数
		/// </summary>
		COLOSSEUM_BATTLE_SESSION = 3,
		
		/// <summary>
		/// 対戦数
		/// </summary>
		COLOSSEUM_RIVAL_COUNT = 5,
		
		/// <summary>
		/// 同ランカ表示上限
		/// </summary>
		COLOSSEUM_RIVAL_RANKING_START = 50,
		
		/// <summary>
		/// 指定ランク表示範囲：上位
		/// </summary>
		COLOSSEUM_RIVAL_RANK_ABOVE = 50,
		
		/// <summary>
		/// 指定ランク表示範囲：下位
		/// </summary>
		COLOSSEUM_RIVAL_RANKING_BELOW = 100,
		
		/// <summary>
		/// チケット所持最大
		/// </summary>
		COLOSSEUM_MAX_TICKET = 5,

		/// <summary>
		/// チケット購入数上限
		/// </summary>
		COLOSSEUM_TICKET_PURCHASE_MAX = 10,

		/// <summary>
		/// リーグ評価分岐値 Ｓ＋
		/// </summary>
		COLOSSEUM_LEAGUEEVALUATION_SP = 50,
		
		/// <summary>
		/// リーグ評価分岐値 Ｓ
		/// </summary>
		COLOSSEUM_LEAGUEEVALUATION_S = 200,
		
		/// <summary>
		/// リーグ評価分岐値 Ａ＋
		/// </summary>
		COLOSSEUM_LEAGUEEVALUATION_AP = 400,
		
		/// <summary>
		/// リーグ評価分岐値 Ａ
		/// </summary>
		COLOSSEUM_LEAGUEEVALUATION_A = 800,
		
		/// <summary>
		/// リーグ評価分岐値 Ｂ＋
		/// </summary>
		COLOSSEUM_LEAGUEEVALUATION_BP = 1200,
		
		/// <summary>
		/// リーグ評価分岐値 Ｂ
		/// </summary>
		COLOSSEUM_LEAGUEEVALUATION_B = 2000,
		
		/// <summary>
		/// リーグ評価分岐値 Ｃ＋
		/// </summary>
		COLOSSEUM_LEAGUEEVALUATION_CP = 4000,
		
		/// <summary>
		/// リーグ評価分岐値 Ｃ
		/// </summary>
		COLOSSEUM_LEAGUEEVALUATION_C = 6000,
		
		/// <summary>
		/// リーグ評価分岐値 Ｄ
		/// </summary>
		COLOSSEUM_LEAGUEEVALUATION_D = 8000,
		
		/// <summary>
		/// リーグ評価分岐値 Ｅ
		/// </summary>
		COLOSSEUM_LEAGUEEVALUATION_E = 0,
		
		/// <summary>
		/// 通常％
		/// </summary>
		BATTLE_CHEMRATE_NORMAL = 100,
		
		/// <summary>
		/// 相性良い％
		/// </summary>
		BATTLE_CHEMRATE_GOOD = 115,
		
		/// <summary>
		/// 相性悪い％
		/// </summary>
		BATTLE_CHEMRATE_BAD = 85,
		
		/// <summary>
		/// バトル最大ターン
		/// </summary>
		BATTLE_TURN_MAX = 200,

		/// <summary>
		/// 交換履歴記録数
		/// </summary>
		TRADE_RECORD_MAX = 5,
		
		/// <summary>
		/// 交換申請１日送信上限回数
		/// </summary>
		TRADE_ONEDAY_MAX = 5,
		
		/// <summary>
		/// 交換申請エントリ最大件数
		/// </summary>
		TRADE_ENTRY_MAX = 5,
		
		/// <summary>
		/// 交換申請１件につきアイテム最大件数（カードに限る）
		/// </summary>
		TRADE_ITEM_MAX = 20,
		
		/// <summary>
		/// 交換申請保持時間
		/// </summary>
		TRADE_TIME_HOLD = 1209600,
		
		/// <summary>
		/// 交換申請開放レベル
		/// </summary>
		TRADE_UNLOCK_LEVEL = 20,
		
		/// <summary>
		/// メッセージ保持時間（２週間）
		/// </summary>
		MESSAGE_TIME_HOLD = 1209600,
		
		/// <summary>
		/// 1日最大送信可能数
		/// </summary>
		MESSAGE_ONEDAY_MAX = 30,
		
		/// <summary>
		/// フレンド検索時の検索可能レベル範囲（-から検索開始）
		/// </summary>
		FRIEND_SEARCH_LEVEL_START = -3,
		
		/// <summary>
		/// フレンド検索時の検索可能レベル範囲（+から検索開始）
		/// </summary>
		FRIEND_SEARCH_LEVEL_END = 3,
		
		/// <summary>
		/// 応援ポイントの最大値
		/// </summary>
		FRIEND_CHEER_POINT_MAX = 20,
		
		/// <summary>
		/// 応援ポイントを回復させる加算値（1時間毎）
		/// （FRIEND_CHEER_POINT_ADD＋FRIEND_CHEER_POINT_COUNT×FRIEND_CHEER_POINT_ADD_TARGET）
		/// </summary>
		FRIEND_CHEER_POINT_ADD = 1,
		
		/// <summary>
		/// 応援ポイントを回復させる加算値（毎日0時にリセットされる回復数毎）
		/// （FRIEND_CHEER_POINT_ADD＋FRIEND_CHEER_POINT_COUNT×FRIEND_CHEER_POINT_ADD_TARGET）
		/// </summary>
		FRIEND_CHEER_POINT_ADD_TARGET = 1,
		
		/// <summary>
		/// 応援ボーナスを付与するのに必要なポイント
		/// </summary>
		FRIEND_CHEER_POINT_CONSUME = 10,
		
		/// <summary>
		/// 応援ボーナス付与できる可能回数
		/// </summary>
		FRIEND_CHEER_COUNT_MAX = 10,
		
		/// <summary>
		/// キャンペーン活躍状況記録数
		/// </summary>
		CAMPAIGN_ACTIVITY_MAX = 20,
		
		/// <summary>
		/// 招待して、招待された人が到達できるレベル
		/// </summary>
		INVITE_REWARD_LEVEL = 5,
		
		/// <summary>
		/// リミットブレイカー状態時、ｍＨＰ倍率
		/// </summary>
		LIMITBREAKER_HP_VALUE = 1,
		
		/// <summary>
		/// リミットブレイカー状態時、ｍＨＰ加算最大値
		/// </summary>
		LIMITBREAKER_HP_ADDMAX = 10,
		
		/// <summary>
		/// カードバインダー状態時、段数倍率
		/// </summary>
		CARDBINDER_VALUE = 5,
		
		/// <summary>
		/// カードバインダー状態時、段数加算最大値
		/// </summary>
		CARDBINDER_ADDMAX = 10,
		
		/// <summary>
		/// アイテム購入毎金額上限値
		/// </summary>
		PURCHACE_LIMIT_VALUE = 30000,
		
		/// <summary>
		/// チュートリアル完了プレゼント	（アイテム種別）
		/// </summary>
		TUTORIAL_COMPLETE_PRESENT_TYPE = 1,
		
		/// <summary>
		/// チュートリアル完了プレゼント	（アイテムＩＤ）
		/// </summary>
		TUTORIAL_COMPLETE_PRESENT_ID = 268476420,
		
		/// <summary>
		/// チュートリアル完了プレゼント	（アイテム取得個数）
		/// </summary>
		TUTORIAL_COMPLETE_PRESENT_VALUE = 0,

		/// <summary>
		/// チュートリアル全クリ後のコインガチャチュートリアル表示までのハンティング回数
		/// </summary>
		TUTORIAL_HUNT_GIMMICK_COUNT = 2,

		/// <summary>
		/// メダルの初期値
		/// </summary>
		MEDAL_INIT = 0,
		
		/// <summary>
		///  メインを始めて遊ぶ時に付くメダルの量
		/// </summary>
		MEDAL_MAX = 200,
		
		/// <summary>
		/// 死亡確立の最大値
		/// </summary>
		BATTLE_DEATH_RATE_MAX = 95,
		
		/// <summary>
		/// 死亡確立の最小値
		/// </summary>
		BATTLE_DEATH_RATE_MIN = 5,
		
		/// <summary>
		/// 特殊攻撃時の減衰率
		/// </summary>
		BATTLE_DAMAGE_RATE_MIN = 25,
		
		/// <summary>
		/// スパーク最大値
		/// </summary>
		MAX_BUF_PERCENTAGE = 80,
		
		/// <summary>
		/// スパーク最大いぜん％
		/// </summary>
		MAX_DEBUF_PERCENTAGE = 80,
		
		/// <summary>
		/// マインドアタック時スパーク最大値
		/// </summary>
		MAX_BUF_PERCENTAGE_MPUSE = 200,
		
		/// <summary>
		/// マインドアタック時スパーク最大値
		/// </summary>
		MAX_DEBUF_PERCENTAGE_MPUSE = 200,
		
		/// <summary>
		/// ディフェンズ時耐性最大
		/// </summary>
		MAX_BUF_PERCENTAGE_TOLERANCE = 200,
		
		/// <summary>
		/// ディフェンズ時耐性最大
		/// </summary>
		MAX_DEBUF_PERCENTAGE_TOLERANCE = 200,
		
		/// <summary>
		/// 最大Buf％
		/// </summary>
		MAX_TOTAL_BUFF_PERCENTAGE = 200,
		
		/// <summary>
		/// 最大Debuf％
		/// </summary>
		MAX_TOTAL_DEBUFF_PERCENTAGE = 80,

		/// <summary>
		/// 装備レベル最大
		/// </summary>
		EQUIP_LEVEL_MAX = 20,
		
		/// <summary>
		/// 装備レコード最大
		/// </summary>
		EQUIP_RECORD_MAX = 500,
		
		/// <summary>
		/// 装備レコード初期値
		/// </summary>
		BEGINNING_EQUIP_RECORD_COUNT = 500,

		/// <summary>
		/// 装備効果スロット数
		/// </summary>
		EQUIP_SLOT_COUNT = 1,
		
		/// <summary>
		/// 装備効果実効効果数
		/// </summary>
		EQUIP_EFFECT_SLOT_COUNT = 6,
		
		/// <summary>
		/// 装備効果最大効果数
		/// </summary>
		EQUIP_EFFECT_EFFECT_COUNT = 3,
		
		/// <summary>
		/// カード生贄最大値
		/// </summary>
		SACRIFICE_CARD_MAX = 50,
		
		/// <summary>
		/// 装備錬成開放レベル
		/// </summary>
		RESTRICTION_ID_EQ_MIXING_LV_MIN = 1,
		
		/// <summary>
		/// 装備派棄開放レベル
		/// </summary>
		RESTRICTION_ID_EQ_SCRAP_LV_MIN = 2,

		/// <summary>
		/// ルームパスワード桁数
		/// </summary>
		MULTIPLAY_ROOM_PASSWORD_DIGIT = 5,
		
		/// <summary>
		/// パーティー作成時のプレイヤー数
		/// </summary>
		MULTIPLAY_ROOM_PARTY_PLAYER_MAX = 4,
		
		/// <summary>
		/// ルーム検索時の最大数
		/// </summary>
		MULTIPLAY_ROOM_SEARCH_MAX = 20,
		
		/// <summary>
		/// ルームの保存時間（秒）
		/// </summary>
		MULTIPLAY_ROOM_KEEP_ALIVE_SEC = 90,

	};

	///////////////////////////////////////////////////////////////
	// サーバクラスID＋リクエストコマンド定義
	///////////////////////////////////////////////////////////////
	public enum NetCommand {
		/// <summary>
		/// No member has an explicit value, so each value is its position from 0:
		/// REQ_API_USER_LOGIN is 0 and REQ_API_USER_LOGIN_PSN is 1. Inserting, removing or
		/// reordering a line renumbers every member after it. Anything that stores or sends these
		/// values as numbers depends on this order.
		/// </summary>
		REQ_API_USER_LOGIN,
		REQ_API_USER_LOGIN_PSN,
		REQ_API_USER_DUMMYLOGIN,
		REQ_API_USER_REGISTER_BIRTH_DATETIME,
		/// <summary>
		/// Position 4. Members are grouped by server area (user, player, login bonus, present,
		/// friend and so on), but the grouping has no effect on the numbers.
		/// </summary>
		REQ_API_PLAYER_CREATE,
		REQ_API_PLAYER_TRANSFER,
		REQ_API_PLAYER_TRANSFER_FINISH,
		REQ_API_PLAYER_TRANSFER_PSN,
		REQ_API_PLAYER_REGISTER_PASSWORD,
		REQ_API_PLAYER_GET_SYNC,
		REQ_API_PLAYER_GET_ASYNC,
		REQ_API_PLAYER_GET_STATUS,
		REQ_API_PLAYER_INCREMENT_TUTORIAL,
		REQ_API_LOGINBONUS_GAIN,
		REQ_API_LOGINCAMPAIGN_GAIN,
		REQ_API_PRESENT_GET_LIST,
		REQ_API_PRESENT_GET_INFO,
		REQ_API_PRESENT_SEND,
		REQ_API_PRESENT_GAIN,
		REQ_API_PRESENT_RETURN,
		REQ_API_FRIEND_GET_LIST,
		REQ_API_FRIEND_GET_REQUEST_LIST,
		REQ_API_FRIEND_SEND,
		REQ_API_FRIEND_CANCEL,
		REQ_API_FRIEND_ANSWER,
		REQ_API_FRIEND_DISPOSE,
		REQ_API_FRIEND_SEARCH,
		REQ_API_FRIEND_SEARCH_RECOMMENDED,
		REQ_API_FRIEND_CHEER,
		REQ_API_FRIEND_CONSUME_POINT,
		REQ_API_FRIEND_PRESENT_HUNT,
		/// <summary>
		/// Position 31, the first card request. Each entry above adds one, so counting lines from
		/// REQ_API_USER_LOGIN gives any member's value.
		/// </summary>
		REQ_API_CARD_GET_LIST,
		REQ_API_CARD_FUSION,
		REQ_API_CARD_REINCARNAT_PREPARE,
		REQ_API_CARD_REINCARNAT,
		REQ_API_CARD_ABILITY_RESET,
		REQ_API_CARD_SELL,
		REQ_API_CARD_SCRAP,
		REQ_API_CARD_EQUIP,
		REQ_API_DECK_GET_LIST,
		REQ_API_DECK_UPDATE,
		REQ_API_DECK_NAME_UPDATE,
		REQ_API_DECK_DISPOSE,
		REQ_API_DECK_COPY,
		REQ_API_EQUIP_GET_LIST,
		REQ_API_EQUIP_FAVORITE,
		REQ_API_EQUIP_IS_NEW,
		REQ_API_EQUIP_LEVELUP,
		REQ_API_EQUIP_DISPOSE,
		REQ_API_ITEM_GET_LIST,
		REQ_API_ITEM_USE,
		REQ_API_ITEM_CONSUME_GEM_PARAM,
		REQ_API_ITEM_CONSUME_GEM_ABILITY,
		REQ_API_MESSAGE_GET_LIST,
		REQ_API_MESSAGE_SET_READ,
		REQ_API_MESSAGE_SEND,
		REQ_API_MESSAGE_DELETE,
		REQ_API_MESSAGE_SEARCH,
		REQ_API_HUNT_GET_LIST,
		REQ_API_HUNT_START,
		REQ_API_HUNTFEVER_EFFECT,
		REQ_API_HUNT_END,
		REQ_API_HUNT_MOVIE_PLAY,
		REQ_API_HUNT_RETRY_GET,
		REQ_API_HUNT_RETRY_START,
		REQ_API_HUNT_RETRY_CANCEL,
		REQ_API_QUEST_GET_LIST,
		REQ_API_QUEST_READ,
		REQ_API_QUEST_START,
		REQ_API_QUEST_GIVEUP,
		REQ_API_QUEST_GAIN_BONUS,
		REQ_API_COLLECTION_GET_CARDLIST,
		REQ_API_COLLECTION_GET_CARDLIST_ALL,
		REQ_API_NEWS_GET_LIST,
		REQ_API_SERIALNUMBER_GAIN_BONUS,
		REQ_API_INVITE_GAIN_BONUS,
		REQ_API_COMEBACK_GET_FRIENDLIST,
		REQ_API_COMEBACK_SEND_REQUEST,
		REQ_API_COMEBACK_GAIN_BONUS,
		REQ_API_MISSION_GET_LASTINFO,
		REQ_API_MISSION_STEP,
		REQ_API_MISSION_PROCESS,
		REQ_API_MISSION_ENTER,
		REQ_API_COLOSSEUM_GET,
		REQ_API_COLOSSEUM_JOIN,
		REQ_API_COLOSSEUM_SELECT_DECK,
		REQ_API_COLOSSEUM_BATTLE,
		REQ_API_COLOSSEUM_RANKING,
		/// <summary>
		/// The three coin purchase requests differ only by store platform. They are separate
		/// members, so each gets its own number: 88, 89 and 90.
		/// </summary>
		REQ_API_COIN_PURCHASE_IOS,
		REQ_API_COIN_PURCHASE_GOOGLEPLAY,
		REQ_API_COIN_PURCHASE_PSN,
		REQ_API_COIN_CONSUME,
		REQ_API_COIN_GET_COIN_SHOP_LIST,
		REQ_API_RECENT_GET_LIST,
		REQ_API_TRADE_GET_LIST,
		REQ_API_TRADE_GET_INFO,
		REQ_API_TRADE_GAIN,
		REQ_API_TRADE_SET_READ,
		REQ_API_TRADE_SEND,
		REQ_API_TRADE_RESEND,
		REQ_API_TRADE_CANCEL,
		REQ_API_TRADE_REFUSE,
		REQ_API_TRADE_END,
		REQ_API_TRADE_SEARCH,
		REQ_API_CAMPAIGN_GET,
		REQ_API_CAMPAIGN_REGISTER,
		REQ_API_CAMPAIGN_JOIN,
		REQ_API_CAMPAIGN_SET_START_READ,
		REQ_API_CAMPAIGN_SET_CLOSE_READ,
		REQ_API_CAMPAIGN_GET_ACTIVITY_LOG,
		REQ_API_CAMPAIGN_GET_ACTIVITY_LIST,
		REQ_API_CAMPAIGN_GET_QUEST_LIST,
		REQ_API_CAMPAIGN_GET_TEAM,
		REQ_API_CAMPAIGN_GET_MISSION_INFO,
		REQ_API_CAMPAIGN_SET_QUEST_READ,
		REQ_API_CAMPAIGN_SET_COMPLETE_READ,
		REQ_API_CAMPAIGN_SUSPEND_QUEST,
		REQ_API_CAMPAIGN_START_QUEST,
		REQ_API_CAMPAIGN_GAIN_QUEST_REWARD,
		REQ_API_CAMPAIGN_MISSION_STEP,
		REQ_API_CAMPAIGN_MISSION_PROCESS,
		REQ_API_CAMPAIGN_MISSION_ENTER,
		REQ_API_ICON_GET_LIST,
		REQ_API_ICON_SET,
		REQ_API_MEDAL_CONSUME,
		REQ_API_MEDAL_GET_MEDAL_SHOP_LIST,
		/// <summary>
		/// REQ_API_COIN_GET_DEPOSIT_LIST and REQ_API_COIN_BONUS_EVENT sit after the medal requests,
		/// not beside the other coin requests. Moving them next to the coin group would change
		/// their values and those of everything that follows.
		/// </summary>
		REQ_API_COIN_GET_DEPOSIT_LIST,
		REQ_API_COIN_BONUS_EVENT,
		/// <summary>
		/// The multiplay requests take positions 128 to 143. A new request added at the end of the
		/// list leaves all existing values unchanged.
		/// </summary>
		REQ_API_MULTIPLAY_PLAYER_GET_SYNC,
		REQ_API_MULTIPLAY_MAINMENU,
		REQ_API_MULTIPLAY_START,
		REQ_API_MULTIPLAY_RESULT,
		REQ_API_MULTIPLAY_ROOM_SEARCH,
		REQ_API_MULTIPLAY_ROOM_SEARCH_BY_HOST,
		REQ_API_MULTIPLAY_ROOM_SEARCH_RANDOM,
		REQ_API_MULTIPLAY_ROOM_OPEN_CHECK,
		REQ_API_MULTIPLAY_ROOM_OPEN,
		REQ_API_MULTIPLAY_ROOM_CLOSE,
		REQ_API_MULTIPLAY_ROOM_UPDATE_INFO,
		REQ_API_MULTIPLAY_ROOM_JOIN_CHECK,
		REQ_API_MULTIPLAY_ROOM_JOIN_OR_REMOVE,
		REQ_API_MULTIPLAY_ROOM_KEEPALIVE,
		REQ_API_MULTIPLAY_TOKEN_GENERATE,
		/// <summary>
		/// Last member, value 143, so the enum has 144 members. A trailing comma after the last
		/// member is legal C#.
		/// </summary>
		REQ_API_MULTIPLAY_NETWORK_QA,
	};

	///////////////////////////////////////////////////////////////
	// サーバクラスID＋リクエストコマンド定義
	///////////////////////////////////////////////////////////////
	public enum NetCommandWebview {
		/// <summary>
		/// Like NetCommand, members start at 0 with no explicit values. REQ_WEBVIEW_INDEX is 0, and
		/// position alone decides each value.
		/// </summary>
		REQ_WEBVIEW_INDEX,
		/// <summary>
		/// The space before a comma has no effect on the value. Position 1.
		/// </summary>
		REQ_WEBVIEW_OTHERS	,
		REQ_WEBVIEW_HISTORY	,
		REQ_WEBVIEW_INFORMATION	,
		REQ_WEBVIEW_MAINTENANCE	,
		REQ_WEBVIEW_LOGINBONUS,
		REQ_WEBVIEW_SERIALNUMBER_LIST,
		REQ_WEBVIEW_SERIALNUMBER_INFO,
		REQ_WEBVIEW_INVITE,
		REQ_WEBVIEW_INVITE_CARD,
		REQ_WEBVIEW_INVITE_SELECT_SNS,
		REQ_WEBVIEW_INVITE_TWEET,
		/// <summary>
		/// Value 12. The blank line after it does not skip a number.
		/// </summary>
		REQ_WEBVIEW_INVITE_FEED,

		/// <summary>
		/// Value 13, one more than REQ_WEBVIEW_INVITE_FEED, despite the blank line above it.
		/// </summary>
		REQ_WEBVIEW_TRANSFER_REGISTER_PASSWORD,
		/// <summary>
		/// The tabs before the commas are whitespace only. COLOSSEUM is 14 and COLOSSEUM_LEAGUE is
		/// 15.
		/// </summary>
		REQ_WEBVIEW_COLOSSEUM			,
		REQ_WEBVIEW_COLOSSEUM_LEAGUE	,
		REQ_WEBVIEW_CAMPAIGN			,
		REQ_WEBVIEW_REPORT	,
		REQ_WEBVIEW_HELP_TOP	,
		REQ_WEBVIEW_HELP_COLOSSEUM_TOP	,
		REQ_WEBVIEW_HELP	,
		REQ_WEBVIEW_REFERENCE	,
		REQ_WEBVIEW_COPYRIGHT	,
		/// <summary>
		/// The login and callback pages for each social service sit next to each other.
		/// FACEBOOK_LOGIN is 22, FACEBOOK_CALLBACK 23, TWITTER_LOGIN 24 and TWITTER_CALLBACK 25.
		/// </summary>
		REQ_WEBVIEW_FACEBOOK_LOGIN	,
		REQ_WEBVIEW_FACEBOOK_CALLBACK	,
		REQ_WEBVIEW_TWITTER_LOGIN	,
		REQ_WEBVIEW_TWITTER_CALLBACK	,
		/// <summary>
		/// REQ_WEBVIEW_ERROR is 26 and REQ_WEBVIEW_ERROR_MAINTENANCE is 27. They are distinct
		/// members with separate values.
		/// </summary>
		REQ_WEBVIEW_ERROR	,
		REQ_WEBVIEW_ERROR_MAINTENANCE,
		/// <summary>
		/// Last member, value 29, so the enum has 30 members. A new page added here keeps every
		/// existing value.
		/// </summary>
		REQ_WEBVIEW_CENSUS,
	};

	///////////////////////////////////////////////////////////////
	// サーバクラスID＋リクエストコマンド定義
	///////////////////////////////////////////////////////////////
	public enum ServerClassCode {
		/// <summary>
		/// Numbering starts at 1 because of this explicit value, and each later member is one more
		/// than the one before it. So 0, the default of an uninitialized ServerClassCode field,
		/// matches no named member. Enum.IsDefined returns false for 0 and for any number above
		/// 133.
		/// </summary>
		RocLogin = 1,
		RocMaintenance,
		RocMaintenanceEmergency,
		/// <summary>
		/// Value 4 (1 for RocLogin, 2 and 3 for the two maintenance codes). Compare this code with
		/// numbers received from the server by value, so inserting a line above it would change
		/// what a received number means.
		/// </summary>
		RocPlayerSync,
		/// <summary>
		/// Value 5. The sync and async player codes are separate members with adjacent numbers.
		/// </summary>
		RocPlayerAsync,
		RocSignboardImage,
		RocPlayerStatus,
		RocPlayerHp,
		RocPlayerTransfer,
		RocPlayerTutorial,
		RocItemList,
		RocItem,
		RocPresentList,
		RocPresent,
		RocPresentInfo,
		RocPresentEntry,
		RocPresentSend,
		RocPresentGain,
		RocPresentReturn,
		/// <summary>
		/// Value 20. Codes are not grouped by a numeric range per feature, so no feature's codes
		/// can be found by range checks.
		/// </summary>
		RocValueInfo,
		RocFriendList,
		RocFriend,
		RocFriendResult,
		RocFriendCheerResult,
		RocFriendConsumePointResult,
		RocIndexInfo,
		RocPointInfo,
		/// <summary>
		/// Value 28. RocCard comes before RocCardDeckInfo and RocCardList, so list codes do not
		/// always follow their item codes.
		/// </summary>
		RocCard,
		RocCardDeckInfo,
		RocCardList,
		RocCardFusion,
		RocCardAbilityReset,
		RocCardSell,
		RocCardScrap,
		RocCardEquip,
		RocDeckList,
		RocDeck,
		RocDeckName,
		RocEquip,
		RocEquipList,
		RocEquipLevelup,
		RocPlayerSearchList,
		RocPlayerSearch,
		RocMessageList,
		/// <summary>
		/// The tab before the comma does not affect the value, which is 45.
		/// </summary>
		RocMessage	,
		RocMessageResult,
		RocMessageSendResult,
		RocHuntList,
		RocHunt,
		RocHuntTicker,
		RocHuntBanner,
		RocHuntHuntlog,
		RocHuntCard,
		RocHuntStart,
		RocHuntEnd,
		RocHuntQuest,
		RocQuestList,
		RocQuest,
		RocQuestGainBonus,
		RocCollectionCardlist,
		RocCollectionCard,
		RocNewsList,
		RocNews,
		/// <summary>
		/// The mission codes run from 64 (RocMission) to 69 (RocMissionBattle) in the order
		/// written.
		/// </summary>
		RocMission,
		RocMissionHexinfo,
		RocMissionHex,
		RocMissionRoom,
		RocMissionStep,
		RocMissionBattle,
		RocRecentList,
		RocRecent,
		RocBattle,
		RocBattleLog,
		/// <summary>
		/// The colosseum codes run from 74 to 83 in this order.
		/// </summary>
		RocColosseum,
		RocColosseumLeague,
		RocColosseumRivalList,
		RocColosseumRival,
		RocColosseumRivalCard,
		RocColosseumBattle,
		RocColosseumSession,
		RocColosseumPoint,
		RocColosseumRanking,
		RocColosseumRankingList,
		RocTradeList,
		RocTrade,
		RocTradeInfo,
		RocTradeEntry,
		RocTradeResult,
		RocOtherPlayerList,
		RocOtherPlayer,
		RocCampaign,
		RocCampaignQuestList,
		RocCampaignQuest,
		RocCampaignActivityList,
		RocCampaignActivity,
		RocCampaignTeam,
		RocCampaignTeamMember,
		RocIconList,
		RocIcon,
		/// <summary>
		/// Value 100. The codes added from here on come after the earlier groups rather than beside
		/// related codes. For example, RocHuntMultiticketCardswap is 109, far from the other hunt
		/// codes.
		/// </summary>
		RocCasinoDrum,
		RocPlayernameRecommend,
		RocCoinShopList,
		RocCoinShop,
		RocMedalShopList,
		RocMedalShop,
		RocCoinDepositList,
		RocCoinDeposit,
		RocMoviePlay,
		/// <summary>
		/// Value 109. It sits with the later hunt and coin event codes, not with RocHunt at 49, so
		/// its number depends on everything above it.
		/// </summary>
		RocHuntMultiticketCardswap,
		RocHuntfeverStart,
		RocHuntfeverEffect,
		RocCoinBonusEvent,
		RocCoinBonusEventCoin,
		RocCoinBonusEventItem,
		RocHuntPlayLimit,
		RocHuntRetryGet,
		/// <summary>
		/// RocPlayerAmmunition is 117, away from the other player codes such as RocPlayerHp at 8.
		/// </summary>
		RocPlayerAmmunition,
		/// <summary>
		/// The multiplay codes run from 118 (RocMultiplayPlayerSync) to 133
		/// (RocMultiplayTokenGenerate).
		/// </summary>
		RocMultiplayPlayerSync,
		RocMultiplayMainmenu,
		RocMultiplayOperationMenu,
		RocMultiplayStart,
		RocMultiplayWave,
		RocMultiplayEnemy,
		RocMultiplayReward,
		RocMultiplayResult,
		RocMultiplayResultReward,
		RocMultiplayResultPlayer,
		RocMultiplayRoomResult,
		RocMultiplayRoomList,
		RocMultiplayRoom,
		/// <summary>
		/// RocMultiplayRoomPhotonList and RocMultiplayRoomPhoton are 131 and 132. They follow the
		/// plain room codes and are separate members.
		/// </summary>
		RocMultiplayRoomPhotonList,
		RocMultiplayRoomPhoton,
		/// <summary>
		/// Last member, value 133. The highest code equals the member count because numbering
		/// starts at 1. A new code appended here keeps all existing values.
		/// </summary>
		RocMultiplayTokenGenerate,
	};
}
