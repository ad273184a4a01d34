/*
 * Records one card's HP and MP before and after a battle step, and answers questions such as
 * damage size, healing and death. The constructor used sets the value type (HP, MP or Status), and
 * that type changes how the death, healing and MP-damage checks read the stored values.
 */
using UnityEngine;

// バトルログカード情報
public class BattleLogCard : IBattleLogInfoItem {
	// ========== Public variables ==========
	// -------- プロパティ --------
	public int PrevHP { get { return Mathf.Max( 0, m_prevHP ); } }				// 処理前HP
	public int	NewHP { get { return Mathf.Max( 0, m_newHP ); } }				// 処理後HP
	public int PrevMP { get; private set; }										// 処理前MP
	public int	NewMP { get;private set; }										// 処理後MP
	/// <summary>
	/// Uses the clamped properties, so HP going from 50 to -10 gives 0 - 50 = -50 here, while
	/// GetDiffHP gives 60.
	/// </summary>
	public int AddHp { get { return NewHP - PrevHP; } }							// HP評価値
	public int AddMp { get { return NewMP - PrevMP; } }							// MP評価値
	public bool	isMpDamage {
		get {
			if( m_Type == EValType.MP ){ return true; }
			// MP-typed entries always count; otherwise only entries whose HP is unchanged and
			// whose MP changed do.
			return !IsDiffHP() && GetDiffMP() > 0;
		}
	}


	// ========== Public method ==========
	public enum EValType {
        Status = 0,
        HP,
        MP,
    }
	// -------- コンストラクタ --------
	public BattleLogCard( int prevHP, int newHP ) : base( BattleDefine.EBattleLogInfoItemType.eDamag_Card, true ) {
		m_prevHP = prevHP;
		m_newHP  = newHP;
		PrevMP = 0;
		NewMP = 0;
		m_Type	= EValType.HP;
	}
	public BattleLogCard( int prevHP, int newHP, int prevMP, int newMP ) : base( BattleDefine.EBattleLogInfoItemType.eDamag_Card, true ) {
		m_prevHP = prevHP;
		m_newHP  = newHP;
		PrevMP   = prevMP;
		NewMP    = newMP;
		m_Type	= EValType.Status;
	}
	/// <summary>
	/// Only the chosen pair is set; the other pair keeps its default of 0.
	/// </summary>
	public BattleLogCard( bool isHp, int prevVal, int newVal ) : base( BattleDefine.EBattleLogInfoItemType.eDamag_Card, true ) {
		if( isHp ){
			m_prevHP = prevVal;
			m_newHP  = newVal;
		}
		else{
			PrevMP = prevVal;
			NewMP  = newVal;
		}
		m_Type	= isHp ? EValType.HP : EValType.MP;
	}
	/// <summary>
	/// Passes checkValid false, so the item keeps its card type while invalid and can serve as a
	/// match probe for IBattleLogInfo.GetEventResultInfo.
	/// </summary>
	public BattleLogCard() : base( BattleDefine.EBattleLogInfoItemType.eDamag_Card, false, false ) { }

	// --------  死亡判定 --------
	public bool IsDead() {
		if(m_Type == EValType.MP) {return false;}

		// HPが代入不明の値なら死亡はしない
		if(!IsDiffHP()) {return false;}
		// NewHP is clamped at 0, so this is true only when HP changed and ended at zero or below.
		return this.NewHP <= 0;
	}

	// -------- HP関連 ---------
	// ダメージ値を取得
	public int GetDamage() {
		return GetDiffHP();
	}
	// 回復値を取得
	public int GetHealing() {
		return GetDiffHP();
	}
	// HPの変化が描画必要かどうか
	public bool IsDiffHP() {
		return GetDiffHP() > 0;
	}
	// 前後の差を取得
	public int GetDiffHP() {
		// Works on the raw, unclamped fields, so the result is never negative, and GetDamage and
		// GetHealing both return it.
		return Mathf.Abs( m_prevHP - m_newHP );
	}
	// -------- MP関連 ---------
	// 使用MP取得
	public int GetUseMP() { return PrevMP - NewMP; }
	// MP差を取得
	public int GetDiffMP(){
		return Mathf.Abs( PrevMP - NewMP );
	}

	// HP回復判定
	public bool IsHealingHP() {
		if( m_Type == EValType.MP ){ return false; }
		return m_prevHP < m_newHP;
	}
	// MP回復判定
	public bool IsHealingMP() {
		if( m_Type == EValType.HP ){ return false; }
		return PrevMP < NewMP;
	}
	private EValType m_Type;
	// ========== Private method ==========
	// -------- 内部データ系 --------
	int				m_newHP;				// 処理後HP
	int				m_prevHP;				// 処理前HP
}
