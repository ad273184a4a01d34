/*
 * Turns a numeric server class code into an empty message object. Parse converts the int to a
 * ServerClassCode, and the CreateInstance extension switches on that value to return a new
 * instance of the matching type as IMsgPack. A code with no case is logged through Unity's
 * Debug.LogError and yields null, which callers must check before use. Filling the object is left
 * to the returned type; RocCampaignActivity, for example, does it in its Parse(object[]).
 */
using UnityEngine;

namespace ZALDENEX.Net
{
	/// <summary>
	/// Static, so CreateInstance can be called as code.CreateInstance(). It keeps no state of its
	/// own, and a given code always maps to the same type.
	/// </summary>
	public static class ServerClassCodeHelper
	{
		/// <summary>
		/// This switch is the only mapping from code to type. A ServerClassCode member added
		/// without a case here falls to default and returns null. Cases match by value, so their
		/// order has no effect. Two enum members sharing one underlying value could not both appear
		/// as cases, because the duplicate label would not compile.
		/// </summary>
		public static IMsgPack CreateInstance(this ServerClassCode code)
		{
			switch(code)
			{
				// Every case calls a parameterless constructor and returns a new object. Callers
				// never share an instance, and each result stays empty until its own parsing fills
				// it.
				case ServerClassCode.RocLogin:                 return new RocLogin();
				case ServerClassCode.RocMaintenance:           return new RocMaintenance();
				case ServerClassCode.RocMaintenanceEmergency:  return new RocMaintenanceEmergency();
				// The sync and async player codes map to different types, so the code alone
				// decides which shape a payload is read into.
				case ServerClassCode.RocPlayerSync:            return new RocPlayerSync();
				case ServerClassCode.RocPlayerAsync:           return new RocPlayerAsync();
				case ServerClassCode.RocSignboardImage:        return new RocSignboardImage();
				case ServerClassCode.RocPlayerStatus:          return new RocPlayerStatus();
				case ServerClassCode.RocPlayerHp:              return new RocPlayerHp();
				case ServerClassCode.RocPlayerTransfer:        return new RocPlayerTransfer();
				case ServerClassCode.RocPlayerTutorial:        return new RocPlayerTutorial();
				// List and single-entry names are separate codes. The List code builds only the
				// list type, so each side needs its own case.
				case ServerClassCode.RocItemList:              return new RocItemList();
				case ServerClassCode.RocItem:                  return new RocItem();
				case ServerClassCode.RocPresentList:           return new RocPresentList();
				case ServerClassCode.RocPresent:               return new RocPresent();
				case ServerClassCode.RocPresentInfo:           return new RocPresentInfo();
				case ServerClassCode.RocPresentEntry:          return new RocPresentEntry();
				case ServerClassCode.RocPresentSend:           return new RocPresentSend();
				case ServerClassCode.RocPresentGain:           return new RocPresentGain();
				case ServerClassCode.RocPresentReturn:         return new RocPresentReturn();
				case ServerClassCode.RocValueInfo:             return new RocValueInfo();
				// The friend result codes each map to their own type. Sending one code where
				// another was meant gives an object with the wrong layout, not an error here.
				case ServerClassCode.RocFriendList:            return new RocFriendList();
				case ServerClassCode.RocFriend:                return new RocFriend();
				case ServerClassCode.RocFriendResult:          return new RocFriendResult();
				case ServerClassCode.RocFriendCheerResult:     return new RocFriendCheerResult();
				case ServerClassCode.RocFriendConsumePointResult: return new RocFriendConsumePointResult();
				case ServerClassCode.RocIndexInfo:             return new RocIndexInfo();
				case ServerClassCode.RocPointInfo:             return new RocPointInfo();
				// Card, deck and equipment codes. A misspelled or swapped type name here compiles
				// only if that class exists, so a wrong match shows up later when parsing, not at
				// this line.
				case ServerClassCode.RocCard:                  return new RocCard();
				case ServerClassCode.RocCardDeckInfo:          return new RocCardDeckInfo();
				case ServerClassCode.RocCardList:              return new RocCardList();
				case ServerClassCode.RocCardFusion:            return new RocCardFusion();
				case ServerClassCode.RocCardAbilityReset:      return new RocCardAbilityReset();
				case ServerClassCode.RocCardSell:              return new RocCardSell();
				case ServerClassCode.RocCardScrap:             return new RocCardScrap();
				case ServerClassCode.RocCardEquip:             return new RocCardEquip();
				case ServerClassCode.RocDeckList:              return new RocDeckList();
				case ServerClassCode.RocDeck:                  return new RocDeck();
				case ServerClassCode.RocDeckName:              return new RocDeckName();
				case ServerClassCode.RocEquip:                 return new RocEquip();
				case ServerClassCode.RocEquipList:             return new RocEquipList();
				case ServerClassCode.RocEquipLevelup:          return new RocEquipLevelup();
				// Search and message codes follow the same one-code-one-type rule. No case shares
				// a constructor with another code.
				case ServerClassCode.RocPlayerSearchList:      return new RocPlayerSearchList();
				case ServerClassCode.RocPlayerSearch:          return new RocPlayerSearch();
				case ServerClassCode.RocMessageList:           return new RocMessageList();
				case ServerClassCode.RocMessage:               return new RocMessage();
				case ServerClassCode.RocMessageResult:         return new RocMessageResult();
				case ServerClassCode.RocMessageSendResult:     return new RocMessageSendResult();
				// Hunt codes. Further hunt-related codes appear further down (multiticket swap,
				// fever, play limit, retry), so a search for hunt handling must cover both places.
				case ServerClassCode.RocHuntList:              return new RocHuntList();
				case ServerClassCode.RocHunt:                  return new RocHunt();
				case ServerClassCode.RocHuntTicker:            return new RocHuntTicker();
				case ServerClassCode.RocHuntBanner:            return new RocHuntBanner();
				case ServerClassCode.RocHuntHuntlog:           return new RocHuntHuntlog();
				case ServerClassCode.RocHuntCard:              return new RocHuntCard();
				case ServerClassCode.RocHuntStart:             return new RocHuntStart();
				case ServerClassCode.RocHuntEnd:               return new RocHuntEnd();
				// The mixed tabs and spaces in these lines only affect layout; the mapping is the
				// same as in the other cases.
				case ServerClassCode.RocHuntQuest:          	return new RocHuntQuest();
				case ServerClassCode.RocQuestList: 	         return new RocQuestList();
				case ServerClassCode.RocQuest: 	            return new RocQuest();
				case ServerClassCode.RocQuestGainBonus:	    return new RocQuestGainBonus();
				case ServerClassCode.RocCollectionCardlist: 	return new RocCollectionCardlist();
				case ServerClassCode.RocCollectionCard: 	   return new RocCollectionCard();
				case ServerClassCode.RocNewsList: 	            return new RocNewsList();
				case ServerClassCode.RocNews: 	               return new RocNews();
				// Mission codes. Each sub-part (hex info, hex, room, step, battle) is a separate
				// type with its own code.
				case ServerClassCode.RocMission:               return new RocMission();
				case ServerClassCode.RocMissionHexinfo:               return new RocMissionHexinfo();
				case ServerClassCode.RocMissionHex:               return new RocMissionHex();
				case ServerClassCode.RocMissionRoom:               return new RocMissionRoom();
				case ServerClassCode.RocMissionStep:               return new RocMissionStep();
				case ServerClassCode.RocMissionBattle:               return new RocMissionBattle();
				case ServerClassCode.RocRecentList:            return new RocRecentList();
				case ServerClassCode.RocRecent:                return new RocRecent();
				// Battle and colosseum codes. Ranking and its list, and rival and its list, are
				// separate types, as with the other list pairs.
				case ServerClassCode.RocBattle:                return new RocBattle();
				case ServerClassCode.RocBattleLog:             return new RocBattleLog();
				case ServerClassCode.RocColosseum:             return new RocColosseum();
				case ServerClassCode.RocColosseumLeague:       return new RocColosseumLeague();
				case ServerClassCode.RocColosseumRivalList:    return new RocColosseumRivalList();
				case ServerClassCode.RocColosseumRival:        return new RocColosseumRival();
				case ServerClassCode.RocColosseumRivalCard:    return new RocColosseumRivalCard();
				case ServerClassCode.RocColosseumBattle:       return new RocColosseumBattle();
				case ServerClassCode.RocColosseumSession:      return new RocColosseumSession();
				case ServerClassCode.RocColosseumPoint:        return new RocColosseumPoint();
				case ServerClassCode.RocColosseumRanking:      return new RocColosseumRanking();
				case ServerClassCode.RocColosseumRankingList:  return new RocColosseumRankingList();
				// Trade and other-player codes keep the list and single-entry split.
				case ServerClassCode.RocTradeList:             return new RocTradeList();
				case ServerClassCode.RocTrade:                 return new RocTrade();
				case ServerClassCode.RocTradeInfo:             return new RocTradeInfo();
				case ServerClassCode.RocTradeEntry:            return new RocTradeEntry();
				case ServerClassCode.RocTradeResult:           return new RocTradeResult();
				case ServerClassCode.RocOtherPlayerList:       return new RocOtherPlayerList();
				case ServerClassCode.RocOtherPlayer:           return new RocOtherPlayer();
				// Campaign codes. The list, team and member forms are all separate types.
				case ServerClassCode.RocCampaign:              return new RocCampaign();
				case ServerClassCode.RocCampaignQuestList:     return new RocCampaignQuestList();
				case ServerClassCode.RocCampaignQuest:         return new RocCampaignQuest();
				case ServerClassCode.RocCampaignActivityList:  return new RocCampaignActivityList();
				// Builds an empty RocCampaignActivity. Its Parse then expects a positional array
				// of at least 29 entries.
				case ServerClassCode.RocCampaignActivity:      return new RocCampaignActivity();
				case ServerClassCode.RocCampaignTeam:          return new RocCampaignTeam();
				case ServerClassCode.RocCampaignTeamMember:    return new RocCampaignTeamMember();
				// Icon, name recommendation, shop and deposit codes. Coin and medal shops are
				// separate types and each keeps a list form.
				case ServerClassCode.RocIconList:              return new RocIconList();
				case ServerClassCode.RocIcon:                  return new RocIcon();
				case ServerClassCode.RocCasinoDrum:            return new RocCasinoDrum();
				case ServerClassCode.RocPlayernameRecommend:   return new RocPlayernameRecommend();
				case ServerClassCode.RocCoinShopList:          return new RocCoinShopList();
				case ServerClassCode.RocCoinShop:              return new RocCoinShop();
				case ServerClassCode.RocMedalShopList:         return new RocMedalShopList();
				case ServerClassCode.RocMedalShop:             return new RocMedalShop();
				case ServerClassCode.RocCoinDepositList:       return new RocCoinDepositList();
				case ServerClassCode.RocCoinDeposit:           return new RocCoinDeposit();
				case ServerClassCode.RocMoviePlay:             return new RocMoviePlay();
				// Hunt extras and coin bonus codes sit apart from the first hunt group, but they
				// are matched the same way.
				case ServerClassCode.RocHuntMultiticketCardswap: return new RocHuntMultiticketCardswap();
				case ServerClassCode.RocHuntfeverStart:        return new RocHuntfeverStart();
				case ServerClassCode.RocHuntfeverEffect:       return new RocHuntfeverEffect();
				case ServerClassCode.RocCoinBonusEvent:        return new RocCoinBonusEvent();
				case ServerClassCode.RocCoinBonusEventCoin:    return new RocCoinBonusEventCoin();
				case ServerClassCode.RocCoinBonusEventItem:    return new RocCoinBonusEventItem();
				case ServerClassCode.RocHuntPlayLimit: return new RocHuntPlayLimit();
				case ServerClassCode.RocHuntRetryGet: return new RocHuntRetryGet();
				case ServerClassCode.RocPlayerAmmunition:      return new RocPlayerAmmunition();
				// Multiplay codes. Room, room list and their Photon variants are distinct types,
				// and so are the result, result reward and result player forms.
				case ServerClassCode.RocMultiplayPlayerSync:   return new RocMultiplayPlayerSync();
				case ServerClassCode.RocMultiplayMainmenu:     return new RocMultiplayMainmenu();
				case ServerClassCode.RocMultiplayOperationMenu: return new RocMultiplayOperationMenu();
				case ServerClassCode.RocMultiplayStart:        return new RocMultiplayStart();
				case ServerClassCode.RocMultiplayWave:         return new RocMultiplayWave();
				case ServerClassCode.RocMultiplayEnemy:        return new RocMultiplayEnemy();
				case ServerClassCode.RocMultiplayReward:       return new RocMultiplayReward();
				case ServerClassCode.RocMultiplayResult:       return new RocMultiplayResult();
				case ServerClassCode.RocMultiplayResultReward: return new RocMultiplayResultReward();
				case ServerClassCode.RocMultiplayResultPlayer: return new RocMultiplayResultPlayer();
				case ServerClassCode.RocMultiplayRoomResult:   return new RocMultiplayRoomResult();
				case ServerClassCode.RocMultiplayRoomList:     return new RocMultiplayRoomList();
				case ServerClassCode.RocMultiplayRoom:     return new RocMultiplayRoom();
				case ServerClassCode.RocMultiplayRoomPhotonList:   return new RocMultiplayRoomPhotonList();
				case ServerClassCode.RocMultiplayRoomPhoton:   return new RocMultiplayRoomPhoton();
				case ServerClassCode.RocMultiplayTokenGenerate:   return new RocMultiplayTokenGenerate();
				// Reached for any value without a case, including one that Parse produced from an
				// undefined int. The message does not include the code, so the caller must log it
				// to trace the failure.
				default:
					Debug.LogError("[ServerClassCodeHelper] CreateInstance ERROR!!");
					return null;
			}
		}

		/// <summary>
		/// Converts the int by formatting it as a decimal string for Enum.Parse. A number with no
		/// named member still succeeds and gives an enum holding that value. Such a value then
		/// reaches CreateInstance's default and returns null rather than throwing here.
		/// </summary>
		public static ServerClassCode Parse(int code)
		{
			return (ServerClassCode)System.Enum.Parse(typeof(ServerClassCode),code.ToString());
		}
	}
}
