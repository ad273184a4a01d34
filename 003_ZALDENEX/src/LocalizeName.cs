/*
 * Builds localization keys from game identifiers and resolves them through Localization.Localize,
 * so display text is fetched from one place. Most methods join a fixed prefix with an id written
 * as eight lowercase hex digits or a two-digit decimal index. A few read master data from
 * ZALDENEXApp.SharedInstance.ParamManager first. Some try several keys in turn, treating a result
 * equal to its key as a missing translation, or return a placeholder when nothing is found. A few
 * return the unlocalized key itself for callers that localize later.
 */
using ZALDENEX.Net;
using System;

/// <summary>
/// ロケライズキーの定義元
/// ローカライズした文字列を取得するときはこのクラスからとる
/// </summary>
public class LocalizeName
{
	/// <summary>
	/// Picks the singular key only when val is exactly 1, so 0 and negative counts use the plural
	/// key. With isArg, val is passed as a format argument. A translation that differs from its key
	/// and contains val's digits is returned as is. Otherwise val is prefixed, e.g. val 3 with text
	/// lacking "3" gives "3" plus that text. Without isArg, only the key's text is returned and the
	/// number is not shown.
	/// </summary>
	public static string Quantity(int val, string single, string multiply, bool isArg = true)
	{
		string key = ((val != 1) ? multiply : single);
		if (isArg)
		{
			string localized = Localization.Localize(key, val);
			if (localized != key && localized.IndexOf(val.ToString()) != -1)
			{
				return localized;
			}
			return val + localized;
		}
		return Localization.Localize(key);
	}

	public static string AbilityName(int templateId)
	{
		// The x8 format pads to eight lowercase hex digits, e.g. 0x1A2B gives
		// ABILITY_NAME_00001a2b. A negative id prints its two's complement, so -1 gives ffffffff.
		return Localization.Localize("ABILITY_NAME_" + templateId.ToString("x8"));
	}

	public static string AbilityInfo(int templateId)
	{
		return Localization.Localize("ABILITY_INFO_" + templateId.ToString("x8"));
	}

	public static string AccessPresentTitle(int sendType)
	{
		// The fixed 0500 is followed by at least four hex digits, e.g. sendType 3 gives
		// ACCESS_MAIL_TITLE_05000003. Values above 0xFFFF add digits because x4 only sets a
		// minimum width.
		return Localization.Localize("ACCESS_MAIL_TITLE_0500" + sendType.ToString("x4"));
	}

	public static string AccessPresentText(int sendType)
	{
		return Localization.Localize("ACCESS_MAIL_INFO_0500" + sendType.ToString("x4"));
	}

	public static string AttributeName(GameDefine.EAttr attr)
	{
		// The enum's integer value is zero-padded to two digits, e.g. 7 becomes 07. Values of 100
		// or more print three digits.
		return Localization.Localize("CARD_PARAM_ATTR_" + ((int)attr).ToString("00"));
	}

	public static string AvatarIconName(int templateId)
	{
		// The avatar's name is localized first and then passed as the argument of the shared
		// reward-icon text.
		return Localization.Localize("COMMON_QUEST_REWARD_ICON", LocalizeName.AvatarName(templateId));
	}

	public static string AvatarName(int templateId)
	{
		return Localization.Localize("ICON_NAME_" + templateId.ToString("x8"));
	}

	public static string AvatarIconInfo(int templateId)
	{
		return Localization.Localize("ICON_INFO_" + templateId.ToString("x8"));
	}

	public static string CampaignHeadLine(int templateId)
	{
		return Localization.Localize("CAMPAIGN_HEADLINE_" + templateId.ToString("x8"));
	}

	public static string ColosseumTemplateUserName(ZALDENEX.Net.Tm_colosseum_rival_list rival)
	{
		int index = 0;
		// Flattens league and rival into one index, e.g. league 2 and rival 3 give 13 and key
		// COLISEUM_TEMP_NAME_13. Distinct pairs give distinct keys only while rival_index stays
		// within 0 to 4.
		index = rival.league_index * 5 + rival.rival_index;
		return Localization.Localize("COLISEUM_TEMP_NAME_" + index.ToString("00"));
	}

