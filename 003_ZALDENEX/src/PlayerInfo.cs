using UnityEngine;
using System;
using ZALDENEX.Net;

/// <summary>
/// Everything the client knows about the logged-in player: profile and stamina (kept in the
/// server's RocPlayerSync record), the counters of the asynchronous record, and the holders of
/// cards, decks, equipment, values, presents, campaign, collection and shop. NetCaches feeds it
/// each reply's records through the UpdateFrom overloads, which pass every record on to the parts
/// it concerns.
/// </summary>
public class PlayerInfo
{
	/// <summary>
	/// Fame (rank) level and experience.
	/// </summary>
	public class FameLevelInfo
	{
		public int Level { get; set; }
		public int Exp { get; set; }
	}

	/// <summary>
	/// The player's own profile as others see it.
	/// </summary>
	public class FriendData
	{
		public PersonalInfo MyInfo { get; set; }
	}

	RocPlayerSync m_Sync = null;

	public PlayerCardInfo Card { get; private set; }
	public PlayerDeckInfo Deck { get; private set; }
	public PlayerEquipInfo Equip { get; private set; }
	public PlayerValueInfo Value { get; private set; }
	public PlayerIconInfo Icon { get; private set; }
	public PlayerShopInfo Shop { get; private set; }
	public PlayerCoinBonusEventInfo CoinBonusEvent { get; private set; }
	public PlayerCoinDepositInfo CoinDeposit { get; private set; }
	public PlayerPresentInfo Present { get; private set; }
	public PlayerCampaignInfo Campaign { get; private set; }
	public PlayerCollectionInfo Collection { get; private set; }
	public FriendData Friend { get; private set; }
	public FameLevelInfo FameLevel { get; private set; }

	public int PlayerID { get; private set; }
	public string Name { get { return m_Sync != null ? m_Sync.PlayerName : string.Empty; } }
	public int PlayerIcon { get { return m_Sync != null ? m_Sync.PlayerIcon : 0; } }
	public int Level { get { return m_Sync != null ? m_Sync.Level : 0; } }
	public int Exp { get { return m_Sync != null ? m_Sync.Exp : 0; } }

	/// <summary>
	/// Stamina now, with the recovery since the server's last count.
	/// </summary>
	public int HP { get { return m_Sync != null ? m_Sync.ActionPointWithRecovery : 0; } }
	public int HPMax { get { return m_Sync != null ? m_Sync.MaxHp : 0; } }

	/// <summary>
	/// Seconds until the next stamina point.
	/// </summary>
	public float RestTime { get { return m_Sync != null ? m_Sync.RestRecoverySec : 0f; } }
	public int FriendMax { get { return m_Sync != null ? m_Sync.MaxFriend : 0; } }

	/// <summary>
	/// The level kept by HoldOldLevel, to show a level-up against.
	/// </summary>
	public int OldLevel { get; private set; }

	public int TutorialCount { get; private set; }
	public bool IsTutorialEnd { get; private set; }
	public bool IsLoginBonus { get; private set; }
	public bool IsDeathRank { get; private set; }
	public int ColTotalWin { get; private set; }

	/// <summary>
	/// The arena the player entered, 0 when none.
	/// </summary>
	public int ColosseumTemplateID { get; private set; }
	public bool IsMultiplayMaintenance { get; private set; }

	/// <summary>
	/// The age bracket registered for the spending cap (UserRegistParam.EAgeType).
	/// </summary>
	public int BirthDayType { get; set; }

	public int MessageCount { get; private set; }
	public int PresentCount { get; private set; }
	public int FriendRequestCount { get; private set; }
	public int TradeOnedayCount { get; private set; }
	public int TradeRequestCount { get; private set; }
	public int TradeAnswerCount { get; private set; }
	public int ColTicketPurchase { get; private set; }

	/// <summary>
	/// Name offered by the server when the chosen one was taken; null when none.
	/// </summary>
	public string RecommendName { get; private set; }

	/// <summary>
	/// Paths of the event sign boards shown on the home map.
	/// </summary>
	public string[] SignBoardList { get; private set; }

	/// <summary>
	/// Index of the sign board shown now.
	/// </summary>
	public int DispSignBoard { get; set; }

