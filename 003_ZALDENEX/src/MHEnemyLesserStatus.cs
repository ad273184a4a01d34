/*
 * Wraps one enemy's status table row and tracks the damage it has taken. Scale and speeds come
 * from stored integers divided by 100. Two damage totals are kept. _TotalDamage drives HP and
 * IsDead, while _TotalDamageForGauge drives HPForGauge and can also be raised alone by guests.
 * Both totals are clamped between 0 and the row's hp.
 */
using UnityEngine;
using ElbeRix.Unity;
using ZALDENEX.Net;

/// <summary>
/// MHEnemyLesserStatus
/// MH3M-OBS1-415
/// ミニ敵ダメージクラス
/// </summary>
public class MHEnemyLesserStatus
{
	private Tm_multiplay_enemy_status_list _EnemyStatusList;

	/// <summary>
	/// Clamped to the range 0 to hp; IsDead becomes true once it reaches hp.
	/// </summary>
	private int _TotalDamage;			// 総ダメージ
	/// <summary>
	/// Grows alongside _TotalDamage on damage calls, and can also grow alone.
	/// </summary>
	private int _TotalDamageForGauge;	// ゲーほー用ダメージ計算値

	public MHEnemyLesserStatus ( int enemyID )
	{
		_EnemyStatusList = ZALDENEXApp.SharedInstance.ParamManager.GetTmMultiplayEnemyStatusList ( enemyID );
	}

	public int   EnemyID { get { return _EnemyStatusList.enemy_id; } }

	public int   Silhouette { get { return _EnemyStatusList.silhouette; } }

	public float Scale { get { return _EnemyStatusList.scale / 100f; } } 

	public int   HP{ get { return (_EnemyStatusList.hp - _TotalDamage); } }

	public int   MaxHP { get { return _EnemyStatusList.hp; } }

	/// <summary>
	/// With hp 250, three 100-point hits reach 300, which the clamp holds at 250, so IsDead is
	/// true.
	/// </summary>
	public bool  IsDead{ get { return (_EnemyStatusList.hp <= _TotalDamage); } }

	public short AttackDamage { get { return (short)_EnemyStatusList.attack; } }

	public float AttackRange { get { return _EnemyStatusList.attack_range; } }

	public float AttackInterval { get { return _EnemyStatusList.attack_interval; } }

	public float HitMotionTime { get { return 0.7f; } }

	public float WalkSpeed { get { return _EnemyStatusList.walk_speed / 100f; } }

	public float RunSpeed { get { return _EnemyStatusList.run_speed / 100f; } }

	public float WalkAnimSpeed { get { return _EnemyStatusList.walk_anim_speed / 100f; } }

	public float RunAnimSpeed { get { return _EnemyStatusList.run_anim_speed / 100f; } }

	public int AI_ID { get { return _EnemyStatusList.ai_id; } }

	public int HPForGauge{ get { return (_EnemyStatusList.hp - _TotalDamageForGauge); } }

	/// <summary>
	/// Every property and damage method reads the row, so none can be used after this.
	/// </summary>
	public void Dispose ()
	{
		_EnemyStatusList = null;
	}

	/// <summary>
	/// ダメージ加算
	/// </summary>
	public void AddDamage ( int damage, bool isHead )
	{
		// A head hit scales damage by 1.2 and truncates it, so 100 becomes 120.
		if ( isHead ) { damage = (int)(damage * 1.2f); }
		_TotalDamage = _TotalDamage + damage;
		// The clamp keeps negative damage from pushing the total below 0 and extra damage from
		// going past hp.
		_TotalDamage = Mathf.Clamp ( _TotalDamage, 0, _EnemyStatusList.hp );
	}

	/// <summary>
	/// ダメージ加算
	/// </summary>
	public void AddDamageForGauge ( int damage, bool isHead )
	{
		// Applies the same head bonus and clamp as AddDamage, but only to the gauge total.
		if ( isHead ) { damage = (int)(damage * 1.2f); }
		_TotalDamageForGauge = _TotalDamageForGauge + damage;
		_TotalDamageForGauge = Mathf.Clamp ( _TotalDamageForGauge, 0, _EnemyStatusList.hp );
	}
}