	public static string ColosseumNPCUserName(ZALDENEX.Net.Tm_colosseum_npc_npc_list rival)
	{
		// npc_name is padded to six decimal digits, e.g. 42 becomes 000042.
		return Localization.Localize("COLISEUM_NPC_NAME_" + rival.npc_name.ToString("000000"));
	}

	public static string ColosseumName(int colosseumId)
	{
		return Localization.Localize("COLISEUM_NAME_" + colosseumId.ToString("x8"));
	}

	public static string ColosseumLeagueName(int nameIndex)
	{
		return Localization.Localize("COLISEUM_LEAGUE_" + nameIndex.ToString("00"));
	}

	public static string ColosseumLeagueName(int colosseumId, int leagueIdx, bool isAssert = true)
	{
		// isAssert is passed through to the lookup. A null row yields the "-" placeholder rather
		// than a failed access.
		ZALDENEX.Net.Tm_colosseum_league_list tmColosseumLeague = ZALDENEXApp.SharedInstance.ParamManager.GetTmColosseumLeague(colosseumId, leagueIdx, isAssert);
		if (tmColosseumLeague == null)
		{
			return "-";
		}
		return LocalizeName.ColosseumLeagueName(tmColosseumLeague.name_index);
	}

	public static string ColosseumLeagueQualification(int templateId, int nameIndex)
	{
		// Combines a hex template id with a two-digit league index, e.g.
		// COLOSSEUM_QUALIFICATION_0000000a_02.
		return Localization.Localize("COLOSSEUM_QUALIFICATION_" + templateId.ToString("x8") + "_" + nameIndex.ToString("00"));
	}

	public static string ColossumEventMessageKey(int templateId)
	{
		// Returns the key without localizing it, like CampaignEventMessageKey.
		return "RECENT_INFO_COLOSSEUM_MESSAGE_" + templateId.ToString("x8");
	}

	public static string CardEncountArea(int encountArea)
	{
		return Localization.Localize("CARD_ENCOUNT_" + encountArea.ToString("x8"));
	}

	public static string CardName(int templateId)
	{
		return Localization.Localize("CARD_NAME_" + templateId.ToString("x8"));
	}

	public static string CardInfo(int templateId)
	{
		return Localization.Localize("CARD_INFO_" + templateId.ToString("x8"));
	}

	public static string CardPersonal(CardDefine.EPersonality personal)
	{
		return Localization.Localize("CARD_PARAM_PERSONAL_" + ((int)personal).ToString("00"));
	}

	public static string CardBattleTolerance(ZALDENEX.Net.ServerDefine cardAttr)
	{
		return Localization.Localize("COMMON_CARD_TOLERANCE_" + ((int)cardAttr).ToString("00"));
	}

	public static string CampaignQuestTitle(int templateId)
	{
		return Localization.Localize("CAMPAIGN_MESSAGE_TITLE_" + templateId.ToString("x8"));
	}

	public static string CampaignClientMessage(int templateId)
	{
		return Localization.Localize("CAMPAIGN_CLIENT_MESSAGE_" + templateId.ToString("x8"));
	}

	public static string CampaignSummary(int templateId)
	{
		return Localization.Localize("CAMPAIGN_SUMMARY_" + templateId.ToString("x8"));
	}

	public static string CampaignEventMessageKey(int templateId)
	{
		return "RECENT_INFO_CAMPAIGN_MESSAGE_" + templateId.ToString("x8");
	}

	public static string HuntFieldName(int templateId)
	{
		return Localization.Localize("HUNT_FIELD_NAME_" + templateId.ToString("x8"));
	}

	public static string HuntFieldNickname(int templateId)
	{
		// Uses the same key as HuntFieldName with an _S suffix appended.
		return Localization.Localize("HUNT_FIELD_NAME_" + templateId.ToString("x8") + "_S");
	}

	public static string ItemName(int templateId)
	{
		return Localization.Localize("ITEM_NAME_" + templateId.ToString("x8"));
	}

