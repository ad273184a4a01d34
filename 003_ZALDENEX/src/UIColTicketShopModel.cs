/*
 * Supplies the ticket shop's figures and checks: coin, held tickets and purchase count come from
 * the player info, and the purchase limit comes from a define list read once at construction.
 */
using UnityEngine;
using System;
using ZALDENEX.Net;
using ZALDENEX;

public class UIColTicketShopModel
{
	Tm_define_list m_DefineList;

	public UIColTicketShopModel()
	{
		m_DefineList = ZALDENEXApp.SharedInstance.ParamManager.GetTmDefineList( ZALDENEX.Net.ServerDefine.PLAYER_INVALID_ID );
	}

	public int Coin
	{
		get{return GameMng.Inst.PlayerInfo.Value.Coin;}
	}
	
	public int ArenaTicket
	{
		get{return GameMng.Inst.PlayerInfo.Value.ColosseumTicket;}
	}

	public int ArenaTicketLimit
	{
		// Falls back to 10 when no define list was found.
		get{ return m_DefineList == null ? 10 : m_DefineList.value;}
	}

	public bool IsNoTicketLimit
	{
		// A negative define value means purchases are unlimited.
		get{ return m_DefineList == null ? false : m_DefineList.value < 0; }
	}
	
	public int ColTicketPurchase
	{
		get{return GameMng.Inst.PlayerInfo.ColTicketPurchase;}
	}
	
	public int LimitBuyCount
	{
		get{ 
			// Clamped at zero; for example, limit 10 with 12 already bought gives 0.
			return Mathf.Max(0,  ArenaTicketLimit - GameMng.Inst.PlayerInfo.ColTicketPurchase);
		}
	}

	public void Dispose()
	{
		m_DefineList = null;
	}

	/// <summary>
	/// On failure the user is asked whether to retry, and a retry repeats the request; didEnd runs
	/// only after a success.
	/// </summary>
	public void ReqestCoinConsume(ShopItemInfo info, Action<bool>didEnd)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Coin.ReqestCoinConsume(info.ShopItemId, (success)=>
		{
			if(!success)
			{
				ZALDENEXApp.SharedInstance.ConnectRetryCheck((isRetry) =>
				{
					if (isRetry)
					{
						ReqestCoinConsume(info, didEnd);
					}
				});
			}
			else
			{
				if(didEnd != null)didEnd(success);
			}
		});
	}

	public bool IsNotEnoughCoin(int price)
	{
		return Coin < price ;
	}

	public bool IsOverPurchaceMax(int value)
	{
		if(IsNoTicketLimit) return false;
		// For example, limit 10, 8 bought, buying 3: 11 > 10, so the purchase is over the cap.
		return ColTicketPurchase + value > ArenaTicketLimit ;
	}

	public bool IsOverTicketMax(int value)
	{
		// Fixed holding cap of 5: holding 4 and buying 2 gives 6, which is over.
		return ArenaTicket + value > 5;
	}

	public void AddColTicketPurchase(int value)
	{
		GameMng.Inst.PlayerInfo.AddColTicketPurchase( value );
	}

	public string GetPuchaceMessage(ShopItemInfo info)
	{
		// Chooses the singular or plural format by quantity, then fills in the price and product
		// name.
		string fmstr = LocalizeName.Quantity( info.Value, "SYSTEMPOP_COLISEUM_SYSTEM_08", "SYSTEMPOP_COLISEUM_SYSTEM_08_S", false );
		return Localization.Localize( fmstr, info.Price, info.ProductName );
	}
}
