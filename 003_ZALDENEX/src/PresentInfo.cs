using System;
using ZALDENEX.Net;

/// <summary>
/// One gift in the present box: who sent it, its title and message, its contents, and until when
/// it can be received.
/// </summary>
public class PresentInfo
{
	public int index { get; private set; }
	public ulong RegisterDate { get; private set; }
	public ServerDefine Type { get; private set; }
	public string PlayerName { get; private set; }

	/// <summary>
	/// Sender and sender's icon; set for gifts from players.
	/// </summary>
	public int PlayerId { get; private set; }
	public int IconId { get; private set; }

	/// <summary>
	/// True once the gift was opened (not new any more).
	/// </summary>
	public bool isChecked { get; private set; }

	public TimeLimitCounter TimeLimit { get; private set; }

	/// <summary>
	/// What the gift holds; filled once its detail was fetched.
	/// </summary>
	public PresentContentInfo[] contents { get; private set; }
	public int ContentsNum { get { return contents != null ? contents.Length : 0; } }

	public string presentTitle { get; private set; }
	public string presentMessage { get; private set; }

	public bool IsFromManagement { get { return Type == ServerDefine.PRESENT_SENDTYPE_MANAGEMENT; } }

	public PresentInfo(RocPresent roc)
	{
		TimeLimit = new TimeLimitCounter();
		contents = new PresentContentInfo[0];
		presentMessage = string.Empty;
		Replace(roc);
	}

	public PresentInfo(RocPresentInfo roc)
	{
		TimeLimit = new TimeLimitCounter();
		contents = new PresentContentInfo[0];
		SetDetail(roc);
	}

	/// <summary>
	/// Takes the list entry's newer state.
	/// </summary>
	public void Replace(RocPresent roc)
	{
		SetHeader(roc.Index, roc.RegisterDate, roc.DeleteDate, roc.IsNew, roc.Type, roc.PlayerName, roc.Value0, roc.Value1);
		presentTitle = Localization.Localize("PRESENT_TITLE_" + roc.TitleTextId.ToString("x8"));
	}

	/// <summary>
	/// Takes the gift's detail: message and contents.
	/// </summary>
	public void SetDetail(RocPresentInfo roc)
	{
		SetHeader(roc.Index, roc.RegisterDate, roc.DeleteDate, roc.IsNew, roc.Type, roc.PlayerName, roc.Value0, roc.Value1);
		presentTitle = Localization.Localize("PRESENT_TITLE_" + roc.MessageTextId.ToString("x8"));
		presentMessage = IsFromPlayer() ? ZALDENEXNetAPI.UTF8Base64ToString(roc.Message) : Localization.Localize("PRESENT_MESSAGE_" + roc.MessageTextId.ToString("x8"));
		contents = (roc.EntryList != null) ? Array.ConvertAll(roc.EntryList, e => new PresentContentInfo(e)) : new PresentContentInfo[0];
		isChecked = true;
	}

	void SetHeader(int idx, ulong registerDate, ulong deleteDate, int isNew, int type, string playerName, int value0, int value1)
	{
		index = idx;
		RegisterDate = registerDate;
		TimeLimit.EndTime = deleteDate;
		isChecked = isNew == 0;
		Type = (ServerDefine)type;
		PlayerName = playerName;
		if (IsFromPlayer())
		{
			PlayerId = value0;
			IconId = value1;
		}
	}

	/// <summary>
	/// True for gifts a player sent (friend gifts and trades).
	/// </summary>
	public bool IsFromPlayer()
	{
		switch (Type)
		{
		case ServerDefine.PRESENT_SENDTYPE_FRIEND:
		case ServerDefine.PRESENT_SENDTYPE_FRIEND_CANCEL:
		case ServerDefine.PRESENT_SENDTYPE_TRADE:
		case ServerDefine.PRESENT_SENDTYPE_TRADE_CANCEL:
		case ServerDefine.PRESENT_SENDTYPE_TRADE_RESEND_CANCEL:
		case ServerDefine.PRESENT_SENDTYPE_FRIEND_HUNT:
			return true;
		default:
			return false;
		}
	}

	public void Dispose()
	{
		if (contents != null)
		{
			foreach (PresentContentInfo content in contents) content.Dispose();
		}
		contents = null;
	}
}
