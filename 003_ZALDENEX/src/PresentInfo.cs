using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// One present of the gift box: the list record (RocPresent) and, once fetched, its detail
/// (RocPresentInfo: message and contents). Type is the send type (PRESENT_SENDTYPE_*); a present
/// sent by a friend carries the sender in Value0 (player ID) and Value1 (icon).
/// </summary>
public class PresentInfo
{
	private List<PresentContentInfo> m_Contents = new List<PresentContentInfo>();
	private int m_TitleTextId;
	private int m_MessageTextId;
	private string m_Message;
	private bool m_IsRead;

	public int index { get; private set; }
	public ulong RegisterDate { get; private set; }
	public ulong DeleteDate { get; private set; }
	public ServerDefine Type { get; private set; }
	public string PlayerName { get; private set; }
	public int PlayerId { get; private set; }
	public int IconId { get; private set; }
	public TimeLimitCounter TimeLimit { get; private set; }

	public PresentInfo( RocPresent roc )
	{
		TimeLimit = new TimeLimitCounter();
		Replace( roc );
	}

	public PresentInfo( RocPresentInfo roc )
	{
		TimeLimit = new TimeLimitCounter();
		SetCommon( roc.Index, roc.RegisterDate, roc.DeleteDate, roc.IsNew, roc.Type, roc.PlayerName, roc.Value0, roc.Value1 );
		m_MessageTextId	= roc.MessageTextId;
		m_TitleTextId	= roc.MessageTextId;
		m_Message		= roc.Message;
		m_Contents.Clear();
		if( roc.EntryList != null )
		{
			foreach( RocPresentEntry entry in roc.EntryList )
			{
				m_Contents.Add( new PresentContentInfo( entry ) );
			}
		}
	}

	/// <summary>
	/// Takes the newer list record; the contents already fetched are kept.
	/// </summary>
	public void Replace( RocPresent roc )
	{
		SetCommon( roc.Index, roc.RegisterDate, roc.DeleteDate, roc.IsNew, roc.Type, roc.PlayerName, roc.Value0, roc.Value1 );
		m_TitleTextId = roc.TitleTextId;
	}

	private void SetCommon( int idx, ulong registerDate, ulong deleteDate, int isNew, int type, string playerName, int value0, int value1 )
	{
		index			= idx;
		RegisterDate	= registerDate;
		DeleteDate		= deleteDate;
		m_IsRead		= isNew == 0;
		Type			= (ServerDefine)type;
		PlayerName		= ( playerName != null ) ? playerName : string.Empty;
		PlayerId		= value0;
		IconId			= value1;
		TimeLimit.EndTime = deleteDate;
	}

	/// <summary>Sent by another player (friend present).</summary>
	public bool IsFromPlayer()
	{
		return Type == ServerDefine.PRESENT_SENDTYPE_FRIEND;
	}

	/// <summary>Sent from the management tool.</summary>
	public bool IsFromManagement
	{
		get { return Type == ServerDefine.PRESENT_SENDTYPE_MANAGEMENT; }
	}

	public bool isFriend
	{
		get { return IsFromPlayer(); }
	}

	/// <summary>Already opened by the player.</summary>
	public bool isChecked
	{
		get { return m_IsRead; }
	}

	public void SetChecked()
	{
		m_IsRead = true;
	}

	/// <summary>The present expires.</summary>
	public bool isTimeLimit
	{
		get { return DeleteDate != 0; }
	}

	public string presentTitle
	{
		get { return LocalizeName.AccessPresentTitle( ( m_TitleTextId != 0 ) ? m_TitleTextId : (int)Type ); }
	}

	/// <summary>A player's own message, otherwise the text of the send type.</summary>
	public string presentMessage
	{
		get
		{
			if( IsFromPlayer() && !string.IsNullOrEmpty( m_Message ) )
			{
				return m_Message;
			}
			return LocalizeName.AccessPresentText( ( m_MessageTextId != 0 ) ? m_MessageTextId : (int)Type );
		}
	}

	public List<PresentContentInfo> contents
	{
		get { return m_Contents; }
	}

	public int ContentsNum
	{
		get { return m_Contents.Count; }
	}

	/// <summary>Drops the contents when the present list is cleared.</summary>
	public void Dispose()
	{
		m_Contents.Clear();
	}
}
