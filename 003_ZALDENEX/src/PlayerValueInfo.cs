/*
 * Holds the player's counters in one int array indexed by GameDefine.EValue, along with the item
 * holder. Init must run first to size the array and create that holder. Many server responses feed
 * in here; most of them pass their RocValueInfo lists through UpdateFrom(RocValueInfo), which
 * sends each value to the item holder, to the card info, or to an array slot. Coin values are
 * clamped to the range from 0 to MAX_COIN. m_lastGP records the GP value already shown, which lets
 * callers detect a GP change.
 */
using System;
using UnityEngine;
using ZALDENEX.Net;

public class PlayerValueInfo
{
    public PlayerValueInfo()
    {
    }
 
    /// <summary>
    /// These getters read the array, so they fail before Init and after Dispose.
    /// </summary>
    public int ColosseumTicket { get { return m_Value[(int)GameDefine.EValue.eColosseumTicket]; } }
    public int FreeHuntTicket { get { return m_Value[(int)GameDefine.EValue.eFreeHuntTicket]; } }
    public int HuntTicket { get { return m_Value[(int)GameDefine.EValue.eHuntTicket]; } }
    public int SpecialHuntTicket { get { return m_Value[(int)GameDefine.EValue.eSpecialHuntTicket]; } }
	public int GP { get {return m_Value[(int)GameDefine.EValue.eGP]; } }
	public int Coin { get {return m_Value[(int)GameDefine.EValue.eCoin]; } }
    public int CheerPoint { get {return m_Value[(int)GameDefine.EValue.eCheerPoint]; } }
    public int ICon { get {return m_Value[(int)GameDefine.EValue.eIcon]; } }
    public int PurchaceMonth { get { return m_Value[(int)GameDefine.EValue.ePurchaceMonth]; } }
    public int MaxCard { get { return m_Value[(int)GameDefine.EValue.eMaxCard]; } }
    public int Medal { get { return m_Value[(int)GameDefine.EValue.eMedal]; } }

    public int CheerCount { get; private set; }
    /// <summary>
    /// Free hunting is allowed while the free-ticket count is above 0.
    /// </summary>
    public bool IsFreeHunt { get { return (FreeHuntTicket > 0) ? true : false; } }
    public bool IsFirstSpecial { get; private set; }

    public PlayerItemInfo Item { get; private set; }

	//! 最後に更新されたGpの値（保持されている現在のGpの値と異なれば、増減エフェクトを出させるため）
	public int LastGP { get { return ( m_lastGP == -1 ) ? GP : m_lastGP; } }
	//! GPが更新された場合true
	public bool isChangedGP
	{
		// While m_lastGP is still -1, this is true for any GP other than -1, and LastGP returns GP
		// itself. After SetGP or SynchroGP it is true only when a later GP update has moved GP
		// away from the recorded value.
		get{return (GP == m_lastGP ) ? false : true;}
	}
	public int CoinPresented { get { return m_Value[(int)GameDefine.EValue.eCoinPresented]; } }
	public int CoinPurchased { get { return m_Value[(int)GameDefine.EValue.eCoinPurchased]; } }

    public void Init()
    {
        m_Value = new int[(int)GameDefine.EValue.eMAX];
        for (int i = 0; i < m_Value.Length; i++)
        {
            m_Value[i] = 0;
        }
        // The item holder is created here and replaced in full by UpdateFrom(RocItemList).
        Item = new PlayerItemInfo();
        Item.Init();
    }
    public void Dispose()
    {
        m_Value = null;
        if (Item != null)
        {
            Item.Dispose();
            Item = null;
        }
    }

