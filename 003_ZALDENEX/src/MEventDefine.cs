/// <summary>
/// Holds reward and rubble constants for mission events and turns a reward kind, count, template id
/// and over-limit flag into localized text. RewardRubbleKey maps a rubble reward type onto a
/// present type, and RewardTreasureText takes the same fields from a BattleReward; both end in
/// getTresureTextViaPresentType, which picks a localization key and, in the over-limit case,
/// formats it with the reward's localized name. Unknown types give an empty string at either level.
/// </summary>
public class MEventDefine
{
	public const int REWARD_BOMB_GOLD = 10;			//!< エリア報酬: ゴールド
	public const int REWARD_BOMB_COLOSSEUM = 1;	//!< エリア報酬: コロ専用ゴールド
	public const int REWARD_BOMB_HUNT = 1;			//!< エリア報酬: ハント専用ゴールド

	public const int	NEVENT_RUBBLE_HP_MIN	= 0;		//!< 残骸HPの最低
	public const int	NEVENT_RUBBLE_HP_MAX	= 100;	//!< 残骸HPの最大
	public const int	NEVENT_RUBBLE_DMG_NUM	= 1;		//!< 残骸ダメージ

	public enum ENormalBombReward
	{
		eGold			= 0,
		eColosseum,	//!< コロ専用
		eHunt,			//!< ハント専用

		/// <summary>
		/// eMax aliases eHunt and eMin aliases eGold, so the values run from 0 to 2.
		/// </summary>
		eMax	= eHunt,
		eMin	= 0,
	}
	public enum ENormalRubbleReward
	{
		eColosseum		= 0,	//!< コロ専用
		eHunt,					//!< ハント専用
		eGold5,					//!< ゴールド小
		eGold50,				//!< ゴールド中
		eGold100,				//!< ゴールド大

		/// <summary>
		/// eMax aliases eGold100 and eMin aliases eColosseum, so the values run from 0 to 4.
		/// </summary>
		eMax			= eGold100,
		eMin			= 0,
	}

	public static string RewardRubbleKey( int type, int num, ulong templateId, bool isOver )
	{
		switch ( (MissionDefine.ERubbleReward)type )
		{
		// Several rubble types share a present type: medicine and item both map to the item type,
		// and free and normal hunt tickets both map to the hunting pass; templateId is cast from
		// ulong to int on every branch.
		case MissionDefine.ERubbleReward.eCard:	return getTresureTextViaPresentType( (int)_ZALDENEXPresentType.ePRESENT_TYPE_CARD, num, (int)templateId, isOver );
		case MissionDefine.ERubbleReward.eEquip:		return getTresureTextViaPresentType( (int)_ZALDENEXPresentType.ePRESENT_TYPE_EQUIP, num, (int)templateId, isOver );
		case MissionDefine.ERubbleReward.eMedicine:		return getTresureTextViaPresentType( (int)_ZALDENEXPresentType.ePRESENT_TYPE_ITEM, num, (int)templateId, isOver );
		case MissionDefine.ERubbleReward.eItem:			return getTresureTextViaPresentType( (int)_ZALDENEXPresentType.ePRESENT_TYPE_ITEM, num, (int)templateId, isOver );
		case MissionDefine.ERubbleReward.eColosseumTicket:	return getTresureTextViaPresentType( (int)_ZALDENEXPresentType.ePRESENT_TYPE_COUPON, num, (int)templateId, isOver );
		case MissionDefine.ERubbleReward.eFreeHuntTicket:  return getTresureTextViaPresentType(    (int)_ZALDENEXPresentType.ePRESENT_TYPE_HUNTING_PASS, num, (int)templateId, isOver );
		case MissionDefine.ERubbleReward.eNormalHuntTicket:  return getTresureTextViaPresentType(    (int)_ZALDENEXPresentType.ePRESENT_TYPE_HUNTING_PASS, num, (int)templateId, isOver );
		case MissionDefine.ERubbleReward.eSpecialHuntTicket: return getTresureTextViaPresentType( (int)_ZALDENEXPresentType.ePRESENT_TYPE_BOOSTER_PASS, num, (int)templateId, isOver );
		case MissionDefine.ERubbleReward.eGP:			return getTresureTextViaPresentType( (int)_ZALDENEXPresentType.ePRESENT_TYPE_GEM, num, (int)templateId, isOver );
		case MissionDefine.ERubbleReward.eCoin:			return getTresureTextViaPresentType( (int)_ZALDENEXPresentType.ePRESENT_EVENTHUNT2_TICKET, num, (int)templateId, isOver );
		case MissionDefine.ERubbleReward.eMedal:		return getTresureTextViaPresentType( (int)_ZALDENEXPresentType.ePRESENT_AMMUNITION_PACK, num, (int)templateId, isOver );
		default:
			break;
		}

		// Any type not listed, including a value outside the enum, gives an empty string.
		return string.Empty;
	}
	
