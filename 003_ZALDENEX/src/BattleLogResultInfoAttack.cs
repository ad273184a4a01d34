/*
 * Wraps one attack result from the battle log for the log display. The base receives item type
 * eResult_Attack and a fixed true for validity. Every property reads m_Log directly with no null
 * check, so a null log throws on first access.
 */
#region using
using static BattleDefine;

#endregion using

/// <summary>
/// 攻撃ログクラス
/// </summary>
public class BattleLogResultInfoAttack : IBattleLogInfoItem
{
	#region private members
	private BattleLogDataResultAttack m_Log;
	#endregion private members

	#region public properices

	/// <summary>
	/// 被攻撃者プレイヤー
	/// </summary>
	public EBattlePlayer DamagePlayerIdx
	{
		get
		{
			return m_Log.PlayerIdx;
		}
		// The empty private setters make these properties read-only in effect, and an assignment
		// inside the class is silently discarded.
		private set {}
	}

	/// <summary>
	/// 被攻撃カード
	/// </summary>
	public BattleLogCard DamageCard
	{
		get
		{
			return m_Log.DamageCard;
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
			return m_Log.isBlock;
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
			return m_Log.isCritical;
		}
		private set {}
	}

	/// <summary>
	/// MPダメージフラグ
	/// </summary>
	public bool isMpDamage
	{
		get
		{
			return m_Log.isMpDamage;
		}
	}

	/// <summary>
	/// 攻撃の成功確認
	/// </summary>
	public bool isSuccess
	{
		get
		{
			return m_Log.isSuccess;
		}
	}
	#endregion public properices
	#region workarea
	#endregion workarea
	/// <summary>
	/// 攻撃エフェクトタイプ取得
	/// </summary>
	public BattleEffectDefine.EAttackEffectID GetAttackType()
	{
		// The four listed AttackEvent values map to eAttack. Any other value falls through to
		// eNone.
		switch( m_Log.AttackEvent ){
		case global::ZALDENEX.Net.ServerDefine.CARD_PERSONALITY_TOTALCOUNT:
		case global::ZALDENEX.Net.ServerDefine.CARD_ATTR_10:
		case global::ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_FRIEND_GACHA:
		case global::ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_FRIEND_HUNT:
			return BattleEffectDefine.EAttackEffectID.eAttack;
		}
		return BattleEffectDefine.EAttackEffectID.eNone;
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public BattleLogResultInfoAttack( BattleLogDataResultAttack log )
		: base( BattleDefine.EBattleLogInfoItemType.eResult_Attack, true )
	{
		m_Log = log;
	}

	/// <summary>
	/// 被害者カードデータ取得
	/// </summary>
	/// <returns>被害者カードデータ</returns>
	public override BattleLogCard GetDamageCard()
	{
		// Overrides the base accessor by returning the same card as DamageCard.
		return DamageCard;
	}
}
