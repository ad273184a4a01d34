/*
 * Holds an enemy's stun, always-break, break and bonus flags and packs them into one integer bit
 * set.
 */
using UnityEngine;

public class HEnemyStatus {

	private bool m_IsStun;
	private bool m_IsAllBreak;
	private bool m_IsBreak;
	private bool m_IsBonus;

	//コンストラクタ
	public HEnemyStatus(){
		m_IsStun = false;
		m_IsAllBreak = false;
		m_IsBreak = false;
		m_IsBonus = false;
	}

	public int GetStatus()
	{
		// The bits are stun 16, always-break 8, break 4 and bonus 2, with 1 only when none is set.
		// Stun plus break gives 20.
		int ret = 0;
		if( m_IsStun ){
			ret |= 16;
		}
		if( m_IsAllBreak ){
			ret |= 8;
		}
		if( m_IsBreak ){
			ret |= 4;
		}
		if( m_IsBonus ){
			ret |= 2;
		}
		if( ret == 0 ){
			ret |= 1;
		}
		return ret;
	}

	//スタン
	public void SetStun( bool flag )
	{
		m_IsStun = flag;
	}

	//常時ブレイク状態
	public void SetAllBreak( bool flag )
	{
		m_IsAllBreak = flag;

		// Turning always-break on clears break and bonus, while turning it off restores neither.
		if( m_IsAllBreak ){
			SetBreak( false );
			SetBonus( false );
		}
	}

	//ブレイク状態
	public void SetBreak( bool flag )
	{
		m_IsBreak = flag;
	}

	public bool GetBonus()
	{
		return m_IsBonus;
	}

	//ボーナス
	public void SetBonus( bool flag )
	{
		m_IsBonus = flag;
	}

}