    public void UpdateFrom(RocPlayerSync rocPlayerSync)
    {
        m_Value[(int)GameDefine.EValue.eColosseumTicket] = rocPlayerSync.ColosseumTicketCount;
        m_Value[(int)GameDefine.EValue.eHuntTicket] = rocPlayerSync.NormalTicketCount;
        m_Value[(int)GameDefine.EValue.eSpecialHuntTicket] = rocPlayerSync.SpecialTicketCount;
		// The full sync writes GP without touching m_lastGP, so once m_lastGP is set, a changed GP
		// shows up as isChangedGP.
		m_Value[(int)GameDefine.EValue.eGP]					=				rocPlayerSync.Gp;
        m_Value[(int)GameDefine.EValue.eMedal] = rocPlayerSync.Medal;
		// For example, a synced coin of -5 is stored as 0, and anything above MAX_COIN is stored
		// as MAX_COIN. The same clamp applies to every coin slot.
		m_Value[(int)GameDefine.EValue.eCoin] = Mathf.Clamp(rocPlayerSync.Coin, 0, GameDefine.MAX_COIN );
		m_Value[(int)GameDefine.EValue.eCoinPresented] = Mathf.Clamp(rocPlayerSync.CoinPresented, 0, GameDefine.MAX_COIN );
		m_Value[(int)GameDefine.EValue.eCoinPurchased] = Mathf.Clamp(rocPlayerSync.CoinPurchased, 0, GameDefine.MAX_COIN );
	}
    public void UpdateFrom(RocPlayerAsync rocPlayerAsync)
    {
        // The async sync covers the fields the sync packet lacks, and it also refreshes the three
        // coin slots.
        m_Value[(int)GameDefine.EValue.eFreeHuntTicket] = rocPlayerAsync.CanFreeHunt;
        m_Value[(int)GameDefine.EValue.eCheerPoint] = rocPlayerAsync.FriendCheerPoint;
        m_Value[(int)GameDefine.EValue.ePurchaceMonth] = rocPlayerAsync.PurchaseMonth;
		m_Value[(int)GameDefine.EValue.eCoin] = Mathf.Clamp(rocPlayerAsync.Coin, 0, GameDefine.MAX_COIN );
		m_Value[(int)GameDefine.EValue.eCoinPresented] = Mathf.Clamp(rocPlayerAsync.CoinPresented, 0, GameDefine.MAX_COIN );
		m_Value[(int)GameDefine.EValue.eCoinPurchased] = Mathf.Clamp(rocPlayerAsync.CoinPurchased, 0, GameDefine.MAX_COIN );
        CheerCount = rocPlayerAsync.FriendCheerCount;
    }
    public void UpdateFrom(RocItemList rocItemList)
    {
        if (rocItemList == null) return;

        // A new holder replaces the old one, so items missing from the list disappear. A null list
        // keeps the old holder; a null ItemList leaves the new holder empty.
        Item = new PlayerItemInfo();
        Item.Init();

        if (rocItemList.ItemList == null) return;
        foreach (RocItem rocItem in rocItemList.ItemList)
        {
            UpdateFrom(rocItem);
        }
    }
    public void UpdateFrom(RocItem rocItem)
    {
        if (rocItem == null) return;
        Item.UpdateFrom(rocItem);
    }
    public void UpdateFrom(RocValueInfo rocValueInfo)
    {
        // Type is the EValue index. The default case writes straight into the array, so Type must
        // be below eMAX. eIcon values are dropped.
        switch ((GameDefine.EValue)rocValueInfo.Type)
        {
        case GameDefine.EValue.eItem:
            Item.UpdateFrom(rocValueInfo);
            break;
		case GameDefine.EValue.eMaxCard:
            GameMng.Inst.PlayerInfo.Card.UpdateFrom(rocValueInfo);
            break;
        case GameDefine.EValue.eIcon:
            break;
		case GameDefine.EValue.eGP:
			// Before m_lastGP has ever been set it stays -1, so LastGP keeps following GP.
			// Afterwards it takes the GP stored before this update. For example, with m_lastGP
			// 100, GP 100 and NowValue 150, m_lastGP stays 100, GP becomes 150 and isChangedGP is
			// true.
			if( m_lastGP != -1 ){ m_lastGP = m_Value[ (int)GameDefine.EValue.eGP ]; }
			m_Value[rocValueInfo.Type] = rocValueInfo.NowValue;
			ZALDENEXApp.SharedInstance.LocalData.Achievement.Update_DP_( rocValueInfo.NowValue, rocValueInfo.OldValue );
			break;
		case GameDefine.EValue.eCoin:
			m_Value[(int)GameDefine.EValue.eCoin] = Mathf.Clamp(rocValueInfo.NowValue, 0, GameDefine.MAX_COIN );
			break;
		case GameDefine.EValue.eCoinPresented:
			m_Value[(int)GameDefine.EValue.eCoinPresented] = Mathf.Clamp(rocValueInfo.NowValue, 0, GameDefine.MAX_COIN );
			break;
		case GameDefine.EValue.eCoinPurchased:
			m_Value[(int)GameDefine.EValue.eCoinPurchased] = Mathf.Clamp(rocValueInfo.NowValue, 0, GameDefine.MAX_COIN );
			break;
        default:
            m_Value[rocValueInfo.Type] = rocValueInfo.NowValue;
            break;
        }
    }
    public void UpdateFrom(RocPresentGain rocPresentGain)
	{
        // Item changes are applied before value changes, each in list order.
        foreach (RocValueInfo rocValueInfo in rocPresentGain.ItemList)
        {
			UpdateFrom(rocValueInfo);
        }
        foreach (RocValueInfo rocValueInfo in rocPresentGain.ValueList)
        {
			UpdateFrom(rocValueInfo);
        }
    }
    public void UpdateFrom(RocFriendCheerResult rocCheerResult)
    {
        CheerCount = rocCheerResult.FriendCheerCount;
        foreach (RocValueInfo rocValueInfo in rocCheerResult.FriendCheerPoint)
        {
			UpdateFrom(rocValueInfo);
        }
    }
	public void UpdateFrom(RocFriendConsumePointResult rocCheerFriendConsumePointResult)
	{
		foreach (RocValueInfo rocValueInfo in rocCheerFriendConsumePointResult.FriendCheerPoint)
		{
			UpdateFrom(rocValueInfo);
		}
	}
    public void UpdateFrom(RocFriendList rocFriendList)
    {
        m_Value[(int)GameDefine.EValue.eCheerPoint] = rocFriendList.FriendCheerPoint;
        CheerCount = rocFriendList.FriendCheerCount;
    }
    public void UpdateFrom(RocCardFusion rocCardFusion)
    {
		SetGP( rocCardFusion.NowGp );
	}
	public void UpdateFrom(RocCardSell rocCardSell)
	{
		SetGP( rocCardSell.NewMoney );
		ZALDENEXApp.SharedInstance.LocalData.Achievement.Update_DP_( rocCardSell.NewMoney, rocCardSell.OldMoney );
	}
    public void UpdateFrom(RocMissionStep rocMissionStep)
    {
        foreach (RocValueInfo rocValueInfo in rocMissionStep.ItemList)
        {
			UpdateFrom(rocValueInfo);
        }
        foreach (RocValueInfo rocValueInfo in rocMissionStep.ValueList)
        {
            UpdateFrom(rocValueInfo);
        }
    }
    public void UpdateFrom(RocHuntList rocHuntList)
    {
        // The flag is true unless the server reports IsConsumedCoin as 1.
        IsFirstSpecial = ( rocHuntList.IsConsumedCoin == 1 ) ? false : true;
    }
    public void UpdateFrom(RocHuntStart rocHuntStart)
    {
        foreach (RocValueInfo rocValueInfo in rocHuntStart.UseValue)
        {
            UpdateFrom(rocValueInfo);
        }
    }
    public void UpdateFrom(RocCardAbilityReset rocCardAbilityReset)
    {
        foreach (RocValueInfo rocValueInfo in rocCardAbilityReset.UseValue)
        {
            UpdateFrom(rocValueInfo);
        }
    }
    public void UpdateFrom(RocCardScrap rocCardScrap)
    {
        foreach (RocValueInfo rocValueInfo in rocCardScrap.ValueList)
        {
            UpdateFrom(rocValueInfo);
        }
    }
	public void UpdateFrom(RocEquipLevelup ro)
	{
		SetGP( ro.NowGp );
	}
	//関わる処理はこのクラス内で処理をする為の関数郡
	//ゲーム起動時危険
	void SetGP( int value ){
		// Sets GP and m_lastGP together, so right after fusion, sell or levelup, isChangedGP is
		// false. For example, SetGP(300) leaves both at 300.
		m_Value[ (int)GameDefine.EValue.eGP ] = value;
		m_lastGP = m_Value[ (int)GameDefine.EValue.eGP ];
	}
	public void SynchroGP()
	{
		// Marks the current GP as shown. Later GP updates through UpdateFrom(RocValueInfo) then
		// read as changes.
		m_lastGP = GP;
	}

	public void Dump( ref string str )
	{
		// Only the four ticket counters are written.
		str	+= "ColosseumTicket   : " + ColosseumTicket + "\n";
		str	+= "FreeHuntTicket    : " + FreeHuntTicket + "\n";
		str	+= "HuntTicket        : " + HuntTicket + "\n";
		str	+= "SpecialHuntTicket : " + SpecialHuntTicket + "\n";
	}
	public void Dump()
	{
		string	str	= string.Empty;
		Dump( ref str );
	}

	private int[]	m_Value;
	private int		m_lastGP	= -1;
}