	/// <summary>
	/// 報酬の文字を取得
	/// </summary>
	/// <param name="value">Value.</param>
	public static string RewardTreasureText( BattleReward reward )
	{
		return getTresureTextViaPresentType( reward.Type, reward.Value, (int)reward.TemplateId, reward.IsOver );
	}

	/// <summary>
	/// 宝箱テキスト
	/// </summary>
	/// <returns>The tresure text via present type.</returns>
	/// <param name="type">Type.</param>
	/// <param name="value">Value.</param>
	private static string getTresureTextViaPresentType( int type, int value, int templateId, bool isOver )
	{
		// A count above 1 appends S to the key, selecting a plural key: value 3 with the GP type
		// gives the _09 key plus S, while 1 or 0 keeps the bare key.
		string s_str = ( value > 1 ) ? "S" : string.Empty;
		string str = string.Empty;
		string name = string.Empty;
		switch( (_ZALDENEXPresentType)type ){
		case _ZALDENEXPresentType.ePRESENT_TYPE_CARD:	// カード
			// Cards and equipment share one key with no plural suffix and leave name empty.
			str = "MISSION_EVENTTYPE_DEBRIS_MESSAGE_03";
			break;

		case _ZALDENEXPresentType.ePRESENT_TYPE_EQUIP:	// 装備
			str = "MISSION_EVENTTYPE_DEBRIS_MESSAGE_03";
			break;

		case _ZALDENEXPresentType.ePRESENT_TYPE_ITEM:
		{
			// Items split three ways, medicine, list entries whose type is 8, and all others; each
			// takes the plural suffix, and name always comes from ItemName.
			if ( ItemInfo.IsMedicine( templateId ) ) {
				str = "MISSION_EVENTTYPE_DEBRIS_MESSAGE_04" + s_str;
			} else {
				ZALDENEX.Net.Tm_item_list item = ZALDENEXApp.SharedInstance.ParamManager.GetTmItemList( templateId );
				if ( item.type == 8 ) {
					str = "MISSION_EVENTTYPE_DEBRIS_MESSAGE_10" + s_str;
				} else {
					str = "MISSION_EVENTTYPE_DEBRIS_MESSAGE_05" + s_str;
				}
			}
			name = LocalizeName.ItemName( templateId );
		}
		break;

		case _ZALDENEXPresentType.ePRESENT_TYPE_GEM:	// GP
			str = "MISSION_EVENTTYPE_DEBRIS_MESSAGE_09" + s_str;
			name = LocalizeName.Money();
			break;

		case _ZALDENEXPresentType.ePRESENT_TYPE_HUNTING_PASS:	// ハントチケット
			str = "MISSION_EVENTTYPE_DEBRIS_MESSAGE_07" + s_str;
			name = LocalizeName.HuntTicketN();
			break;

		case _ZALDENEXPresentType.ePRESENT_TYPE_BOOSTER_PASS:	// ハントチケット(特殊)
			str = "MISSION_EVENTTYPE_DEBRIS_MESSAGE_08" + s_str;
			name = LocalizeName.HuntTicketSP();
			break;

		case _ZALDENEXPresentType.ePRESENT_TYPE_COUPON:	// コロチケット
			str = "MISSION_EVENTTYPE_DEBRIS_MESSAGE_06" + s_str;
			name = LocalizeName.ColosseumTicket();
			break;
		case _ZALDENEXPresentType.ePRESENT_EVENTHUNT2_TICKET:	// ハントチケット
			str = "MISSION_EVENTTYPE_DEBRIS_MESSAGE_11" + s_str;
			name = LocalizeName.Coin();
			break;
		case _ZALDENEXPresentType.ePRESENT_AMMUNITION_PACK:	// 弾薬箱
			str = "MISSION_EVENTTYPE_DEBRIS_MESSAGE_12" + s_str;
			name = LocalizeName.Medal();
			break;


		default:
			return string.Empty;

		}

		// Over the limit, the chosen key is replaced by the Max key; with a name it is formatted
		// with that name, while card and equipment, whose name is empty, localize the Max key with
		// no argument.
		if ( isOver ) {
			str = "MISSION_EVENTTYPE_DEBRIS_MESSAGE_Max";
			if ( name.Length > 0 ) {
				return Localization.Localize( str, new object[] { name } );
			}
		}

		return Localization.Localize( str );
	}
}