	public string HuntRetryToken { get; private set; }
	public int HuntRetryTemplateID { get; private set; }
	public int HuntRetryCourse { get; private set; }

	/// <summary>
	/// How the current hunt is played.
	/// </summary>
	public PlayerStatus.ePlayMode CurrentPlayMode { get; set; }

	public void Init()
	{
		Card = new PlayerCardInfo();
		Card.Init();
		Deck = new PlayerDeckInfo();
		Deck.Init();
		Equip = new PlayerEquipInfo();
		Equip.Init();
		Value = new PlayerValueInfo();
		Value.Init();
		Icon = new PlayerIconInfo();
		Icon.Init();
		Shop = new PlayerShopInfo();
		Shop.Init();
		CoinBonusEvent = new PlayerCoinBonusEventInfo();
		CoinBonusEvent.Init();
		CoinDeposit = new PlayerCoinDepositInfo();
		CoinDeposit.Init();
		Present = new PlayerPresentInfo();
		Present.Init();
		Campaign = new PlayerCampaignInfo();
		Campaign.Init();
		Collection = new PlayerCollectionInfo();
		Collection.Init();
		Friend = new FriendData();
		FameLevel = new FameLevelInfo();

		m_Sync = null;
		SignBoardList = new string[0];
		RecommendName = null;
		HuntRetryClear();
	}

	public void Dispose()
	{
		Card.Dispose();
		Deck.Dispose();
		Equip.Dispose();
		Value.Dispose();
		Icon.Dispose();
		Shop.Dispose();
		CoinBonusEvent.Dispose();
		CoinDeposit.Dispose();
		Present.Dispose();
		Campaign.Dispose();
		Collection.Dispose();
		m_Sync = null;
	}

	/// <summary>
	/// True once the server sent the player's state, i.e. the player exists.
	/// </summary>
	public bool IsExistRocPlayerSync()
	{
		return m_Sync != null;
	}

	public void HoldOldLevel()
	{
		OldLevel = Level;
	}

	public void AddColTicketPurchase(int value)
	{
		ColTicketPurchase += value;
	}

	public void HuntRetryClear()
	{
		HuntRetryToken = string.Empty;
		HuntRetryTemplateID = 0;
		HuntRetryCourse = 0;
	}

	public void UpdateFrom(RocLogin o)
	{
		if (o == null) return;
		TutorialCount = o.TutorialCount;
		BirthDayType = (int)o.BirthDatetime;
	}

	public void UpdateFrom(RocPlayerSync o)
	{
		if (o == null) return;
		m_Sync = o;
		TutorialCount = o.TutorialCount;
		IsTutorialEnd = o.IsTutorialEnd != 0;
		FameLevel.Level = o.FameLevel;
		FameLevel.Exp = o.FameExp;
		Value.UpdateFrom(o);
		Card.UpdateFrom(o);
	}

	public void UpdateFrom(RocPlayerAsync o)
	{
		if (o == null) return;
		PlayerID = o.PlayerId;
		IsDeathRank = o.IsColosseumLegend != 0;
		MessageCount = o.MessageCount;
		PresentCount = o.PresentCount;
		FriendRequestCount = o.FriendRequestCount;
		TradeOnedayCount = o.TradeOnedayCount;
		TradeRequestCount = o.TradeRequestCount;
		TradeAnswerCount = o.TradeAnswerCount;
		IsLoginBonus = o.IsLoginBonus != 0;
		ColTicketPurchase = o.ColosseumTicketPurchaseCount;
		IsMultiplayMaintenance = o.MultiplayMaintenanceState != 0;
		if (o.SignboardImageList != null)
		{
			SignBoardList = Array.ConvertAll(o.SignboardImageList, s => s.Signboard);
		}
		Value.UpdateFrom(o);
		Present.UpdateFrom(o);
	}

