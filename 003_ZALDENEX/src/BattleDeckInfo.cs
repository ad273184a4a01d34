/*
 * Holds one side's deck for a battle as BattleCardInfo wrappers and tracks the fighting card
 * through AttackIndex. Init must run first, and Dispose releases every card. The deck ends once
 * the index reaches the card count, and from then on Fighter returns null.
 */
using UnityEngine;

/// <summary>
/// バトルの為のデッキ情報
/// </summary>
public class BattleDeckInfo
{
	private BattleCardInfo[] m_Card;

	private int m_CardNum;

	private int m_AttackIndex;

	/// <summary>
	/// ctor
	/// </summary>
	public BattleDeckInfo() {}

	public void Init( CardInfo[] card )
	{
		m_Card = new BattleCardInfo[ card.Length ];
		for( int i=0; i<m_Card.Length; ++i )
		{
			m_Card[i] = new BattleCardInfo( card[i] );
		}

		m_CardNum = m_Card.Length;
		m_AttackIndex = 0;
	}

	/// <summary>
	/// インスタンスの破棄を開始する
	/// </summary>
	public void Dispose()
	{
		// Requires Init to have run, since m_Card is null before it and after an earlier Dispose.
		foreach( var card in m_Card )
		{
			card.Release();
		}

		m_Card = null;
	}

	/// <summary>
	/// ステージ情報から衰弱処理を行う
	/// </summary>
	/// <param name="floor">ステージ情報</param>
	public void SetWeak( MissionFloorArea floor )
	{
		if( floor == null )
		{
			return;
		}

		if( floor.RoomList == null || floor.RoomList.Length == 0 )
		{
			return;
		}
		
		// Only the first room's lists apply. The loop stops at the shortest of the damages, MP
		// costs and cards; e.g. 3 damages, 5 MP entries and 4 cards weaken only the first 3 cards.
		int[] damages = floor.RoomList[ 0 ].DamageList;
		int[] mps = floor.RoomList[ 0 ].MpList;

		for( int i=0; i<damages.Length && i<mps.Length && i<m_CardNum; ++i )
		{
			m_Card[ i ].SetWeak( damages[ i ], mps[ i ] );
		}
	}

	/// <summary>
	/// 終了条件か
	/// </summary>
	/// <returns>終了条件の成否</returns>
	public bool IsEnd()
	{
		if( m_AttackIndex >= m_CardNum )
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// デバッグダンプ
	/// </summary>
	public void Dump()
	{
		if( m_AttackIndex < m_CardNum )
		{
			m_Card[ m_AttackIndex ].Dump();
		}
	}

	/// <summary>
	/// インデックスが有効な値を超えていないか
	/// </summary>
	/// <returns>有効なインデックスか</returns>
	private bool IsValidIdx()
	{
		if( m_Card == null )
		{
			return false;
		}

		return ( AttackIndex < m_Card.Length );
	}






	/// <summary>
	/// デッキ中カード
	/// </summary>
	public BattleCardInfo[] Card { get { return m_Card; } }

	/// <summary>
	/// カード数
	/// </summary>
	public int CardNum { get { return m_CardNum; } }

	/// <summary>
	/// 戦闘中カード番号
	/// </summary>
	public int AttackIndex
	{
		get{ return m_AttackIndex; }
		set
		{
			// The upper bound is m_CardNum, one past the last card, so the index can reach the end
			// state that IsEnd tests.
			m_AttackIndex = Mathf.Clamp( value, 0, m_CardNum );
		}
	}

	/// <summary>
	/// 戦闘中カード
	/// </summary>
	public BattleCardInfo Fighter
	{
		get
		{
			return ( IsValidIdx() ) ? m_Card[ AttackIndex ] : null;
		}
	}

	/// <summary>
	/// 戦闘中カードの名称
	/// </summary>
	public string FighterName
	{
		get
		{
			return ( IsValidIdx() ) ? Fighter.Name : string.Empty;
		}
	}
}
