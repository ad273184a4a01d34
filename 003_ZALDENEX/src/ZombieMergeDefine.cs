/*
 * Shared constants and mode enums for the card merge screens, plus two helpers that turn a card
 * sort order or a sort attribute into localized label text. Each helper maps its enum value to a
 * localization key and returns what Localization.Localize gives for that key.
 */
using UnityEngine;
using ZALDENEX.Net;

public class ZombieMergeDefine
{
	/// <summary>
	/// 4*4 gives a limit of 16 selected cards.
	/// </summary>
	public const int	CARD_SELECT_MAX = (4*4);	// カード選択最大値
	public const int	CARD_SELECT_INVALID = -1;	// 選択不正値
	public const int	CARD_ICON_MAX = 10;			// 表示するアイコンの合計数(表示しない場合もあり)
	public const int	CARD_LEVEL_MAX_R5 = 60;		
	public const int	CARD_LEVEL_MAX_R4_UNDER = 55;		
	public const int	CARD_LEVEL_TRANSFER_R4 = 5;
	public const int	CARD_LEVEL_TRANSFER_R5 = 10;
	public const int	COST_TRANSFER = 5000;

	/// <summary>
	/// As a .NET custom numeric format string, it pads to at least two digits, so 7 becomes "07"
	/// and 123 stays "123".
	/// </summary>
	public const string	CARD_NUMBER_FORMAT = "00";

	public const float	FADE_IN_TIME = 1f;			// フェードイン秒数
	public const float	FADE_OUT_TIME = 1f;			// フェードアウト秒数
	/// <summary>
	/// Unlike the fade times, this is a static field rather than a const, so it can be changed at
	/// runtime.
	/// </summary>
	public static float DURATION_TIME = 1.0f;

	/// <summary>
	/// eMax equals 6, the number of real modes before it.
	/// </summary>
	public enum EMode{
		eMerge = 0,
		eDeck,
		eSell,
		eGear,
		eScrap,
		eZukan,
		eMax,
	};

	/// <summary>
	/// The entries count up from 0, so eMax equals 12, the number of sub-modes before it.
	/// </summary>
	public enum ESubMode{
		eSelectMerge = 0,					// 素材選択	:マージ
		eSelectReDeath,						// 素材選択	:輪廻
		eSelectEmpower,						// 素材選択	:進化
		eSelectSacrifice_Single,			// 素材選択	:生贄単体選択
		eSelectSacrifice_Multi,				// 素材選択	:生贄複数選択
		eSelectSacrificeReDeath_Single,		// 素材選択　:生贄＋輪廻,単体選択
		eSelectSacrificeReDeath_Multi,		// 素材選択　:生贄＋輪廻,複数選択
		eAbirityReset,		// アビリティリセット
		eMergeConfirm,					// マージ確認
		eReDeathConfirm,				// 輪廻確認
		eMergeResult,					// マージ結果
		eReturn,
		eMax,
	};

	/// <summary>
	/// ZombieMergeInfo keeps eNone until one of its Init calls sets eMerge.
	/// </summary>
	public enum EType{
		eNone = -1,
		eMerge = 0,	// マージタイプ
		eReDeath,   // 輪廻タイプ
	};

	// カードソート名作成
	public static string	SortParamName( CardSort.ESortOrder order )
	{
		string sortName = string.Empty;
		// Any order not listed leaves sortName as string.Empty, which is then passed to Localize.
		switch( order ){
			case CardSort.ESortOrder.eRare_Hi:		sortName = "TEX_PARAM_SORT_S_00";	break;
			case CardSort.ESortOrder.eRare_Low:		sortName = "TEX_PARAM_SORT_S_01";	break;
			case CardSort.ESortOrder.eGet_New:		sortName = "TEX_PARAM_SORT_S_02";	break;
			case CardSort.ESortOrder.eGet_Old:		sortName = "TEX_PARAM_SORT_S_03";	break;
			case CardSort.ESortOrder.eLevel_Hi:		sortName = "TEX_PARAM_SORT_S_04";	break;
			case CardSort.ESortOrder.eLevel_Low:	sortName = "TEX_PARAM_SORT_S_05";	break;
			case CardSort.ESortOrder.eHp_Hi:		sortName = "TEX_PARAM_SORT_S_06";	break;
			case CardSort.ESortOrder.eHp_Low:		sortName = "TEX_PARAM_SORT_S_07";	break;
			case CardSort.ESortOrder.eAtk_Hi:		sortName = "TEX_PARAM_SORT_S_08";	break;
			case CardSort.ESortOrder.eAtk_Low:		sortName = "TEX_PARAM_SORT_S_09";	break;
			case CardSort.ESortOrder.eDef_Hi:		sortName = "TEX_PARAM_SORT_S_10";	break;
			case CardSort.ESortOrder.eDef_Low:		sortName = "TEX_PARAM_SORT_S_11";	break;
		}
		return Localization.Localize(sortName);
	}

	// 属性ソート名作成
	public static string	SortAttrName( CardSort.ESortAttr attr )
	{
		string sortName = string.Empty;
		// The key suffixes do not follow enum order, so each attribute needs its own explicit
		// case.
		switch( attr ){
			case CardSort.ESortAttr.eAll:		sortName = "TEX_DEADMAN_SORT_AT_22";	break;
			case CardSort.ESortAttr.eFire:		sortName = "TEX_DEADMAN_SORT_AT_04";	break;
			case CardSort.ESortAttr.eWater:		sortName = "TEX_DEADMAN_SORT_AT_08";	break;
			case CardSort.ESortAttr.eSoil:		sortName = "TEX_DEADMAN_SORT_AT_16";	break;
			case CardSort.ESortAttr.eThunder:	sortName = "TEX_DEADMAN_SORT_AT_14";	break;
			case CardSort.ESortAttr.eWind:		sortName = "TEX_DEADMAN_SORT_AT_12";	break;
			case CardSort.ESortAttr.ePoison:	sortName = "TEX_DEADMAN_SORT_AT_18";	break;
			case CardSort.ESortAttr.eUndead:	sortName = "TEX_DEADMAN_SORT_AT_06";	break;
			case CardSort.ESortAttr.eMachine:	sortName = "TEX_DEADMAN_SORT_AT_10";	break;
			case CardSort.ESortAttr.eNaught:    sortName = "TEX_DEADMAN_SORT_AT_20";	break;
		}
		return Localization.Localize(sortName);
	}
}
