/*
 * Keeps the coin-bonus and item-bonus event records from the latest server sync and answers
 * questions about them. When a record is missing, the getters fall back to defaults: 0 for the
 * coin side, and -1 or an empty string for the item side. UpdateFrom clears both records and then
 * keeps only the first element of each server array. The remaining-time text feeds an event's end
 * time into that event's own TimeLimitCounter and then formats the counter. getItemLeftHour and
 * getCoinLeftHour read whatever the matching Set...TimeLimitText call last left in the counter.
 */
using UnityEngine;
using System.Collections;
using ZALDENEX.Net;

public class PlayerCoinBonusEventInfo
{
	RocCoinBonusEventCoin		m_RocCoinBonusEventCoin		= null;
	RocCoinBonusEventItem		m_RocCoinBonusEventItem		= null;

	TimeLimitCounter			m_CoinTimeLimit				= new TimeLimitCounter();
	TimeLimitCounter			m_ItemTimeLimit				= new TimeLimitCounter();

    public PlayerCoinBonusEventInfo()
    {
    }

	// イベント中かどうか
	public bool	isBonusEventCoinActive	{
		get{
			// Active only when a coin record is held, its template id is nonzero and its remaining
			// count is nonzero. For example, a record with 0 uses left counts as inactive.
			if( m_RocCoinBonusEventCoin != null ) {
				if( BonusEventCoinTemplateId == 0 ) {
					return false;
				}
				if( BonusEventCoinLeftCount == 0 ) {
					return false;
				}
				return true;
			}

			return false;
		}
	}

	public bool	isBonusEventItemActive	{
		get{
			if( m_RocCoinBonusEventItem != null ){

				// The item event needs both a nonzero template id and a nonzero NextPurchase to
				// count as active.
				if( m_RocCoinBonusEventItem.BonusItemEventTemplateId == 0 ) {
					return false;
				}
				if( m_RocCoinBonusEventItem.NextPurchase == 0 ) {
					return false;
				}

				return true;
			}
			return false;
		}
	}

	//ボーナス対象のCoinショップのID
	public int		BonusEventCoinTemplateId	{
		get{
			if( m_RocCoinBonusEventCoin != null ) {
				return m_RocCoinBonusEventCoin.BonusCoinEventTemplateId;
			}
			return 0;
		}
	}
	// Coinボーナスの残り回数
	public int		BonusEventCoinLeftCount		{
		get{
			if( m_RocCoinBonusEventCoin != null ) {
				return m_RocCoinBonusEventCoin.RemainingNum;
			}
			return 0;
		}
	}

	//ボーナス対象のコインショップの説明文のID
	public int		BonusEventItemTemplateId	{
		get{
			if( m_RocCoinBonusEventItem != null ) {
				return m_RocCoinBonusEventItem.BonusItemEventTemplateId;
			}
			// -1, not 0, marks "no item record" for this getter and the two item getters below.
			return -1;
		}
	}
	// Itemボーナス進行度

	/// <summary>
	/// メッセージ表示対象インデックス
	/// </summary>
	public int		BonusEventItemNextIndex	{
		get{
			if( m_RocCoinBonusEventItem != null) {
				return m_RocCoinBonusEventItem.NextIndex;
			}
			return -1;
		}
	}

	public int		BonusEventItemNextPurchase	{
		get{
			if( m_RocCoinBonusEventItem != null) {
				return m_RocCoinBonusEventItem.NextPurchase;
			}
			return -1;
		}
	}

	public string	BonusEventItemEventImgURL	{
		get{
			if( m_RocCoinBonusEventItem != null
			   && m_RocCoinBonusEventItem.CoinBonusImg != null ) {
				return m_RocCoinBonusEventItem.CoinBonusImg;
			}
			// Also returns empty when a record is held but carries no image string, so callers
			// never receive null.
			return string.Empty;
		}
	}

    public void Init()
    {
        Reset();
    }
    public void Dispose()
    {
		m_RocCoinBonusEventCoin	= null;
		m_RocCoinBonusEventItem	= null;
    }
    public void Reset()
    {
    }

