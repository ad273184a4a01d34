/*
 * Holds the client's trade state: the trade list from the server, the open trade (TradeInfo) with
 * its send, request and other-side lists, and a mode that chooses which list new attachments go
 * to. The UpdateFrom overloads rebuild this state from server responses. The Request methods call
 * the network API and report results through callbacks, several of them chaining a second request
 * on success. The private card-matching helpers pair the other player's requested cards with cards
 * already in the send list or with owned cards, and RequestTradeComplete and RequestTradeResend
 * send those pairings.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using ZALDENEX.Net;


public class TradeMng
{
	// ----------------------------- Enum
	public enum ETradeSelMode {
		/// <summary>
		/// eMySend routes to SendList, eMyRequest to RequstList and eOtherSend to OtherSendList,
		/// both in AddTradeInfo and in GetActiveAttachment.
		/// </summary>
		eMySend,
		eMyRequest,
		eOtherSend
	}


	// ----------------------------- Field
	private ETradeSelMode		m_Mode		= ETradeSelMode.eMySend;
	private List<TradeListInfo>	m_TradeList	= new List<TradeListInfo>();
	private TradeInfo			m_TradeInfo	= new TradeInfo();
    private int m_isChange = 0;
    /// <summary>
    /// The number of trades marked isNew in the last list update; rebuilt by
    /// UpdateFrom(RocTradeList).
    /// </summary>
    private int m_UnreadNum = 0;
	
	// ----------------------------- Proerty
	public AttachmentMng SendAttachmentMng	{ get; private set; }
	public TradeInfo TradeInfo				{ get { return m_TradeInfo; } }
	public ETradeSelMode Mode				{ get { return m_Mode; } set { m_Mode = value; } }
	public int TradeListTotal				{ get { return m_TradeList.Count; } }
	public int TradeNum						{ get; private set; }
    public int isChange {
        get {
            return m_isChange;
        }
    }
    public int UnreadNum {
        get {
            return m_UnreadNum;
        }
    }


	// ------------------------------- Core Method

	/// <summary>
	/// 初期化メソッド
	/// </summary>
	public void Init()
	{
		m_TradeList		= new List<TradeListInfo>();
		m_TradeInfo		= new TradeInfo();
		// SendAttachmentMng exists only after Init or Reflesh; before that it is null.
		SendAttachmentMng	= new AttachmentMng(false);
		TradeNum			= 0;
	}

	/// <summary>
	/// 破棄メソッド
	/// </summary>
	public void Dispose()
	{
		// Each member is disposed and then set to null, so a second Dispose does nothing. After
		// Dispose the list and the trade info are null until Init runs again.
		if( SendAttachmentMng != null )
		{
			SendAttachmentMng.Dispose();
			SendAttachmentMng = null;
		}

		if( m_TradeInfo != null )
		{
			m_TradeInfo.Dispose();
			m_TradeInfo = null;
		}

		if( m_TradeList != null )
		{
			foreach( TradeListInfo info in m_TradeList )
			{
				info.Dispose();
			}
			m_TradeList.Clear();
			m_TradeList = null;
		}
	}




	// ------------------------------- Method

	/// <summary>
	/// Append情報を追加
	/// </summary>
	/// <param name="info">追加する情報</param>
	public void AddTradeInfo(AttachmentInfo info)
	{
		// The target list depends on the current mode, which starts as eMySend and goes back to it
		// in Reflesh.
		switch(m_Mode)
		{
		case ETradeSelMode.eMySend:
			TradeInfo.SendList.AddInfo(info);
			break;
		case ETradeSelMode.eMyRequest:
			TradeInfo.RequstList.AddInfo(info);
			break;
		case ETradeSelMode.eOtherSend:
			TradeInfo.OtherSendList.AddInfo(info);
			break;
		}
		Debug.Log ("AddInfo -> " + m_Mode.ToString ());
	}





	public void ReplaceTradeInfo(AttachmentInfo delete, AttachmentInfo replace)
	{
	}



	public AttachmentMng GetActiveAttachment()
	{
		switch(m_Mode)
		{
		case ETradeSelMode.eMySend:
			return TradeInfo.SendList;
		case ETradeSelMode.eMyRequest:
			return TradeInfo.RequstList;
		case ETradeSelMode.eOtherSend:
			return TradeInfo.OtherSendList;
		}
		// Reached only if m_Mode holds a value outside the three enum members.
		return null;
	}

	public TradeListInfo GetTrade(int idx)
	{
		// Returns null when idx is at or past the end of the list.
		if( idx >= TradeListTotal )
		{
			return null;
		}

		return m_TradeList[idx];
	}

    /// <summary>
    /// トレード情報取得
    /// </summary>
    /// <param name="info">取得したい情報</param>
    /// <returns>情報が無かった場合はnullを返す</returns>
	public TradeListInfo GetTrade(TradeListInfo info)
	{
		if( info == null )
		{
			return null;
		}
		TradeListInfo ret = null;
        // A trade is identified by PlayerId together with RegisterDate. The first matching stored
        // instance is returned, not the argument.
        foreach (var value in m_TradeList)
        {
            if (value.PlayerId != info.PlayerId) continue;
            if (value.RegisterDate != info.RegisterDate) continue;
            ret = value;
            break;
        }

		return ret;
	}

	public TradeListInfo[] GetTradeList()
	{
		// Returns a new array, so callers cannot change the stored list through it.
		return m_TradeList.ToArray ();
	}

	/// <summary>
	/// 初期化して再取得するメソッド
	/// </summary>
	public void Reflesh()
	{
		// Unlike Init, this also resets the mode to eMySend. It clears the existing list in place
		// and leaves TradeNum unchanged.
		SendAttachmentMng	= new AttachmentMng(false);
		m_TradeList.Clear();
		m_TradeInfo			= new TradeInfo();
		m_Mode				= ETradeSelMode.eMySend;
	}

	public bool IsTrade(int playerId)
	{
        // Trades with this player that are not active are ignored; the first active one gives
        // true.
        foreach (var value in m_TradeList)
        {
            if (value.PlayerId != playerId) continue;
            if (value.isActive) return true;
        }
        return false;
	}

	public void NewTrade()
	{
		m_TradeInfo = new TradeInfo();
	}

	public bool IsCardRequest()
	{
		List<AttachmentInfo> list = TradeInfo.OtherRequestList.GetTypeInfo(AttachmentInfo.EItemType.eCard);
		return list.Count > 0;
	}

	/// <summary>
	/// True when the other side requests cards that the send list does not cover one to one.
	/// Different counts give true at once. Otherwise each requested card must match a distinct sent
	/// card, and a matched card is removed so it cannot cover a second request. Example: requests
	/// {A, A} and sent {A, B}: the first A takes the sent A, the second finds no match, so the
	/// result is true.
	/// </summary>
	public bool IsCardRequestOther()
	{
		if( !IsCardRequest() )
		{
			return false;
		}

		List<AttachmentInfo> list1 = TradeInfo.OtherRequestList.GetTypeInfo(AttachmentInfo.EItemType.eCard);
		List<AttachmentInfo> list2 = TradeInfo.SendList.GetTypeInfo(AttachmentInfo.EItemType.eCard);

		if( list1.Count != list2.Count )
		{
			return true;
		}


		foreach (var value1 in list1)
		{
		      int idx = list2.FindIndex(obj => value1.IsFixedCardItem(obj));
		      if( idx != -1 )
		      {
		          list2.RemoveAt(idx);
		      }else{
		          return true; ;
		      }
		}

		return false;
	}
		
	/// <summary>
	/// Only item-type requests are checked, and the player must own at least Num of each. Cards and
	/// other types are skipped, so an empty request list gives true.
	/// </summary>
	public bool IsItemComplete()
	{
		bool complete = true;
		AttachmentInfo[] requestTmpList = TradeInfo.OtherRequestList.GetCSVArray();
		
		for( int i = 0; i < requestTmpList.Length; i++ )
		{
			if( requestTmpList[i].ItemType != (int)AttachmentInfo.EItemType.eItem ) { continue; }
			if( GameMng.Inst.PlayerInfo.Value.Item.GetCnt(requestTmpList[i].TemplateId) >= requestTmpList[i].Num ){ continue; }
			complete = false;
		}
		
		return complete;
	}

	/// <summary>
	/// Counts the non -1 entries of both pairing lists and compares the total with the number of
	/// requested cards. Example: 3 requested cards, 1 matched in the send list and 2 matched to
	/// owned cards gives 3 &gt;= 3, so true.
	/// </summary>
	public bool IsCardComplete()
	{
		List<AttachmentInfo> list = TradeInfo.OtherRequestList.GetTypeInfo(AttachmentInfo.EItemType.eCard);


		int[] requestTmpList = null;
		int checkNum = 0;

		requestTmpList = GetTradeCompleteEntryCardIdxListCSV();
		if (requestTmpList != null) {
			foreach (var value in requestTmpList) {
				if (value == -1) continue;
				checkNum ++;
			}
		}

		requestTmpList = GetTradeCompleteCardIdxListCSV();
		if (requestTmpList != null) {
			foreach (var value in requestTmpList) {
				if (value == -1) continue;
				checkNum ++;
			}
		}


		return (checkNum >= list.Count);
	}

	/// <summary>
	/// Returns the requested cards that no sent card covers. Each sent card removes the first
	/// request it satisfies. Example: requests {A, B} with A sent leaves {B}.
	/// </summary>
	public AttachmentInfo[] GetRequestSelectCardList()
	{
		List<AttachmentInfo> reqList = TradeInfo.OtherRequestList.GetTypeInfo(AttachmentInfo.EItemType.eCard);
		List<AttachmentInfo> sendList = TradeInfo.SendList.GetTypeInfo(AttachmentInfo.EItemType.eCard);

        AttachmentInfo target = null;

        var idx2 = -1;
		for( int i = 0; i < sendList.Count; i++ )
		{
		    target = sendList[i];

		    idx2 = reqList.FindIndex(item => item.IsFixedCardItem(target));

		    if (idx2 == -1) continue;

		    reqList.Remove (reqList[idx2]);
		}

		return reqList.ToArray ();
	}

	// 依頼カードに紐づいたインデックスリスト
	private int[] GetTradeCompleteCardIdxListCSV(bool isPerfect = false)
	{
		// isPerfect is passed through to IsCardMatch. RequestTradeComplete and RequestTradeResend
		// pass true, while IsCardComplete uses the default false.
		return GetTradeCardIdxList (TradeInfo.OtherRequestList.GetCSVArray(), isPerfect);
	}

	// 依頼カードに紐づいたインデックスリスト
	private int[] GetTradeCardIdxList(AttachmentInfo[] source, bool isPerfect)
	{
		// The result has one entry per source entry, in the same order. It holds the UniqueCardID
		// of a matching owned trade card, or -1 for non-card entries, for requests already covered
		// by a sent card, or when no owned card matches.
		List<int> list = new List<int>();

		List<CardInfo> cardList = CardSort.GetTradeCardList();
		List<AttachmentInfo> sendList = TradeInfo.SendList.GetTypeInfo(AttachmentInfo.EItemType.eCard);

		for( int i = 0; i < source.Length; i++ )
		{
			if( source[i].ItemType != (int)AttachmentInfo.EItemType.eCard )
			{
				list.Add(-1);
				continue;
			}

			int idx1 = sendList.FindIndex( delegate(AttachmentInfo obj) {
				return source[i].IsFixedCardItem(obj);
			});
			if( idx1 != -1 )
			{
				// The sent card is removed so it cannot cover a later request as well.
				sendList.RemoveAt( idx1 );
				list.Add (-1);
				continue;
			}

			int idx2 = cardList.FindIndex( delegate(CardInfo cd) { 
				if( !source[i].IsCardMatch(cd, isPerfect) )
				{
					return false;
				}
				// Rejects owned cards whose UniqueCardID was already assigned to an earlier
				// request, so one card is never paired twice.
				int id = list.FindIndex( delegate(int uniqueId)	{
					return uniqueId == cd.UniqueCardID;
				});
				if( id == -1 ) { return true; }
				return false;
			});
			if( idx2 != -1 )
			{
				list.Add( cardList[idx2].UniqueCardID );
				continue;
			}

            list.Add(-1);
        }

		return list.ToArray ();
	}

	// 依頼カードに紐づいたインデックスリスト
	private int[] GetTradeCompleteEntryCardIdxListCSV()
	{
		// For each requested entry, finds the position in the send list of a card with the same
		// template, and also the same Personal and Level where the request sets them. Non-card
		// entries and unmatched requests get -1. Unlike GetTradeCardIdxList, this returns
		// send-list positions, not card IDs.
		AttachmentInfo[] info = TradeInfo.OtherRequestList.GetCSVArray();
		List<AttachmentInfo> sendList = TradeInfo.SendList.GetCSVList();

		List<int> list = new List<int>();

		for( int i = 0; i < info.Length; i++ )
		{
			if( info[i].ItemType != (int)AttachmentInfo.EItemType.eCard )
			{
				list.Add(-1);
				continue;
			}

			int idx1 = sendList.FindIndex( delegate(AttachmentInfo atc) {
				if( !atc.isCard ) { return false; }
				if( info[i].TemplateId != atc.TemplateId ) { return false; }
				if( info[i].isPersonal && info[i].Personal != atc.Personal ) { return false; }
				if( info[i].isLevel && info[i].Level != atc.Level ) { return false; }
				for( int j = 0; j < list.Count; j++ ) {
					// Skips an offered card whose send index was already assigned to an earlier
					// request.
					if( list[j] != -1 && sendList[list[j]] == atc ) { return false; }
				}
                
				return true;
			});

		    list.Add (idx1);
		}

		return list.ToArray ();
	}
	
	/// <summary>
	/// JSONから通信用データを更新するメソッド
	/// </summary>
	/// <param name="roc">元になる情報</param>
	public void UpdateFrom(ZALDENEX.Net.RocTradeList roc)
	{
		// The list and counters are cleared before the null checks, so a null response leaves an
		// empty list with zero unread.
		m_TradeList.Clear();
        m_UnreadNum = 0;
        m_isChange = 0;

        if (roc == null) return;
        if( roc.TradeList == null ) return;

        for (int i = 0; i < roc.TradeList.Length; i++)
        {
            m_TradeList.Add(new TradeListInfo(roc.TradeList[i]));
            // Index i lines up with TradeList[i] because the list was cleared just before the
            // loop.
            m_UnreadNum += m_TradeList[i].isNew ? 1 : 0;
        }
    }

	
	/// <summary>
	/// JSONから通信用データを更新するメソッド
	/// </summary>
	/// <param name="roc">元になる情報</param>
	public void UpdateFrom(ZALDENEX.Net.RocTradeInfo roc)
	{
		if( roc == null )
		{
			return;
		}

        // A null response keeps the current TradeInfo. Otherwise it is replaced by a new one built
        // from the response.
        var value = new TradeInfo(roc);

        m_TradeInfo = value;
	}

	/// <summary>
	/// JSONから通信用データを更新するメソッド
	/// </summary>
	/// <param name="roc">元になる情報</param>
	public void UpdateFrom( RocTradeResult roc)
	{
		if( roc == null )
			return;
		
		// Only these three state values apply the DisposeList entries to PlayerInfo; any other
		// state changes nothing.
		switch( (ServerDefine)roc.State )
		{
		case ServerDefine.ACCOUNT_STATUS_CONSTRAINT:
		case ServerDefine.ACCOUNT_STATUS_TRANSFER:
		case ServerDefine.ITEM_TYPE_GEM_ABI:
			if( roc.DisposeList == null )
				break;
			foreach( RocValueInfo vinfo in roc.DisposeList )
			{
				GameMng.Inst.PlayerInfo.UpdateFrom( vinfo );
			}
			break;
		}
	}
	
	public void UpdateFrom(ZALDENEX.Net.RocPlayerAsync roc)
	{
		m_isChange = 0;
	}



	// ------------------------- Requests
	
	public void RequestGetTradeList(Action<bool> didLoad, bool isLoad = true)
	{
		// didLoad is called without a null check on every path, so it must not be null. With
		// isLoad false it reports success without any network call.
		if( !isLoad )
		{
			didLoad(true);
			return;
		}
		// The trade list is requested only after the player sync succeeds; a failed sync reports
		// false and stops there.
		ZALDENEXNetManager.SharedInstance.NetAPI.Player.RequestPlayerGetAsync(delegate(bool isAsync) {
			if( !isAsync )
			{
				didLoad(false);
				return;
			}
			ZALDENEXNetManager.SharedInstance.NetAPI.Trade.RequestTradeGetList( delegate(bool isGet) {
				didLoad(isGet);
			});
		}, false);
	}
	
	public void RequestSetRead(TradeListInfo list, Action<bool> didLoad)
	{
		// On success it marks the trade read and then fetches its details, and didLoad receives
		// the result of that fetch.
		ZALDENEXNetManager.SharedInstance.NetAPI.Trade.RequestTradeSetRead(list.PlayerId, list.RegisterDate, delegate(bool isRead) {
			if( !isRead )
			{
				didLoad(false);
				return;
			}
			RequestGetTradeInfo( list, didLoad );
		});
	}

	public void RequestGetTradeInfo(TradeListInfo list, Action<bool> didLoad)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Trade.RequestTradeGetInfo(list.PlayerId, list.RegisterDate, didLoad);
	}

	public void RequestTradeSend(int playerId, AttachmentEncoder send, AttachmentEncoder request, Action<bool, bool> didLoad)
	{
		// On success the deck index is refreshed and the reload flag is reported as true. On
		// failure the server's reload flag is passed on.
		ZALDENEXNetManager.SharedInstance.NetAPI.Trade.RequestTradeSendTrade(playerId, send, request, delegate(bool isSend, bool reload) {
			if( !isSend )
			{
				didLoad(false, reload);
				return;
			}
			GameMng.Inst.PlayerInfo.Deck.UpdateDeckIndex();
			didLoad(true, true);
		});
	}

	public void RequestTradeRemove(TradeListInfo info, Action<bool, bool> didLoad)
	{
		// A successful cancel is followed by a gain request for the same trade, and that request's
		// result goes straight to didLoad.
		ZALDENEXNetManager.SharedInstance.NetAPI.Trade.RequestTradeCancel(info.PlayerId, info.RegisterDate, delegate(bool isCancel, bool isReload) {
			if( !isCancel )
			{
				didLoad(false, isReload);
				return;
			}
			ZALDENEXNetManager.SharedInstance.NetAPI.Trade.RequestGain(info.PlayerId, info.RegisterDate, didLoad);
		});
	}
	
	public void RequestTradeGain(TradeListInfo info, Action<bool, bool> didLoad)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Trade.RequestGain(info.PlayerId, info.RegisterDate, didLoad);
	}

	public void RequestTradeComplete(TradeListInfo info, Action<bool, bool> didLoad)
	{
		// Both pairing lists are computed from the current TradeInfo at call time, with exact
		// matching for owned cards.
		int[] inputCardList =  GetTradeCompleteCardIdxListCSV(true);
		int[] inputEntryCardList = GetTradeCompleteEntryCardIdxListCSV();

		ZALDENEXNetManager.SharedInstance.NetAPI.Trade.RequestTradeEnd(info, inputCardList, inputEntryCardList, delegate(bool isComplete, bool reload) {
			if( !isComplete )
			{
				didLoad(false, reload);
				return;
			}
			GameMng.Inst.PlayerInfo.Deck.UpdateDeckIndex();
			didLoad(true, true);
		});
	}

	public void RequestTradeResend(TradeListInfo info, AttachmentEncoder otherSend, Action<bool, bool> didLoad)
	{
		// Only the owned-card pairing is sent here; send-list positions are not included.
		int[] inputCardList =  GetTradeCompleteCardIdxListCSV(true);
		ZALDENEXNetManager.SharedInstance.NetAPI.Trade.RequestTradeResendTrade(info.PlayerId, info.RegisterDate, inputCardList, otherSend, delegate(bool isSend, bool reload) {
			if( !isSend )
			{
				didLoad(false, reload);
				return;
			}
			GameMng.Inst.PlayerInfo.Deck.UpdateDeckIndex();
			didLoad(true, true);
		});
	}

	public void RequestTradeSearch(string name, Action<bool> didLoad, bool isLoad = false)
	{
        // isLoad defaults to false, so the search runs only when the caller passes true; otherwise
        // success is reported at once.
        if (!isLoad) { didLoad(true); return; }
		ZALDENEXNetManager.SharedInstance.NetAPI.Trade.RequestPlayerSearch(name, didLoad);
	}
}
