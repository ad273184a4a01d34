using System;
using System.Collections.Generic;
using ZALDENEX;
using ZALDENEX.Net;

/// <summary>
/// The player's friends and friend requests, fetched from the server a page at a time, and the
/// friend actions (request, remove, cheer, friend-point lottery, hunt gift).
/// </summary>
public class FriendMng
{
	/// <summary>
	/// Friends shown on one page of the friend list.
	/// </summary>
	public const int LIST_PAR_PAGE = 20;

	/// <summary>
	/// Most friends or requests fetched by one "all" request: the most a friend list request may ask for.
	/// </summary>
	public const int LIST_ALL_MAX = 40;

	readonly List<FriendInfo> m_FriendList = new List<FriendInfo>();
	readonly List<FriendInfo> m_RequestList = new List<FriendInfo>();
	bool m_IsRequestListReceiving = false;
	bool m_IsRequestListSetted = false;
	int m_Page = 0;
	bool m_IsAll = false;

	/// <summary>
	/// Number of friends the player has on the server.
	/// </summary>
	public int FriendTotalNum { get; private set; }

	/// <summary>
	/// Number of friends loaded.
	/// </summary>
	public int FriendListNum { get { return m_FriendList.Count; } }

	public bool isNext { get { return !m_IsAll && (m_Page + 1) * LIST_PAR_PAGE < FriendTotalNum; } }
	public bool isBack { get { return !m_IsAll && m_Page > 0; } }

	public void Init()
	{
		Clear();
	}

	public void Dispose()
	{
		Clear();
	}

	void Clear()
	{
		foreach (FriendInfo info in m_FriendList) info.Dispose();
		foreach (FriendInfo info in m_RequestList) info.Dispose();
		m_FriendList.Clear();
		m_RequestList.Clear();
		m_IsRequestListSetted = false;
		m_Page = 0;
		FriendTotalNum = 0;
	}

	public FriendInfo[] GetFriendList()
	{
		return m_FriendList.ToArray();
	}

	/// <summary>
	/// Requests other players sent to this one.
	/// </summary>
	public FriendInfo[] GetFriendRequestList()
	{
		return m_RequestList.FindAll(i => i.isRequest).ToArray();
	}

	/// <summary>
	/// Requests this player sent that are still unanswered.
	/// </summary>
	public FriendInfo[] GetFriendAppliedList()
	{
		return m_RequestList.FindAll(i => i.isApplied).ToArray();
	}

	/// <summary>
	/// Friends a trade can be offered to.
	/// </summary>
	public FriendInfo[] GetEnableTradeFriends()
	{
		return m_FriendList.FindAll(i => i.isFriend).ToArray();
	}

	public bool isReqFriendInfoSetted()
	{
		return m_IsRequestListSetted;
	}

	/// <summary>
	/// The player's entry in the friend list or the request list; a player in neither is the given
	/// info itself (no link, so a profile offers to send a request).
	/// </summary>
	public FriendInfo FindFriend(FriendInfo info)
	{
		if (info == null) return null;
		return m_FriendList.Find(i => i.PlayerId == info.PlayerId) ?? m_RequestList.Find(i => i.PlayerId == info.PlayerId) ?? info;
	}

	public bool IsFriend(int playerId)
	{
		return m_FriendList.Exists(i => i.PlayerId == playerId && i.isFriend);
	}

	#region server requests

	/// <summary>
	/// Loads every friend at once. Without isForce a list already loaded in full is used as it is.
	/// </summary>
	public void RequestAllFriendList(Action<bool> didLoad, bool isForce = false)
	{
		if (!isForce && m_IsAll && m_FriendList.Count > 0)
		{
			didLoad(true);
			return;
		}
		m_IsAll = true;
		m_Page = 0;
		ZALDENEXNetManager.SharedInstance.NetAPI.Friend.RequestGetFriendList(0, LIST_ALL_MAX, didLoad);
	}

	/// <summary>
	/// Loads the friend page shown.
	/// </summary>
	public void UpdateFriendList(Action<bool> didLoad)
	{
		m_IsAll = false;
		ZALDENEXNetManager.SharedInstance.NetAPI.Friend.RequestGetFriendList(m_Page, LIST_PAR_PAGE, didLoad);
	}

