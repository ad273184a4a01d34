using UnityEngine;

/// <summary>
/// Effect id enums; the ordinal values are the ids, so new entries belong before eMax.
/// </summary>
public class BattleEffectDefine
{
	/// <summary>
	/// バトル用のエフェクトID列挙定義.
	/// </summary>
	public enum EBattleEffectID
	{
		/// <summary>
		/// Ids are ordinal; inserting or reordering entries shifts every later value.
		/// </summary>
		eBlock = 0,						// ブロックした.
		eCritical,						// 致命的な攻撃.
		eEnhancement,					// 強化.
		eWeak,							// 脆弱.

		// 必殺技.
		eClaw_N,						// 【NEW】斬撃1(スラッシュ, 剣技: 音風切り).
		eBlow_N,						// 【NEW】斬撃2(クリティカル, 槍技: 通常打撃).

		// 属性攻撃.
		eFire_01,						// 炎薬品類共.
		eBlood_01,						// 血液濁流.
		eClaw_01,						// 斬撃.
		eHeal_01,						// 回復地.
		eHeal_02,						// 回復.
		eHeal_03,						// 回復水.
		eHeal_04,						// 回復風.
		eBite_01,						// 噛み付き.
		eBlow_01,						
		eClaw_02,
		eBlow_02,
		eBash_01,						// 殴打.
		eBash_02,						// 銃体術弾.
		eBash_03,						// 銃体術撃.
		eBash_04,						// 殴打毒.
		eRush_01,						// 突撃地.
		eRush_02,						// 突撃火.
		eRush_03,						// 突撃水.
		eRush_04,						// 突撃風.
		eVoice_01,						// 歌声.
		eVoice_02,						
		eVoice_03,						
		eVoice_04,						
		ePoison_01,						// 毒.
		ePoison_02,						
		ePoison_03,						
		ePoison_04,						
		eRust_01,						// 腐敗.
		eRust_02,						
		eRust_03,						
		eRust_04,						
		eTemptation_01,					// 魅了.
		eTemptation_02,					
		eTemptation_03,					
		eTemptation_04,					
		eBurn_01,						// 灼熱.
		eBurn_02,						
		eBurn_03,						
		eBurn_04,						
		eFrozen_01,						// 凍結.
		eFrozen_02,						
		eFrozen_03,						
		eFrozen_04,						
		eSpark_01,						// 感電.
		eSpark_02,						
		eSpark_03,						
		eSpark_04,						
		eDrain_01,						// 吸血.
		eDrain_02,						
		//Max
		eMax,							// 定義限界数.
		eBloodWave = eBlood_01,			// 通常攻撃の血しぶき.
		eAbiliyA = eBash_01,			// ゲージ無攻撃の殴打.
	}

	/// <summary>
	/// バトル用の必殺エフェクトID列挙定義.
	/// </summary>
	public enum EAttackEffectID
	{
		/// <summary>
		/// Values are ordinal; eMax marks the count.
		/// </summary>
		eNone = 0,						// 基準にして割り込みさせたい生物の番号.
		eAttack,						// 他のエフェクト. ダメージペアの必殺演出で左側.
		eRush_01,						// 盾持ちキャラの必殺演出.
		eRush_02,						// 盾持ちキャラの必殺演出.
		eRush_03,						// 盾持ちキャラの必殺演出.
		eMax
	}

	/// <summary>
	/// バトル用の防御エフェクトID列挙定義.
	/// </summary>
	public enum EDefenceEffectID
	{
		/// <summary>
		/// eNone means no defence effect is played.
		/// </summary>
		eNone = 0,						// 何もしない.
		eDamage_01,						// 殴られたエフェクト1.
		eDamage_02,						// 殴られたエフェクト2.
		eDamage_03,						// 殴られたエフェクト3.
		eVibration_01,					// 振動1.
		eVibration_02,					// 振動2.
		eVibration_03,					// 振動3.
		eSwing_01,						// 振り子.
		eSwing_02,						// 振り子毒〜.
		eSwing_03,						
		eSmash_01,						// 吹き飛ばしたりとか.
		eSmash_02,
		eSmash_03,
		eDrain_01,						// 吸い取られたエフェクト.
		eMax,
	}
}
