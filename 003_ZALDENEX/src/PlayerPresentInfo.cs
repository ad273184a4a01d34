using System;
using ZALDENEX.Net;

/// <summary>
/// The player's present box: the gifts loaded page by page from the server, receiving one or all
/// of them, sending gifts, what the last receipt gave, and the login bonus and friend lottery
/// results that arrive as gifts.
/// </summary>
public class PlayerPresentInfo
{
	PresentCollection m_Collection = null;
	readonly System.Collections.Generic.Dictionary<int, PresentInfo> m_Details = new System.Collections.Generic.Dictionary<int, PresentInfo>();
	RocPresentInfo m_LoginBonus = null;
	RocPresentGain m_Gained = null;
	int m_GainedHPGrow = 0;

	/// <summary>
	/// The gift the last friend-point lottery gave.
	/// </summary>
	public RocPresentInfo LotResult { get; private set; }

	public bool isNext { get { return m_Collection.isNext; } }
	public bool isPrev { get { return m_Collection.isPrev; } }

	/// <summary>
	/// Number of gifts loaded.
	/// </summary>
	public int Count { get { return m_Collection.Count; } }

	/// <summary>
	/// Number of gifts waiting on the server.
	/// </summary>
	public int ItemNum { get { return m_Collection.TotalCount; } }

	public void Init()
	{
		m_Collection = new PresentCollection();
		m_Collection.Init();
		m_LoginBonus = null;
		m_Gained = null;
		LotResult = null;
	}

	public void Dispose()
	{
		m_Collection.Disose();
		m_Details.Clear();
		m_LoginBonus = null;
		m_Gained = null;
		LotResult = null;
	}

	public PresentInfo[] GetPresentList(bool isAll)
	{
		return m_Collection.GetList(isAll);
	}

	public PresentInfo GetPresentInfo(int i)
	{
		return m_Collection.ToArray()[i];
	}

	/// <summary>
	/// The gift with its detail once fetched, else its list entry.
	/// </summary>
	public PresentInfo GetPresentInfoByIdx(int index)
	{
		PresentInfo detail;
		if (m_Details.TryGetValue(index, out detail)) return detail;
		return m_Collection.GetInfoByIndex(index);
	}

	public void DeletePresentInfo(PresentInfo info)
	{
		m_Details.Remove(info.index);
		m_Collection.Remove(info.index);
	}

	#region server requests

