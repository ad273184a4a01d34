/*
 * Drives an enemy that only idles, moves, takes damage and dies, chosen by m_State alone and
 * followed by UpdateBase every frame. It has no attack states, and Init gets false as its last
 * argument.
 */
using UnityEngine;

public class HEnemy03 : HEnemyBase
{
	//===================================================================
	// 開始処理
	//===================================================================
	private void Start()
	{
		Init(	HuntDefine.EEnemy.eHEnemy03,
				gameObject,
				transform.FindChild("Root/body/shell04").gameObject,
				transform.FindChild("Root/body/shell04").gameObject,
				new MeshInfo( transform.FindChild("Root").gameObject,
							"M_en03a" ),
				new HEnemyAnim03(),
				new ColiInfo[0],	// コリジョン
				new LostPartInfo[0],	// パーツロスト
				false );
	}
	//===================================================================
	// 更新処理
	//===================================================================
	private void Update()
	{
		switch( m_State ){
		case EState.eIdle:					// アイドル
			Idle();
			break;
		case EState.eMove:					// 移動
			Move();
			break;
		case EState.eDamage:				// ダメージ食らった
			Damage();
			break;
		case EState.eDead:					// 死亡
			Dead();
			break;
		}
		
		UpdateBase();
	}
	
	//===================================================================
	// アイドル
	//===================================================================
	override protected void Idle()
	{
		// Idle lasts until m_Timer expires, then SetMove starts a walk given WalkSpdMin and
		// WalkSpdMax.
		if( m_Timer.Update() ){
			SetMove( BaseParam.WalkSpdMin, BaseParam.WalkSpdMax );
		}
	}
	//===================================================================
	// ダメージ
	//===================================================================
	private void Damage()
	{
		//===================================================
		// アニメ終了待ち
		//===================================================
		if( Anim.IsPlayDamage() == false ){

			//===================================================
			// GUIロック解除
			//===================================================
			BreakState.LockBreak();
		
			// After the damage animation the enemy turns toward the target and moves at AtkWalkSpd
			// with the attack move animation, under a random 1 to 2 second timer.
			TgtRot();
			m_MoveSpeed = BaseParam.AtkWalkSpd;
			Anim.PlayMove( HEnemyAnim.EMove.eAttack, m_MoveSpeed );
			m_Timer.Set( Random.Range(1.0f,2.0f) );
			m_State = EState.eMove;
		}	
	}
}
