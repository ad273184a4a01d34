/*
 * Keeps the coin shop entries from the server. A full list replaces the whole array, while a
 * single-entry update replaces only the entry with the same ItemTemplateId.
 */
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// コイン購入処理
/// </summary>
public class PlayerShopInfo
{
	ShopInfo[]				m_ShopAry		= null;


    public PlayerShopInfo()
    {
    }

    public void Init()
    {
        Reset();
    }
    public void Dispose()
    {
		if( m_ShopAry != null ) {
			for( int i = 0; i < m_ShopAry.Length; i++ ) {
				if( m_ShopAry[ i ] != null ) {
					m_ShopAry[ i ]	= null;
				}
			}
			m_ShopAry	= null;
		}
    }
    public void Reset()
    {
		m_ShopAry		= new ShopInfo[ 0 ];
    }

	/// <summary>
	/// 情報取得用
	/// </summary>
	/// <returns>The shop info by I.</returns>
	/// <param name="templateID">Template I.</param>
	public ShopInfo	getShopInfoByID( int templateID )
	{
		// Linear search that returns the first match, or null. It needs Init or UpdateFrom to have
		// set the array, since Dispose leaves it null.
		for( int i = 0; i < m_ShopAry.Length; i++ ) {
			if( templateID == m_ShopAry[ i ].ItemTemplateId ) {
				return m_ShopAry[ i ];
			}
		}
		return null;
	}

	// サーバーから構成を配信してもらう
	public void	UpdateFrom( RocCoinShopList rocCoinShopList )
	{
		if( rocCoinShopList == null ) { return; }

		// Rebuilds the array, one ShopInfo per server entry, in server order.
		m_ShopAry	= new ShopInfo[rocCoinShopList.CoinShopList.Length];
		for( int i = 0; i < m_ShopAry.Length; i++ ) {
			m_ShopAry[ i ]	= ShopInfo.CreateShopInfo( rocCoinShopList.CoinShopList[ i ] );
		}
	}
	// 変更分の購入情報を書き換える
	public void	UpdateFrom( RocCoinShop rocCoinShop )
	{
		if( m_ShopAry == null ) { return; }
		if( rocCoinShop == null ) { return; }

		// Replaces only the first entry with the same template id. An update for a template not in
		// the array is ignored.
		for( int i = 0; i < m_ShopAry.Length; i++ ) {
			if( rocCoinShop.ItemTemplateId == m_ShopAry[ i ].ItemTemplateId ) {
				m_ShopAry[ i ]	= ShopInfo.CreateShopInfo( rocCoinShop );
				break;
			}
		}
	}
};