	/// <summary>
	/// Loads the page shown.
	/// </summary>
	public void RequestGetPresentList(Action<bool> didLoad)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Present.RequestPresentGetList(m_Collection.Index, PresentCollection.LIST_PAR_INDEX, didLoad);
	}

	public void RequestNextPresentList(Action<bool> didLoad)
	{
		m_Collection.Index++;
		RequestGetPresentList((bool success) =>
		{
			if (!success) m_Collection.Index--;
			didLoad(success);
		});
	}

	public void RequestPrevPresentList(Action<bool> didLoad)
	{
		m_Collection.Index--;
		RequestGetPresentList((bool success) =>
		{
			if (!success) m_Collection.Index++;
			didLoad(success);
		});
	}

	/// <summary>
	/// Loads every gift, page after page, starting again from an empty box.
	/// </summary>
	public void RequestGetListAll(Action<bool> didLoad)
	{
		m_Collection.Clear();
		m_Details.Clear();
		m_Collection.Index = 0;
		m_Collection.StartCollect();
		RequestGetListAllPage(0, (bool success) =>
		{
			m_Collection.EndCollect();
			didLoad(success);
		});
	}

	void RequestGetListAllPage(int page, Action<bool> didEnd)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Present.RequestPresentGetList(page, PresentCollection.LIST_PAR_INDEX, (bool success) =>
		{
			if (!success)
			{
				didEnd(false);
				return;
			}
			// Stops when everything is loaded or the server sent no more.
			bool more = m_Collection.Count < m_Collection.TotalCount && m_Collection.Count > page * PresentCollection.LIST_PAR_INDEX;
			if (more)
			{
				RequestGetListAllPage(page + 1, didEnd);
				return;
			}
			didEnd(true);
		});
	}

	/// <summary>
	/// Fetches a gift's detail (message and contents).
	/// </summary>
	public void RequestGetPresentInfo(PresentInfo info, Action<bool> didLoad)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Present.RequestPresentGetInfo(info.index, didLoad);
	}

	/// <summary>
	/// Receives one gift; it leaves the box on success.
	/// </summary>
	public void RequestRecievePresent(PresentInfo info, Action<bool> didLoad)
	{
		int index = info.index;
		ZALDENEXNetManager.SharedInstance.NetAPI.Present.RequestPresentGain(index, (bool success) =>
		{
			if (success)
			{
				m_Details.Remove(index);
				m_Collection.Remove(index);
			}
			didLoad(success);
		});
	}

	/// <summary>
	/// Loads and receives every gift, oldest first, one batch a request. didEnd(success, load):
	/// load is false when there was nothing to receive.
	/// </summary>
	public void RequestAllRecieve(Action<bool, bool> didEnd)
	{
		RequestGetListAll((bool success) =>
		{
			if (!success)
			{
				didEnd(false, false);
				return;
			}
			if (m_Collection.Count == 0)
			{
				didEnd(true, false);
				return;
			}
			m_Collection.IndexCache();
			RequestGainBatch(0, didEnd);
		});
	}

	void RequestGainBatch(int batch, Action<bool, bool> didEnd)
	{
		int[] indexes = m_Collection.GetGainListFromIndexCache(batch);
		if (indexes.Length == 0)
		{
			m_Collection.Clear();
			m_Details.Clear();
			didEnd(true, true);
			return;
		}
		ZALDENEXNetManager.SharedInstance.NetAPI.Present.RequestPresentGain(indexes, (bool success) =>
		{
			if (!success)
			{
				didEnd(false, true);
				return;
			}
			RequestGainBatch(batch + 1, didEnd);
		});
	}

	public void RequesetSendPresent(int playerId, string message, AttachmentEncoder attach, Action<bool> didLoad)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Present.RequestPresentSend(playerId, message, attach, didLoad);
	}

	#endregion

	#region what the last receipt gave

	public RocCard[] getGainedCardList()
	{
		return (m_Gained != null && m_Gained.CardList != null) ? m_Gained.CardList : new RocCard[0];
	}

	public RocValueInfo[] getGainedItem()
	{
		return (m_Gained != null && m_Gained.ItemList != null) ? m_Gained.ItemList : new RocValueInfo[0];
	}

	public RocEquip[] getGainedEquipList()
	{
		return (m_Gained != null && m_Gained.EquipList != null) ? m_Gained.EquipList : new RocEquip[0];
	}

	public RocValueInfo[] getGainedValue()
	{
		return (m_Gained != null && m_Gained.ValueList != null) ? m_Gained.ValueList : new RocValueInfo[0];
	}

	/// <summary>
	/// How much the maximum stamina grew.
	/// </summary>
	public int getGainedHPGrow()
	{
		return m_GainedHPGrow;
	}

	#endregion

	#region login bonus

	/// <summary>
	/// True when the last login-bonus request gave a bonus.
	/// </summary>
	public bool GetLoginBonus()
	{
		return m_LoginBonus != null;
	}

	/// <summary>
	/// The consecutive login day of the bonus.
	/// </summary>
	public int GetLoginBonusDay()
	{
		return m_LoginBonus != null ? m_LoginBonus.Value0 : 0;
	}

	/// <summary>
	/// The card the bonus gives, 0 when it gives none.
	/// </summary>
	public int GetLoginCardTemplateID()
	{
		if (m_LoginBonus == null || m_LoginBonus.EntryList == null) return 0;
		foreach (RocPresentEntry entry in m_LoginBonus.EntryList)
		{
			if (entry.Type == (int)ServerDefine.PRESENT_TYPE_CARD) return entry.TemplateId;
		}
		return 0;
	}

	#endregion

	#region updates from the server

	public void UpdateFrom(RocPresentList o)
	{
		m_Collection.UpdateFrom(o);
	}

	public void UpdateFrom(RocPlayerAsync o)
	{
		m_Collection.UpdateFrom(o);
	}

	/// <summary>
	/// A gift's detail; after a login-bonus request it is the bonus.
	/// </summary>
	public void UpdateFrom(bool isLoginBonus, RocPresentInfo o)
	{
		if (isLoginBonus) m_LoginBonus = o;
		if (o == null) return;
		if (isLoginBonus) return;
		m_Details[o.Index] = new PresentInfo(o);
		if (m_Collection.GetInfoByIndex(o.Index) == null) m_Collection.AddInfo(o);
	}

	/// <summary>
	/// What sending gave away leaves the player's belongings.
	/// </summary>
	public void UpdateFrom(RocPresentSend o)
	{
		if (o == null || o.DisposeList == null) return;
		foreach (RocValueInfo value in o.DisposeList)
		{
			GameMng.Inst.PlayerInfo.UpdateFrom(value);
		}
	}

	public void UpdateFrom(RocFriendConsumePointResult o)
	{
		if (o == null) return;
		LotResult = (o.PresentInfoList != null && o.PresentInfoList.Length > 0) ? o.PresentInfoList[0] : null;
	}

	/// <summary>
	/// Keeps what a receipt gave; hpMaxBefore is the maximum stamina before it.
	/// </summary>
	public void UpdateFrom(RocPresentGain o, int hpMaxBefore)
	{
		m_Gained = o;
		m_GainedHPGrow = 0;
		if (o != null && o.HpList != null && o.HpList.Length > 0)
		{
			m_GainedHPGrow = Math.Max(0, o.HpList[o.HpList.Length - 1].MaxHp - hpMaxBefore);
		}
	}

	#endregion
}
