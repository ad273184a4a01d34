using System;
using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// The medal exchange shop: its offers (from the shop master data, with the stock the server
/// reports) and exchanging medals for one.
/// </summary>
public class MedalExchangeMng
{
	readonly List<MedalItemInfo> m_Items = new List<MedalItemInfo>();

	public MedalItemInfo[] MedalItems { get { return m_Items.ToArray(); } }
	public int MedalItemsCount { get { return m_Items.Count; } }

	public void Init()
	{
		m_Items.Clear();
	}

	public void Dispose()
	{
		m_Items.Clear();
	}

	public void ReqMedalGetMedalShopList(Action<bool> didLoad)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Medal.RequestMedalGetMedalShopList(didLoad);
	}

	public void ReqMedalConsume(int itemTemplateId, Action<ZALDENEXNetAPIMedal.EResCode> didLoad)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Medal.ReqestMedalConsume(itemTemplateId, didLoad);
	}

	/// <summary>
	/// The shop's offers with the player's exchanges so far.
	/// </summary>
	public void UpdateFrom(RocMedalShopList o)
	{
		if (o == null) return;
		m_Items.Clear();
		ParamManager param = ZALDENEXApp.SharedInstance.ParamManager;
		foreach (Tm_medal_shop_list_list tm in param.GetParam<Tm_medal_shop_list>().items)
		{
			m_Items.Add(new MedalItemInfo(tm));
		}
		if (o.MedalShopList == null) return;
		foreach (RocMedalShop roc in o.MedalShopList) UpdateFrom(roc);
	}

	public void UpdateFrom(RocMedalShop o)
	{
		if (o == null) return;
		MedalItemInfo item = m_Items.Find(i => i.ItemID == o.ItemTemplateId);
		if (item != null) item.Update(o);
	}
}