	/// <summary>
	/// The player's own status; another player's status (a profile looked at) goes to
	/// OtherPlayerMng.
	/// </summary>
	public void UpdateFrom(RocPlayerStatus o)
	{
		if (o == null) return;
		if (PlayerID != 0 && o.PlayerId != PlayerID)
		{
			GameMng.Inst.OtherPlayerMng.UpdateFrom(o);
			return;
		}
		PlayerID = o.PlayerId;
		Friend.MyInfo = new PersonalInfo(o);
		IsDeathRank = o.IsColosseumLegend != 0;
		FameLevel.Level = o.FameLevel;
		FameLevel.Exp = o.FameExp;
		ColTotalWin = o.ColosseumTotalWinCount;
		ColosseumTemplateID = o.ColosseumTemplateId;
	}

	public void UpdateFrom(RocPlayerHp o)
	{
		if (o == null || m_Sync == null) return;
		m_Sync.UpdateFrom(o);
	}

	public void UpdateFrom(RocPlayerTutorial o)
	{
		if (o == null) return;
		TutorialCount = o.TutorialCount;
		IsTutorialEnd = o.IsTutorialEnd != 0;
	}

	public void UpdateFrom(RocPlayernameRecommend o)
	{
		if (o == null) return;
		RecommendName = o.PlayerNameRecommend;
	}

	public void UpdateFrom(RocPresentList o)
	{
		if (o == null) return;
		PresentCount = o.PresentTotalCount;
	}

	public void UpdateFrom(RocPresentGain o)
	{
		if (o == null) return;
		Present.UpdateFrom(o, HPMax);
		Card.UpdateFrom(o);
		Value.UpdateFrom(o);
		if (o.EquipList != null) Equip.UpdateFrom(o.EquipList);
		if (o.HpList != null && o.HpList.Length > 0) UpdateFrom(o.HpList[o.HpList.Length - 1]);
	}

	public void UpdateFrom(RocMessageList o)
	{
		if (o == null) return;
		MessageCount = o.MessageTotalCount;
	}

	/// <summary>
	/// A friend-request list gives the number of pending requests.
	/// </summary>
	public void UpdateFrom(RocFriendList o, bool isRequest)
	{
		if (o == null) return;
		if (isRequest) FriendRequestCount = o.FriendTotalCount;
		Value.UpdateFrom(o);
	}

	public void UpdateFrom(RocHuntRetryGet o)
	{
		if (o == null) return;
		HuntRetryToken = o.RetryToken;
		HuntRetryTemplateID = o.HuntTemplateId;
		HuntRetryCourse = o.Course;
	}

	/// <summary>
	/// Counts the offers made to the player and the answers to the player's own offers.
	/// </summary>
	public void UpdateFrom(RocTradeList o)
	{
		if (o == null || o.TradeList == null) return;
		int request = 0;
		int answer = 0;
		foreach (RocTrade trade in o.TradeList)
		{
			if (trade.State == (int)ServerDefine.TRADE_STATE_RECEIVE) request++;
			else if (trade.State == (int)ServerDefine.TRADE_STATE_RESEND) answer++;
		}
		TradeRequestCount = request;
		TradeAnswerCount = answer;
	}

	public void UpdateFrom(RocCardFusion o)
	{
		if (o == null) return;
		Card.UpdateFrom(o);
		Value.UpdateFrom(o);
	}

	public void UpdateFrom(RocCardSell o)
	{
		if (o == null) return;
		Value.UpdateFrom(o);
	}

	public void UpdateFrom(RocCardEquip o)
	{
		if (o == null) return;
		Card.UpdateFrom(o);
		Equip.UpdateFrom(o);
	}

	public void UpdateFrom(RocCardScrap o)
	{
		if (o == null) return;
		Card.UpdateFrom(o);
		Equip.UpdateFrom(o);
		Value.UpdateFrom(o);
		if (o.HpList != null && o.HpList.Length > 0) UpdateFrom(o.HpList[o.HpList.Length - 1]);
	}

	public void UpdateFrom(RocValueInfo o)
	{
		if (o == null) return;
		Value.UpdateFrom(o);
		Card.UpdateFrom(o);
	}

	/// <summary>
	/// A mission step brings the stamina, caps, gained cards, equipment and values.
	/// </summary>
	public void UpdateFrom(bool isCampaign, RocMissionStep o)
	{
		if (o == null) return;
		if (m_Sync != null) m_Sync.UpdateFrom(o);
		Card.UpdateFrom(o);
		Equip.UpdateFrom(o);
		Value.UpdateFrom(o);
	}
}
