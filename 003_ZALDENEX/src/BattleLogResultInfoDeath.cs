using static BattleDefine;

/// <summary>
/// ログリザルト死亡出力クラス
/// </summary>
public class BattleLogResultInfoDeath : IBattleLogInfoItem
{
	#region private members
	private BattleLogDataResultDeath m_Log;		// 死亡ログ
	#endregion private members

	#region public properices
	/// <summary>
	/// ダメージを受けるプレイヤー
	/// </summary>
	public EBattlePlayer DamagePlayerIdx
	{
		get
		{
			// With a null log, isValid is false and getters return defaults: player 1, false, or
			// an empty card (0, 0).
			return ( isValid ? m_Log.PlayerIdx : BattleDefine.EBattlePlayer.ePlayer1 );
		}
		private set {}
	}

	/// <summary>
	/// 成功フラグ
	/// </summary>
	public bool isSuccess
	{
		get
		{
			return ( isValid ? m_Log.isSuccess : false );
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
			return ( isValid ? m_Log.DamageCard : new BattleLogCard( 0, 0 ) );
		}
		private set {}
	}

	/// <summary>
	/// 死亡フラグ
	/// </summary>
	public bool isDeath
	{
		get
		{
			return ( isValid ? m_Log.isDeath : false );
		}
	}

	/// <summary>
	/// 合併フラグ
	/// </summary>
	public bool isMearg
	{
		get
		{
			return ( isValid ? m_Log.isMeath : false );
		}
	}

	/// <summary>
	/// 攻撃フラグ
	/// </summary>
	public bool isAtk
	{
		get
		{
			return ( isValid ? m_Log.isAtk : false );
		}
	}

	/// <summary>
	/// 防いだフラグ
	/// </summary>
	public bool isBlock
	{
		get
		{
			// isBlock and isCritical read the log without the validity check, so they need a
			// non-null log.
			return m_Log.Result == BattleDefine.EAttackResultType.eBlock;
		}
	}

	/// <summary>
	/// クリティカル攻撃フラグ
	/// </summary>
	public bool isCritical
	{
		get
		{
			return m_Log.Result == BattleDefine.EAttackResultType.eCritical;
		}
	}

	/// <summary>
	/// 死亡確認
	/// </summary>
	public bool isDead
	{
		get
		{
			// This goes through DamageCard, so with a null log it checks the placeholder card.
			return DamageCard.IsDead();
		}
	}
	#endregion public properices

	#region functions
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public BattleLogResultInfoDeath( BattleLogDataResultDeath log )
		: base( BattleDefine.EBattleLogInfoItemType.eResult_Death, ( log != null ) )
	{
		// Validity is set by the base call: true only when log is not null.
		m_Log = log;
	}

	/// <summary>
	/// 被害者カードデータ取得
	/// </summary>
	/// <returns>被害者カードデータ</returns>
	public override BattleLogCard GetDamageCard()
	{
		return DamageCard;
	}
	#endregion functions
}
