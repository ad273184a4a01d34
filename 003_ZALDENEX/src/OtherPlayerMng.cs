using System;
using System.Collections.Generic;
using ZALDENEX;
using ZALDENEX.Net;

/// <summary>
/// Other players: those a search found, and the profile of the one looked at last.
/// </summary>
public class OtherPlayerMng
{
	readonly List<OtherPlayerInfo> m_List = new List<OtherPlayerInfo>();

	/// <summary>
	/// Profile of the player looked at last.
	/// </summary>
	public PersonalInfo DetailInfo { get; private set; }

	public void Init()
	{
		m_List.Clear();
		DetailInfo = null;
	}

	public void Dispose()
	{
		m_List.Clear();
		DetailInfo = null;
	}

	/// <summary>
	/// The players found, as friend entries; with excludeFriends the player's friends are left
	/// out.
	/// </summary>
	public FriendInfo[] GetFriendInfoList(bool excludeFriends = false)
	{
		List<FriendInfo> list = new List<FriendInfo>();
		foreach (OtherPlayerInfo info in m_List)
		{
			if (excludeFriends && GameMng.Inst.FriendMng.IsFriend(info.PlayerId)) continue;
			list.Add(new FriendInfo(info));
		}
		return list.ToArray();
	}

	/// <summary>
	/// The players found a trade can be offered to: the player's friends among them.
	/// </summary>
	public FriendInfo[] GetEnableTradePlayers()
	{
		List<FriendInfo> list = new List<FriendInfo>();
		foreach (OtherPlayerInfo info in m_List)
		{
			if (GameMng.Inst.FriendMng.IsFriend(info.PlayerId)) list.Add(new FriendInfo(info));
		}
		return list.ToArray();
	}

	/// <summary>
	/// The player with that ID, found by a search or looked at last, as a friend entry; null when
	/// neither holds them.
	/// </summary>
	public FriendInfo GetFriendInfo(int playerId)
	{
		OtherPlayerInfo info = m_List.Find(i => i.PlayerId == playerId);
		if (info != null) return new FriendInfo(info);
		if (DetailInfo != null && DetailInfo.PlayerId == playerId) return new FriendInfo(DetailInfo);
		return null;
	}

	public void UpdateFrom(RocOtherPlayerList o)
	{
		if (o == null) return;
		m_List.Clear();
		if (o.OtherPlayerList == null) return;
		foreach (RocOtherPlayer roc in o.OtherPlayerList) m_List.Add(new OtherPlayerInfo(roc));
	}

	/// <summary>
	/// Another player's status became the profile looked at.
	/// </summary>
	public void UpdateFrom(RocPlayerStatus o)
	{
		if (o == null) return;
		DetailInfo = new PersonalInfo(o);
	}
}
