/*
 * Keeps one CBUIDeckCard per card slot in a deck row and marks beaten cards. Init must run first.
 * Until it does, or if it gets an empty name array, the array stays null and Beat and AllBeat do
 * nothing.
 */
using UnityEngine;

/// <summary>
/// デッキUIデータ
/// </summary>
public class CBUIDeck
{
	#region variables
	// カード情報
	private CBUIDeckCard[] m_UIDeckCardAry;
	// カード枚数
	private int m_CardNum;
	#endregion variables

	#region public method
	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="cardNameAry">カード配列パス</param>
	/// <param name="bcd">カードデータ</param>
	/// <param name="cardNum">カード枚数</param>
	public void Init( string[] cardNameAry, BattleCardInfo[] bcd, int cardNum )
	{
		if( cardNameAry.Length <= 0 ){
			return;
		}

		// UIデータ領域確保
		m_UIDeckCardAry = new CBUIDeckCard[cardNameAry.Length];
		for( int i = 0; i < m_UIDeckCardAry.Length; ++i ){
			m_UIDeckCardAry[i] = new CBUIDeckCard();
			m_UIDeckCardAry[i].Init( "Panel/CardRoot/" + cardNameAry[i] );
		}
		// 枚数がUIデータ数より少なかったら、非表示にする
		for( int i = cardNum; i < m_UIDeckCardAry.Length; ++i ){
		    // With five names and cardNum 3, slots 3 and 4 are hidden.
		    m_UIDeckCardAry[i].Invalid();
		}

		// Textures go to the first min(slot count, bcd.Length) slots, including hidden ones.
		for( int i = 0; i < m_UIDeckCardAry.Length && i < bcd.Length; ++i ){
			m_UIDeckCardAry[i].SetCardTexture( bcd[i] );
		}

		m_CardNum = cardNum;
	}

	/// <summary>
	/// 死亡設定
	/// </summary>
	/// <param name="idx">インデックス</param>
	public void Beat( int idx )
	{
		if( m_UIDeckCardAry == null || idx >= m_UIDeckCardAry.Length ){
			return;
		}
		
		m_UIDeckCardAry[idx].SetDead( true );
	}

	/// <summary>
	/// すべて死亡
	/// </summary>
	public void AllBeat()
	{
		if( m_UIDeckCardAry == null ){
			return;
		}
		
		for( int i = 0; i < m_CardNum; ++i ){
			m_UIDeckCardAry[i].SetDead( true );
		}
	}

	/// <summary>
	/// 劣勢の有利の視覚的表現を設定
	/// </summary>
	/// <param name="info">デッキ情報</param>
	public void SetWeak( BattleDeckInfo info )
	{
		for( int i = 0; i < info.CardNum; ++i ){
			// Only the leading run of cards at 0 HP or less is marked. For HPs 0, 0, 5, 0, slots 0
			// and 1 are beaten and the loop stops at slot 2.
			if( info.Card[i].HP > 0 ){
				break;
			}
			Beat( i );
		}
	}
	#endregion public method
}
