using UnityEngine;

/// <summary>
/// カード情報の定義
/// </summary>
public class CardDefine
{
	/// <summary>
	/// Used as the unique ID for cards the player does not own, such as trade list cards.
	/// </summary>
	public const int CARD_INVALID      = -1;       //!< 無効
	/// <summary>
	/// CardAbilityInfo.AddSlot uses the literal 3 for this same cap.
	/// </summary>
	public const int HOLD_ABILITY_MAX  =  3;       //!< 取得能力数
	public const int DECK_CARD_MAX     = 70;       //!< 1デッキあたりのカード最大所持数

	public const int LV_VALUE_MIN = 1;
	public const int LV_VALUE_MAX = 99;
	public const int EXP_VALUE_MIN = 100;

	public const int HP_VALUE_MIN = 1;			//!< HP最低値
	public const int HP_VALUE_MAX = 99999;		//!< HP最大値

	public const int MP_VALUE_MIN = 1;			//!< SP最低値
	public const int MP_VALUE_MAX = 99999;		//!< SP最大値

	public const int ATK_VALUE_MAX = 99999,     //!< 攻撃力最大値
					 ATK_ASSIST_MIN = 50,		//！叩き割レベル最小
					 ATK_ASSIST_MAX = 50;		//！叩き割レベル最大
	
	public const int DEF_VALUE_MAX = 99999,		//!< 防御力最大値
					 DEF_ASSIST_MIN = -50,		//！叩き割レベル最小
					 DEF_ASSIST_MAX = 50;		//！叩き割レベル最大
	
	public const int SPD_VALUE_MAX = 99999,     //!< 素早さ最大値
					 SPD_ASSIST_MIN = -50,		//！叩き割レベル最小
					 SPD_ASSIST_MAX = 50;		//！叩き割レベル最大

	public const int INT_VALUE_MAX = 99999,     //!< 知性最大値
					 INT_ASSIST_MIN = -50,		//！叩き割レベル最小
					 INT_ASSIST_MAX = 50;		//！叩き割レベル最大

	public const int BATTLE_SPEED_GAUGE_MAX = 6000;	//!< バトル速度ゲージ最大値
	public const int BATTLE_SPEED_GAUGE_MIN = 0;	//!< バトル速度ゲージ最小値
	
	/// <summary>
	/// 能力種別
	/// </summary>
	public enum EStatus
	{
		eHP,					//!< HP
		eMP,					//!< SP
		eAtk,					//!< 攻撃力
		eDef,					//!< 防御力
		eSpd,					//!< 素早さ
		eInt,					//!< 知性
		
		/// <summary>
		/// eMax counts the stats and is not itself a stat.
		/// </summary>
		eMax					//!< 能力数
	}
	

	/// <summary>
	/// 基本性格
	/// </summary>
	/// <remarks>
	/// 性格にあわせて能力が変化する。
	/// </remarks>
	public enum EPersonality
	{
		eCool = 0,	//!< クール
		eChaos = 1,	//!< カオス
		eSexy = 2,	//!< セクシー
		
		ePowerful = 3,	//!< パワフル
		eBrave = 4,		//!< 勇敢
		eHaste = 5,		//!< せっかち
		
		eIntellectual = 6,	//!< インテリ
		eAce = 7,		//!< エース
		eWild = 8,		//!< ワイルド
		eVirgin = 9,	//!< うぶ

		eBerserk = 10,	//!< バーサーク
		eHero = 11,		//!< ヒーロー
		eSonic = 12, 	//!< ソニック
		eWise = 13,		//!< ワイズ
		
		/// <summary>
		/// CardInfo.Init also uses eMax as the value for "no trade personality".
		/// </summary>
		eMax = 14,		//!< 性格最大数
	};

	/// <summary>
	/// 希少階級
	/// </summary>
	public enum ERank
	{
		eRank1 = 0, //!< ★
		eRank2 = 1, //!< ★★
		eRank3 = 2, //!< ★★★
		eRank4 = 3, //!< ★★★★
		eRank5 = 4, //!< ★★★★★

		eRankMax,

		eRankNone = -1,		//!< ランクなし
		eNRank = eRank1,	//!< N (★)
		eRRank = eRank2,	//!< R (★★)
	}

	/// <summary>
	/// シルエットタイプ
	/// </summary>
	public enum ESilhouette
	{
		eHuman,		//!< 人
		eWoman,		//!< オンナ
		eGiant,		//!< ジャイアント
		eVariety,	//!< 変幻自在
		eBird,		//!< トリっぽい
		eBeast,		//!< 野獣的な
		eSlime,		//!< ボヨンボヨン
		eHalfBody,	//!< 下半身のみ
		eMan = eHuman,	//!< 人 (male human, same as eHuman)
		
		eMax		//!< タイプ数
	}

	/// <summary>
	/// 特殊タイプ
	/// </summary>
	public enum ESpecial
	{
		eNone = 0,		//!< なし
		/// <summary>
		/// These labels describe the special types; this file does not read them.
		/// </summary>
		eMiddle = 1,	//!< +の上限が少し伸びる
		eStrong = 2,	//!< +の上限が大幅に伸びる
		eMightiy = 3,	//!< +の上限が非常に伸びる
		eOther = 4,		//!< 他特殊
	}

	/// <summary>
	/// 性格表示
	/// </summary>
	public static string GetPersonality(int idx)
	{
		return GetPersonality((CardDefine.EPersonality)idx );
	}

	public static string GetPersonality(CardDefine.EPersonality personal)
	{
		// Only personalities up to eAce have display names; eWild through eWise and out-of-range
		// values show as empty.
		if(personal>CardDefine.EPersonality.eAce ||personal<0)
		{
			return string.Empty;
		}

		return LocalizeName.CardPersonal(personal);
	}

	public static string DefaultAbilityTxt
	{
		get
		{
			return "[A0A0A0]" + Localization.Localize("ABILITY_NAME_3ffffffffff");
		}
	}
}
