/*
 * Holds the coin deposit entries the server sends. UpdateFrom rebuilds the whole array, one
 * CoinDepositInfo per server entry, in server order.
 */
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// コイン入金用処理情報
/// </summary>
public class PlayerCoinDepositInfo
{
	CoinDepositInfo[]				m_CoinDepositAry	= null;


    public PlayerCoinDepositInfo()
    {
    }

    public void Init()
    {
        Reset();
    }
    public void Dispose()
    {
		if( m_CoinDepositAry != null ) {
			for( int i = 0; i < m_CoinDepositAry.Length; i++ ) {
				if( m_CoinDepositAry[ i ] != null ) {
					m_CoinDepositAry[ i ]	= null;
				}
			}
			m_CoinDepositAry	= null;
		}
    }
    public void Reset()
    {
		// Starts from an empty array rather than null, so getCoinDepositInfoAry returns something
		// a caller can loop over. After Dispose it returns null.
		m_CoinDepositAry	= new CoinDepositInfo[ 0 ];
    }

	public CoinDepositInfo[]	getCoinDepositInfoAry()
	{
		return m_CoinDepositAry;
	}

	// サーバーから構成を配信してもらう
	public void	UpdateFrom( RocCoinDepositList rocCoinDepositList )
	{
		// A null list leaves the current entries untouched.
		if( rocCoinDepositList == null ) { return; }

		m_CoinDepositAry	= new CoinDepositInfo[rocCoinDepositList.CoinDepositList.Length];
		for( int i = 0; i < m_CoinDepositAry.Length; i++ ) {
			m_CoinDepositAry[ i ]	= CoinDepositInfo.CreateShopInfo( rocCoinDepositList.CoinDepositList[ i ] );
		}
	}
};