	// サーバーデータとの同期
	public void UpdateFrom(RocCoinBonusEvent rocCoinBonusEvent)
	{
		// Both records are cleared first, so a sync whose array is missing or empty drops the
		// previous event instead of keeping it.
		m_RocCoinBonusEventCoin	= null;
		m_RocCoinBonusEventItem	= null;
		// サーバー側で修正するので配列指定している
		if( rocCoinBonusEvent.BonusEventCoin != null
		    && rocCoinBonusEvent.BonusEventCoin.Length > 0 ) {
			m_RocCoinBonusEventCoin	= rocCoinBonusEvent.BonusEventCoin[ 0 ];
		}
		// サーバー側で修正するので配列指定している
		if( rocCoinBonusEvent.BonusEventItem != null
		    && rocCoinBonusEvent.BonusEventItem.Length > 0 ) {
			m_RocCoinBonusEventItem	= rocCoinBonusEvent.BonusEventItem[ 0 ];
		}
	}

	//-------------------------------------------------------------.

	/// <summary>
	/// Item残り時間表示用処理
	/// </summary>
	public string	SetItemTimeLimitText( string text )
	{
		// Reads the end time from the held item record, so UpdateFrom must have stored an item
		// record before this is called.
		m_ItemTimeLimit.UpdateJST( m_RocCoinBonusEventItem.EndDatetime );
		return SetTimeLimitText( m_ItemTimeLimit, text );
	}

	public int	getItemLeftHour()
	{
		// Whole hours left, with minutes and seconds dropped. For example, RestDay 2 and RestHour
		// 5 give 2*24+5 = 53.
		return m_ItemTimeLimit.RestDay * 24 + m_ItemTimeLimit.RestHour;
	}

	/// <summary>
	/// Coin残り時間表示用処理
	/// </summary>
	public string	SetCoinTimeLimitText( string text )
	{
		// Same flow as the item version, but it reads the coin record's end time and uses the
		// separate coin counter.
		m_CoinTimeLimit.UpdateJST( m_RocCoinBonusEventCoin.EndDatetime );
		return SetTimeLimitText( m_CoinTimeLimit, text );
	}

	public int	getCoinLeftHour()
	{
		// Reads the counter as the last SetCoinTimeLimitText left it, so call that first to get a
		// fresh value.
		return m_CoinTimeLimit.RestDay * 24 + m_CoinTimeLimit.RestHour;
	}

	/// <summary>
	/// 残り時間表示処理
	/// m_RocCoinBonusEventCoinがnullのまま表示を呼び出すとダメなのでtlc引数を用意しています
	/// </summary>
	private string	SetTimeLimitText( TimeLimitCounter tlc, string text )
	{
		if( tlc == null ) {
			return string.Empty;
		}

		// The order fixes the placeholders: {0} is days, {1} hours, {2} minutes and {3} seconds.
		ArrayList	args	= new ArrayList();
		args.Add(tlc.RestDay);
		args.Add(tlc.RestHour);
		args.Add(tlc.RestMin);
		args.Add(tlc.RestSec);

		// Four values are already added and EArgs.eNum is 4, so this loop adds nothing here. It
		// only pads missing slots with "--" up to eNum.
		for( int i = args.Count; i < (int)EArgs.eNum; i++ ) {
			args.Add( "--" );
		}

		// For example, the text "{0}d {1}h" with 1 day and 3 hours left gives "1d 3h". A
		// placeholder index above 3 makes string.Format throw a FormatException.
		return string.Format( text, args.ToArray() );
	} 

	/// <summary>
	/// Only the member count (eNum) is used in this file, as the number of format arguments.
	/// </summary>
	private enum EArgs : int	{
		/// <summary>
		/// yy:mm
		/// </summary>
		eMonth	= 0,
		/// <summary>
		/// yy:dd
		/// </summary>
		eDay,
		/// <summary>
		/// hh:mm
		/// </summary>
		eHour,
		/// <summary>
		/// mm:ss
		/// </summary>
		eMin,
		/// <summary>
		/// Max
		/// </summary>
		eNum,
	}
}
