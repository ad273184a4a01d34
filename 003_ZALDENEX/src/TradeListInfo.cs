/*
 * Row model for a trade list, built from a server trade record, another player's info or a friend
 * entry; each constructor fills only its own source. Identity properties read the first available
 * source in the order player info, friend, trade record. The date, new and state properties read
 * only the trade record. State combines the record's code, mapped by GetState, with the deadline
 * counter.
 */
using UnityEngine;
using ZALDENEX.Net;

// 交換のリスト情報
public class TradeListInfo
{
	public enum EState {
		eNone,
		eSend,
		eRecieve,

		eResend,
		eRerecieve,
		eCancel,
		eTimeOut,
		eEnd,
	}
	// メンバ
	ZALDENEX.Net.RocTrade			m_Roc		= null;
	OtherPlayerInfo				m_Info		= null;
	ZALDENEX.FriendInfo				m_Friend	= null;
	TimeLimitCounter			m_Limit		= new TimeLimitCounter();

	// プロパティ
	public int PlayerId		{ get{ if(m_Info != null){ return m_Info.PlayerId; }else if(m_Friend != null){ return m_Friend.PlayerId; } return m_Roc.TargetPlayerId; } }
	public int IconId		{ get{ if(m_Info != null){ return m_Info.PlayerIcon; }else if(m_Friend != null){ return m_Friend.IconId; }  return m_Roc.TargetPlayerIcon; } }
	/// <summary>
	/// The record's name goes through ZALDENEXNetAPI.UTF8Base64ToString; names from the other two
	/// sources are returned as stored.
	/// </summary>
	public string PlayerName{ get{ if(m_Info != null){ return m_Info.PlayerName; }else if(m_Friend != null){ return m_Friend.PlayerName; }  return ZALDENEXNetAPI.UTF8Base64ToString( m_Roc.TargetPlayerName ); } }

	/// <summary>
	/// Level and friend count check the friend entry before player info, the reverse order of the
	/// identity properties, and fall back to 0 when neither is set.
	/// </summary>
	public int PlayerLevel { get{ return m_Friend != null ? m_Friend.PlayerLevel : ( m_Info != null ? m_Info.Level : 0 ); } }
	public int FriendNum { get{ return m_Friend != null ? m_Friend.FriendNum : ( m_Info != null ? m_Info.FriendNum : 0 ); } }
	public long RegisterDate{ get{ return m_Roc == null ? 0L : m_Roc.RegisterDate; } }
	public long DeleteDate	{ get{ return m_Roc == null ? 0L : m_Roc.DeleteDate; } }
	public bool isNew		{ get{ return m_Roc == null ? false : m_Roc.IsNew > 0; } }
	/// <summary>
	/// Example: a row built from a FriendInfo has no record, so State is eNone and isActive is
	/// false. A record whose deadline counter is no longer valid reads eTimeOut whatever its code.
	/// </summary>
	public EState State		{ get{ return m_Roc == null ? EState.eNone : ( !Limit.isValid ? EState.eTimeOut : GetState( m_Roc.State ) ); } }
	public int RocState		{ get{ return ( m_Roc == null ? 0 : m_Roc.State ); } }

	public bool isNone		{ get{ return State == EState.eNone; } }
	public bool isEnd		{ get{ return State == EState.eEnd; } }
	public bool isTimeOut	{ get{ return State == EState.eTimeOut; } }
	public bool isActive	{ get{ return isNone == false; } }

	public TimeLimitCounter Limit	{ get{ return m_Limit; } }

	// 生成
	public TradeListInfo( ZALDENEX.Net.RocTrade roc )
	{
		m_Roc	= roc;
		// Only this constructor starts the deadline counter, using the record's DeleteDate.
		m_Limit.UpdateJST( (ulong)roc.DeleteDate );
	}

	public TradeListInfo( OtherPlayerInfo info )
	{
		m_Info = info;
	}

	public TradeListInfo( ZALDENEX.FriendInfo info )
	{
		m_Friend = info;
	}

	// 削除
	public void Dispose()
	{
		// All sources and the counter are cleared, so the identity properties and Limit must not
		// be read after Dispose.
		m_Limit		= null;
		m_Roc		= null;
		m_Info		= null;
		m_Friend	= null;
	}



	public static EState GetState( int state )
	{
		// The raw code is cast to ServerDefine and matched against seven specific members; any
		// other value yields eNone.
		switch( (ZALDENEX.Net.ServerDefine)state ){
			case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_CONSTRAINT : return EState.eSend;
			case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_DENIED : return EState.eRecieve;
			case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_TRANSFER : return EState.eResend;
			case ZALDENEX.Net.ServerDefine.DLG_MAINTENANCE: return EState.eRerecieve;
			case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_INT: return EState.eTimeOut;
			case ZALDENEX.Net.ServerDefine.NODLG_BOOT: return EState.eCancel;
			case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_ABI: return EState.eEnd;
		}
		return EState.eNone;
	}
}
