/*
 * Wraps one drain result from the battle log. The constructor passes log != null to the base as
 * validity, and each getter tests the inherited isValid. With a null log they yield ePlayer1,
 * eNormal or an empty BattleLogCard(0, 0) instead of throwing.
 */
#region using
using static BattleDefine;

#endregion using
/// <summary>
/// ドレインログクラス
/// </summary>
public class BattleLogResultInfoDrain : IBattleLogInfoItem
{
	#region private members
	private BattleLogDataResultDrain m_Log;
	#endregion private members
	#region public properices
	/// <summary>
	/// ドレインを受けるプレイヤー
	/// </summary>
	public EBattlePlayer DamagePlayerIdx
	{
		get
		{
			return ( isValid ? m_Log.PlayerIdx : BattleDefine.EBattlePlayer.ePlayer1 );
		}
		private set {}
	}

	/// <summary>
	/// 攻撃判定
	/// </summary>
	public BattleDefine.EAttackResultType AttackResult
	{
		get
		{
			return ( isValid ? m_Log.AttackResult : BattleDefine.EAttackResultType.eNormal );
		}
		private set {}
	}

	/// <summary>
	/// ダメージを受けたカード
	/// </summary>
	public BattleLogCard DamageCard
	{
		get
		{
			// While invalid, each read builds a new BattleLogCard, so callers get distinct
			// instances.
			return ( isValid ? m_Log.DamageCard : new BattleLogCard( 0, 0 ) );
		}
		private set {}
	}

	/// <summary>
	/// 攻撃を与えたカード
	/// </summary>
	public BattleLogCard DrainCard
	{
		get
		{
			return ( isValid ? m_Log.DrainCard : new BattleLogCard( 0, 0 ) );
		}
		private set {}
	}

	/// <summary>
	/// 防いだフラグ
	/// </summary>
	public bool isBlock
	{
		get
		{
			// Derived from AttackResult, so a null log gives eNormal, and both isBlock and
			// isCritical read false.
			return AttackResult == BattleDefine.EAttackResultType.eBlock;
		}
		private set {}
	}

	/// <summary>
	/// クリティカル攻撃フラグ
	/// </summary>
	public bool isCritical
	{
		get
		{
			return AttackResult == BattleDefine.EAttackResultType.eCritical;
		}
		private set {}
	}
	#endregion public properices
	#region functions

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public BattleLogResultInfoDrain( BattleLogDataResultDrain log )
		: base( BattleDefine.EBattleLogInfoItemType.eResult_Drain, ( log != null ) )
	{
		m_Log = log;
	}

	/// <summary>
	/// 被害者カードデータ取得
	/// </summary>
	/// <returns>被害者カードデータ</returns>
	public override BattleLogCard GetDamageCard()
	{
		// Returns the victim card, not DrainCard.
		return DamageCard;
	}
	#endregion functions
}
