/*
 * Client-side state of one trade: dates, a state code and a new flag copied from a RocTradeInfo,
 * plus four AttachmentMng lists for what this player and the other player send and request. When
 * the state code is 2, a separate list is built from the other player's send list at construction.
 * IsResendEnable compares the live list against that copy. Dispose releases the four lists.
 */
using UnityEngine;
using ZALDENEX.Net;
// 交換情報
public class TradeInfo
{
	// メンバ
	AttachmentMng	m_ResendList = null;

	AttachmentMng	m_mySendList		= new AttachmentMng( true );
	AttachmentMng	m_myRequestList		= new AttachmentMng( true );
	AttachmentMng	m_otherSendList		= new AttachmentMng( true );
	AttachmentMng	m_otherRequestList	= new AttachmentMng( true );


	// 現在のユーザー側情報
	public long RegisterDate{ get; private set; }
	public long DeleteDate{ get; private set; }
	public int State{ get; private set; }
	public bool isNew{ get; private set; }


	// プロパティ
	public TradeListInfo.EState InfoState{ get{ return TradeListInfo.GetState(State); } }
	public AttachmentMng SendList{ get{ return m_mySendList; } }
	public AttachmentMng RequstList{ get{ return m_myRequestList; } }
	public AttachmentMng OtherSendList{ get{ return m_otherSendList; } }
	public AttachmentMng OtherRequestList{ get{ return m_otherRequestList; } }



	// 構築
	public TradeInfo( RocTradeInfo roc )
	{
		RegisterDate		= roc.RegisterDate;
		DeleteDate			= roc.DeleteDate;
		State				= roc.State;
		// Any positive IsNew counts as new; zero or negative does not.
		isNew				= roc.IsNew > 0;
		SetInfo( m_mySendList, roc.PlayerSendList, false );
		SetInfo( m_myRequestList, roc.PlayerRequestList, true );
		SetInfo( m_otherSendList, roc.TargetPlayerSendList, true );
		SetInfo( m_otherRequestList, roc.TargetPlayerRequestList, true );

		// This copy is what IsResendEnable later compares the other player's send list against.
		if( State == 2 ){ // 再送できる
			m_ResendList = new AttachmentMng( m_otherSendList, true );
		}
		else{
			m_ResendList = null;
		}
	}


	/// <summary>
	/// Empty trade: zero dates and state, fresh empty lists and no resend copy, so IsResendEnable
	/// returns true.
	/// </summary>
	public TradeInfo()
	{
		RegisterDate		= 0L;
		DeleteDate			= 0L;
		State				= 0;
		isNew				= false;
		m_mySendList		= new AttachmentMng( true );
		m_myRequestList	= new AttachmentMng( true );
		m_otherSendList	= new AttachmentMng( true );
		m_otherRequestList	= new AttachmentMng( true );
		m_ResendList		= null;
	}

	// 削除
	public void Dispose()
	{
		if( m_otherRequestList != null ){
			m_otherRequestList.Dispose();
			m_otherRequestList = null;
		}
		if( m_otherSendList != null ){
			m_otherSendList.Dispose();
			m_otherSendList = null;
		}
		if( m_myRequestList != null ){
			m_myRequestList.Dispose();
			m_myRequestList = null;
		}
		if( m_mySendList != null ){
			m_mySendList.Dispose();
			m_mySendList = null;
		}
	}
	// 再送できるか？
	public bool IsResendEnable()
	{
		// Without a copy (the state was not 2), resending is always allowed.
		if( m_ResendList == null ){
			return true;
		}

		return m_ResendList.IsDiff( m_otherSendList );
	}
	// -------------------------------------------
	// 作成
	// -------------------------------------------
	// 内部構築を省くためにメソッド化
	private void SetInfo( AttachmentMng attachment, RocTradeEntry[] roc, bool isRequest )
	{
		// A null array adds nothing; otherwise each entry becomes one AttachmentInfo, in array
		// order.
		for( int i = 0; roc != null && i < roc.Length; i ++ ){
			attachment.AddInfo( new AttachmentInfo( roc[i] ) );
		}
	}
}