	public static string ItemInfo(int templateId)
	{
		return Localization.Localize("ITEM_INFO_" + templateId.ToString("x8"));
	}

	public static string EquipName(int templateId)
	{
		return Localization.Localize("EQUIP_NAME_" + templateId.ToString("x8"));
	}

	public static string EquipInfo(int templateId)
	{
		return Localization.Localize("EQUIP_INFO_" + templateId.ToString("x8"));
	}

	public static string InviteEventName(int templateId)
	{
		return Localization.Localize("INVITE_EVENT_NAME_" + templateId.ToString("x8"));
	}

	public static string SerialEventName(int templateId)
	{
		return Localization.Localize("SERIAL_EVENT_NAME_" + templateId.ToString("x8"));
	}

	public static string ComeBackBounusName(int templateId)
	{
		return Localization.Localize("COMEBACK_BOUNUS_NAME_" + templateId.ToString("x8"));
	}

	/// <summary>
	/// Tries three keys in order. First the enemy's own campaign or mission key, then a key for the
	/// map type, e.g. mapType 4 gives MISSION_ENEMY_NAME_USUAL_04, then the plain generic name. At
	/// each step a result identical to its key counts as untranslated.
	/// </summary>
	public static string EncountEnemyName(int enemyId, bool isCampaign, int mapType)
	{
		string key = string.Empty;
		string name = string.Empty;
		if (isCampaign)
		{
			// The key is fetched separately so it can be compared with the localized text below.
			key = LocalizeName.CampaignEnemyName(enemyId, true);
			name = LocalizeName.CampaignEnemyName(enemyId);
		}
		else
		{
			key = LocalizeName.MissionEnemyName(enemyId, true);
			name = LocalizeName.MissionEnemyName(enemyId);
		}
		// A nonzero comparison means the lookup returned text different from the key, so a
		// translation exists.
		if (key.CompareTo(name) != 0)
		{
			return name;
		}
		key = "MISSION_ENEMY_NAME_USUAL_" + mapType.ToString("00");
		name = Localization.Localize(key);
		if (key.CompareTo(name) != 0)
		{
			return name;
		}
		// The last fallback is returned even if it is itself untranslated.
		return Localization.Localize("MISSION_ENEMY_NAME_USUAL");
	}

	/// <summary>
	/// With getKey set, the key is returned without any lookup. EncountEnemyName uses this to
	/// detect a missing translation.
	/// </summary>
	public static string CampaignEnemyName(int mission_enemy_id, bool getKey = false)
	{
		string key = "CAMPAIGN_ENEMY_NAME_" + mission_enemy_id.ToString("x8");
		if (getKey)
		{
			return key;
		}
		return Localization.Localize(key);
	}

	public static string MissionEnemyName(int mission_enemy_id, bool getKey = false)
	{
		string key = "MISSION_ENEMY_NAME_" + mission_enemy_id.ToString("x8");
		if (getKey)
		{
			return key;
		}
		return Localization.Localize(key);
	}

	//クエスト
	//name
	public static string QuestTitle(int templateId)
	{
		return Localization.Localize("QUEST_MESSAGE_TITLE_" + templateId.ToString("x8"));
	}

	public static string QuestIcon(bool isMission, QuestDefine.EQuestCategory category)
	{
		if (isMission)
		{
			// Mission quests use icon set 01 and others set 00, each followed by the category's
			// two-digit value.
			return Localization.Localize("TEX_QUEST_ICON_01_" + ((int)category).ToString("00"));
		}
		return Localization.Localize("TEX_QUEST_ICON_00_" + ((int)category).ToString("00"));
	}

	//client message
	public static string QuestClientMessage(int templateId)
	{
		return Localization.Localize("QUEST_CLIENT_MESSAGE_" + templateId.ToString("x8"));
	}

	//summary
	public static string QuestSummary(int templateId)
	{
		return Localization.Localize("QUEST_SUMMARY_" + templateId.ToString("x8"));
	}