	public void RequestNextFriendList(Action<bool> didLoad)
	{
		m_Page++;
		UpdateFriendList((bool success) =>
		{
			if (!success) m_Page--;
			didLoad(success);
		});
	}

	public void RequestBackFriendList(Action<bool> didLoad)
	{
		m_Page = Math.Max(0, m_Page - 1);
		UpdateFriendList(didLoad);
	}

	/// <summary>
	/// Loads the friend requests, sent and received.
	/// </summary>
	public void UpdateRequestList(Action<bool> didLoad)
	{
		m_IsRequestListReceiving = true;
		ZALDENEXNetManager.SharedInstance.NetAPI.Friend.RequestGetFriendRequestList(0, LIST_ALL_MAX, (bool success) =>
		{
			m_IsRequestListReceiving = false;
			if (success) m_IsRequestListSetted = true;
			didLoad(success);
		});
	}

	public void RequestSendFriendRequest(int playerId, string message, Action<bool> didLoad)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Friend.RequestSendFriend(playerId, message, didLoad);
	}

	public void RequestSendFriendRequest(FriendInfo info, string message, Action<bool> didLoad)
	{
		RequestSendFriendRequest(info.PlayerId, message, didLoad);
	}

	public void RequestRemoveFriend(int playerId, Action<bool> didLoad)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Friend.RequestDisposeFriend(playerId, (bool success) =>
		{
			if (success) m_FriendList.RemoveAll(i => i.PlayerId == playerId);
			didLoad(success);
		});
	}

	/// <summary>
	/// Fetches a player's profile (it lands in OtherPlayerMng.DetailInfo).
	/// </summary>
	public void RequestFriendStatus(FriendInfo info, Action<bool> didLoad)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Player.RequestPlayerGetStatus(info.PlayerId, didLoad);
	}

	public void RequestFriendStatus(CampaignTeamMemberInfo info, Action<bool> didLoad)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Player.RequestPlayerGetStatus(info.PlayerId, didLoad);
	}

	public void RequestFriendSearch(string name, Action<bool> didLoad)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Friend.RequestFriendSearch(name, didLoad);
	}

	public void RequestFriendSearchRecommended(Action<bool> didLoad)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Friend.RequestFriendSearchRecommended(didLoad);
	}

	public void RequestFriendCheer(int playerId, Action<bool> didLoad)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Friend.RequestFriendCheer(playerId, didLoad);
	}

	/// <summary>
	/// Spends friend points on the friend lottery.
	/// </summary>
	public void RequestFriendConsumePoint(Action<bool> didLoad)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Friend.RequestFriendConsumePoint(didLoad);
	}

	/// <summary>
	/// Gives a friend the card won in a hunt.
	/// </summary>
	public void RequestFriendPresentHunt(int targetPlayerId, int huntTemplateID, int huntCardIndex, Action<bool> didLoad)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Friend.RequestFriendPresentHunt_(targetPlayerId, huntTemplateID, huntCardIndex, didLoad);
	}

	#endregion

	#region updates from the server

	/// <summary>
	/// A friend list or a request list, whichever was asked for last.
	/// </summary>
	public void UpdateFrom(RocFriendList o)
	{
		if (o == null) return;
		List<FriendInfo> list = m_IsRequestListReceiving ? m_RequestList : m_FriendList;
		foreach (FriendInfo info in list) info.Dispose();
		list.Clear();
		if (o.FriendList != null)
		{
			foreach (RocFriend roc in o.FriendList) list.Add(new FriendInfo(roc));
		}
		if (!m_IsRequestListReceiving) FriendTotalNum = o.FriendTotalCount;
	}

	public void UpdateFrom(RocFriendResult o)
	{
		if (o == null) return;
		foreach (FriendInfo info in m_FriendList) info.SetRocFriendResult(o);
		foreach (FriendInfo info in m_RequestList) info.SetRocFriendResult(o);
	}

	public void UpdateFrom(RocFriendCheerResult o)
	{
		if (o == null) return;
		FriendInfo friend = m_FriendList.Find(i => i.PlayerId == o.TargetPlayerId);
		if (friend != null) friend.UpdateCheer(o);
	}

	#endregion
}
