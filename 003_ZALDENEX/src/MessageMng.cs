using System;
using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// The player's mail box, fetched from the server a page at a time, and the mail actions (read,
/// send, delete, search a player to write to).
/// </summary>
public class MessageMng
{
	/// <summary>
	/// Mails shown on one page.
	/// </summary>
	public const int LIST_PAR_PAGE = 20;

	readonly List<MessageInfo> m_List = new List<MessageInfo>();
	int m_Page = 0;

	/// <summary>
	/// Mails of the page shown.
	/// </summary>
	public MessageInfo[] MessageList { get { return m_List.ToArray(); } }

	public int MessageTotalNum { get; private set; }

	/// <summary>
	/// Mails this player may still send today.
	/// </summary>
	public int MessageOnedayCount { get; private set; }

	public bool isNext { get { return (m_Page + 1) * LIST_PAR_PAGE < MessageTotalNum; } }
	public bool isBack { get { return m_Page > 0; } }

	public void Init()
	{
		m_List.Clear();
		m_Page = 0;
		MessageTotalNum = 0;
	}

	public void Dispose()
	{
		m_List.Clear();
	}

	public void RequestMessageList(Action<bool> didLoad)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Message.RequestGetMessageList(m_Page * LIST_PAR_PAGE, LIST_PAR_PAGE, didLoad);
	}

	public void RequestNextMessageList(Action<bool> didLoad)
	{
		m_Page++;
		RequestMessageList((bool success) =>
		{
			if (!success) m_Page--;
			didLoad(success);
		});
	}

	public void RequestPrevMessageList(Action<bool> didLoad)
	{
		m_Page = Math.Max(0, m_Page - 1);
		RequestMessageList(didLoad);
	}

	public void RequestSetReadMessage(MessageInfo info, Action<bool> didLoad)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Message.RequestSetReadMessage(info, didLoad);
	}

	public void RequestSendMessage(MessageInfo info, string subject, string message, Action<bool> didLoad)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Message.RequestSendMessage(info, subject, message, didLoad);
	}

	public void RequestRemoveMessage(MessageInfo info, Action<bool> didLoad)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Message.RequestDeleteMessage(info, (bool success) =>
		{
			if (success) m_List.Remove(info);
			didLoad(success);
		});
	}

	/// <summary>
	/// Searches players by name (the result lands in OtherPlayerMng).
	/// </summary>
	public void RequestPlayerSearch(string name, Action<bool> didLoad)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Message.RequestPlayerSearch(name, didLoad);
	}

	public void UpdateFrom(RocMessageList o)
	{
		if (o == null) return;
		MessageTotalNum = o.MessageTotalCount;
		m_List.Clear();
		if (o.MessageList == null) return;
		foreach (RocMessage roc in o.MessageList) m_List.Add(new MessageInfo(roc));
	}

	/// <summary>
	/// A mail was marked read.
	/// </summary>
	public void UpdateFrom(RocMessageResult o)
	{
		if (o == null || o.IsNew != 0) return;
		MessageInfo info = m_List.Find(m => m.PlayerId == o.TargetPlayerId && m.RegisterDate == o.RegisterDate);
		if (info != null) info.SetRead();
	}

	public void UpdateFrom(RocMessageSendResult o)
	{
		if (o == null) return;
		MessageOnedayCount = o.MessageOnedayCount;
	}
}
