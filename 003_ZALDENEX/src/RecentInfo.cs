/*
 * Wraps one server recent-activity record for the friend screen. It maps the record's raw type to
 * ERecent and builds a localized message. The message is built on the first read of PerfectText
 * and cached.
 */
using UnityEngine;
using ZALDENEX.Net;

public class RecentInfo
{
	/// <summary>
	/// どんな情報なのかを表すタイプ
	/// </summary>
	public enum ERecent : System.Int32
	{
		/// <summary>
		/// カードゲット
		/// </summary>
		eCardGet = ( 0 ),
		/// <summary>
		/// 応援した
		/// </summary>
		eCheer,
		/// <summary>
		/// Any raw type not mapped to card get or cheer falls into this value.
		/// </summary>
		eOther = eCheer+1,
	};

	//---------------------.

	RocRecent	m_Roc;
	string		m_Text	= string.Empty;
	
    public RecentInfo( RocRecent roc )
    {
		m_Roc	= roc;
		isComp	= false;
    }

	/// <summary>
	/// フレンド画面に表示する情報テキストを取得する
	/// </summary>
	/// <value>The perfect text.</value>
	public string	PerfectText
	{
		get{
			// isComp starts false in the constructor and MakeText sets it, so the text is built
			// only once per instance.
			if( isComp == false ){
				MakeText();
			}
			return m_Text;
		}
	}

	//----------------------------------------.

	/// <summary>
	/// この情報がどんなタイプかを調べる
	/// </summary>
	/// <value>The type.</value>
	public ERecent	Type
	{ 
		get{
			return GetRecentType( m_Roc.RecentType );
		}
	}
	public string	Name
	{
		get{
			// The stored player name is UTF-8 text in Base64 and is decoded on each read.
			return	ZALDENEXNetAPI.UTF8Base64ToString( m_Roc.TargetPlayerName );
		}
	}
	public bool	isToday
	{
		get{
			// 本日分かどうか.
			return true;	
		}
	}

	//-----------.

	bool	isComp
	{
		get;
		set;
	}

	//---------------------------------------------------.

	public void	Dispose()
	{
		m_Roc	= null;
	}

	//---------------------------------------------------.

	public string	GetDumpText()
	{
		string	text	= string.Empty;

		text	+= "type:" + Type.ToString() + "\n"
		;
		text	+= "Name:" + Name + "\n"
		;

		return text;
	}

	//---------------------------------------------------.

	void	MakeText()
	{
		isComp	= true;

		// Card get formats the name and a card name; cheer formats only the name; eOther gets
		// fixed placeholder text.
		switch( Type ) {
		case ERecent.eCardGet:
			// RecentValue0 is used as the card template id for the card name.
			m_Text	= string.Format( Localization.Localize( "RECENT_INFO_FRIEND_MESSAGE_000" ), Name, GetCardName( m_Roc.RecentValue0 ) );
			break;

		case ERecent.eCheer:
			m_Text	= string.Format( Localization.Localize( "RECENT_INFO_FRIEND_MESSAGE_001" ), Name );
			break;
		case ERecent.eOther:
			m_Text	= @"please wait...";
			break;
		}
	}

	/// <summary>
	/// カード名取得
	/// </summary>
	/// <returns>The card name.</returns>
	/// <param name="templateId">Template identifier.</param>
	string	GetCardName( int templateId )
	{
		return LocalizeName.CardName( templateId );
	}

	ERecent	GetRecentType( int type )
	{
		// The raw type is cast to ServerDefine. These two values map to card get and cheer; every
		// other value maps to eOther.
		switch( (ServerDefine)type ) {
		case ServerDefine.PLAYER_INVALID_ID:
			return ERecent.eCardGet ;
		case ServerDefine.ACCOUNT_STATUS_CONSTRAINT:
			return ERecent.eCheer;
		}
		return ERecent.eOther;
	}
};