	//local name
	public static string QuestFieldName(int templateId, bool isCampaign = false)
	{
		// The master-table row's name field is itself a localization key. It is read from the
		// mission or the campaign table depending on isCampaign.
		if (!isCampaign)
		{
			ZALDENEX.Net.Tm_mission_name_list tmMissionNameList = ZALDENEXApp.SharedInstance.ParamManager.GetTmMissionNameList(templateId);
			if (tmMissionNameList != null)
			{
				return Localization.Localize(tmMissionNameList.name);
			}
		}
		else
		{
			ZALDENEX.Net.Tm_campaign_mission_name_list tmCampaignMissionNameList = ZALDENEXApp.SharedInstance.ParamManager.GetTmCampaignMissionNameList(templateId);
			if (tmCampaignMissionNameList != null)
			{
				return Localization.Localize(tmCampaignMissionNameList.name);
			}
		}
		// Returned as literal text, not localized, when the table has no row for templateId.
		return "unknown field";
	}

	//normaイベント名
	public static string QuestNormaEvent(int questId, bool isCampaign)
	{
		return Localization.Localize("NORMA_EVENT_" + questId.ToString("x8"));
	}

	//ノルマイベント
	public static string QuestNormaEvent(int questId, int multiplyIdx, bool isCampaign)
	{
		// Extends the single-key form with a two-digit index, e.g. index 1 gives the suffix _01.
		return Localization.Localize("NORMA_EVENT_" + questId.ToString("x8") + "_" + multiplyIdx.ToString("00"));
	}

	//normaの敵が出る
	public static string QuestNormaEnemy(int questId, bool isCampaign)
	{
		return Localization.Localize("NORMA_DEADMAN_" + questId.ToString("x8"));
	}

	//normaの敵が出る
	public static string QuestNormaEnemy(int questId, int multiplyIdx, bool isCampaign)
	{
		// Same index suffix as QuestNormaEvent, under the NORMA_DEADMAN_ prefix.
		return Localization.Localize("NORMA_DEADMAN_" + questId.ToString("x8") + "_" + multiplyIdx.ToString("00"));
	}

	//huntクエストの要約
	public static string QuestHuntSammary(int questId)
	{
		return Localization.Localize("NORMA_HUNT_" + questId.ToString("x8"));
	}

	//作戦
	public static string MultiPlayOperationName(int templateId)
	{
		return Localization.Localize("MULTIPLAY_OPERATION_NAME_" + templateId.ToString("x8"));
	}

	public static string HuntTicketN()
	{
		//ハンティングチケット
		return Localization.Localize("COMMON_TYPE_NORMALHUNT_TICKET");
	}

	public static string HuntTicketSP()
	{
		return Localization.Localize("COMMON_TYPE_SPECIALHUNT_TICKET");
	}

	public static string HuntTicketEv(int itemID)
	{
		// Uses the ITEM_NAME_ prefix, so the result matches ItemName for the same id.
		return Localization.Localize("ITEM_NAME_" + itemID.ToString("x8"));
	}

	public static string Money()
	{
		//ゲームマネーのお金の単位
		return Localization.Localize("COMMON_TYPE_GP");
	}

	/// <summary>
	/// Like Money and the accessors below, this takes no id and returns the text of one constant
	/// key.
	/// </summary>
	public static string Coin()
	{
		return Localization.Localize("COMMON_TYPE_RAREMETAL");
	}

	public static string ColosseumTicket()
	{
		return Localization.Localize("COMMON_TYPE_COLOSSEUM_TICKET");
	}

	public static string CharactorIcon()
	{
		return Localization.Localize("COMMON_TYPE_ICON");
	}

	public static string LimitBreakHP()
	{
		// The key is ITEM_NAME_BP, not a name built from the method's own name.
		return Localization.Localize("ITEM_NAME_BP");
	}

	public static string CardBinder()
	{
		//しおり
		return Localization.Localize("ITEM_NAME_CARDBINDER");
	}

	public static string Medal()
	{
		return Localization.Localize("ITEM_NAME_MEDAL");
	}
}
