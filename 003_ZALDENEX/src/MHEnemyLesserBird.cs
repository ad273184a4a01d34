/*
 * Drives a small flying enemy that flies in, circles an ellipse, dives at the player camera and
 * reports its attack. StartAIAction flies the bird to a point on the ellipse (MoveEnter) and then
 * circles (MoveWalk). On the master client, MoveWalk leaves after the attack interval for
 * MoveTackle, which dives, climbs, snaps back to the spawn point and hands off to AttackForMaster.
 * Guests only start the dive when StartAttackForGuest is called, and they report through
 * AttackForGuestCommit. Both report paths restart MoveEnter, so the cycle repeats. Every coroutine
 * is started by name through _StartCoroutine, which records the current and previous names;
 * knockback rules depend on those names, and once Dead is current, later start and stop calls are
 * ignored. Hit points and damage live in MHEnemyLesserStatus.
 */
using UnityEngine;
using System;
using System.Collections;
using ElbeRix.Unity;

/// <summary>
/// MHEnemyLesserBird
/// MH3M-OBS1-415
/// ミニ敵Birdクラス
/// </summary>
public class MHEnemyLesserBird : MHEnemyBase
{
	/// <summary>
	/// Fixed damage for each hit taken; the status turns a head hit into 120.
	/// </summary>
	private const short HIT_ENEMY_DAMAGE				= 100;					// 敵へのヒット時ダメージ

	/// <summary>
	/// Z of the centre of the circling ellipse.
	/// </summary>
	private const float BIRD_RANGE_TO_ROTPOINT			= 40.0f;				// バードの飛び回る範囲
	/// <summary>
	/// Z radius of the ellipse; multiplied by MOVE_HALF_RANGE it also gives the X radius, 22.5.
	/// </summary>
	private const float BIRD_RANGE_FROM_ROTPOINT		= 10.0f;				// バードの飛び回る範囲

	/// <summary>
	/// Degrees added to _MoveRot each frame while circling, so a full lap takes 720 frames.
	/// </summary>
	private const float BIRD_MOVE_ADD_ROT				= 0.5f;					// バードの移動角度増加値
	private const float BIRD_MOVE_RAD_RANGE				= 360.0f;				// バードの移動角度範囲
	/// <summary>
	/// Bounds the arc of _MoveRot, from -90 to 90, in which the master may end circling. It also
	/// splits the quarter checks in MoveTackle.
	/// </summary>
	private const float TIMER_UPDATE_RAD_RANGE			= 90.0f;				// 移動角度範囲の上限に戻す値

	private const float MOVE_HALF_RANGE					= 2.25f;

	/// <summary>
	/// Dive stop margin: the dive ends once distance minus 9 is within AttackRange. Times
	/// MOVE_HALF_RANGE it also gives the dive speed of 20.25.
	/// </summary>
	private const float BIRD_HOVER_RANGE				= 9.0f;					// バードのホバー範囲

	/// <summary>
	/// Angle in degrees on the ellipse. It counts up when flying left and down otherwise, and
	/// resets to 0 on reaching ±360.
	/// </summary>
	[SerializeField] private float _MoveRot				= 0.0f;					// 移動角度
	/// <summary>
	/// True when the spawn square lies at negative X; it picks the sign of every angle step and
	/// which quarter checks apply.
	/// </summary>
	[SerializeField] private bool _IsFlightDirLeft		= true;					// 飛行方向が左か否か.

	/// <summary>
	/// Phases of MoveTackle; eMax only marks that the sequence has ended.
	/// </summary>
	private enum E_MHBirdAtttackState
	{
		eFallDown = 0,
		eAttack,
		eAttackMotion,

		eMax,
	}

	private Transform _EffectTranform;
	private Transform _RewardTranform;

	private float _Time;

	/// <summary>
	/// Region index of the head collider, used to apply the head bonus; it stays -1 when no
	/// collider reports IsHead.
	/// </summary>
	private int _HeadRegion					= -1;

	/// <summary>
	/// Quadrant 0 to 3 chosen in StartKnockBack that selects which damage animation KnockBack
	/// plays.
	/// </summary>
	private int _HitPosition;

	/// <summary>
	/// Set after the first knockback finishes and only reset by Init, so each bird is knocked back
	/// at most once.
	/// </summary>
	private bool _KnockBacked;

	private MultiPlayEnemyInfo _EnemyInfo	= new MultiPlayEnemyInfo();

	private Vector3 _InitialPos				= Vector3.zero;

	private MHEnemyLesserStatus _Status;

	private MHEnemyLesserAI _EnemyAI;

	private E_MHBirdAtttackState _AttackState;

	/// <summary>
	/// Name of the coroutine last started through _StartCoroutine; it is emptied by
	/// _StopAllCoroutines and checked to block knockback and to freeze state after death.
	/// </summary>
	private string _CoroutineName			= string.Empty;
	/// <summary>
	/// The name that was current just before the latest start; KnockBack uses it to decide whether
	/// to resume the run animation.
	/// </summary>
	private string _CoroutineNameBackup		= string.Empty;

	private System.Collections.Generic.List<MHEnemyCollider> _ColliderList;

	#region Publicメソッド

	/// <summary>
	/// エフェクトTransform取得プロパティ
	/// </summary>
	public Transform EffectTransform { get { return _EffectTranform; } }

	public MHEnemyLesserStatus Status { get { return _Status; } }

	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init
	(
		MultiPlayEnemyInfo	enemyInfo,
		byte				enemyPopIndex,
		MHMapInfo			mapInfo,
		MHEnemyLesserStatus	status,
		Camera				playerCamera,
		GameObject       	shadowObject,
		bool                isMasterClient
	)
	{
		// 基底クラス初期化.
		Init ( false, enemyInfo.EnemyIndex, playerCamera, isMasterClient );

		// The pop square gives X and Z, and its Height gives Y.
		var popInfo = mapInfo.GetEventSquaresInfo ( enemyPopIndex );

		gameObject.transform.position = new Vector3 (
			popInfo.Position ().x,
			mapInfo.GetEventSquaresInfo ( enemyPopIndex ).Height,
			popInfo.Position ().z );


		_InitialPos = gameObject.transform.position;
		// Birds spawned left of the origin circle with increasing angles; the others circle the
		// opposite way.
		_IsFlightDirLeft = (popInfo.Position ().x < 0) ? true : false;

		_EnemyInfo = enemyInfo;

		_Status = status;

		// エフェクト座標.
		_EffectTranform = gameObject.transform.FindChild ( "effect_point" );

		_KnockBacked = false;

		// Status.Scale is the table value divided by 100, so a stored 150 gives a uniform scale of
		// 1.5.
		gameObject.transform.localScale = new Vector3 (
			_Status.Scale,
			_Status.Scale,
			_Status.Scale
		);

		_ColliderList = new System.Collections.Generic.List<MHEnemyCollider> ();

		// Attaches an MHEnemyCollider to every child collider. If several claim head or body, the
		// last one found wins.
		foreach ( Collider col in gameObject.GetComponentsInChildren<Collider> () )
		{
			var enemyCollider = col.gameObject.AddComponent<MHEnemyCollider> ();
			enemyCollider.Init ( enemyInfo.EnemyIndex );

			// 頭のcollider
			if ( enemyCollider.IsHead )
			{
				_HeadRegion = enemyCollider.RegionIndex;
			}

			// 報酬追加用.
			if ( enemyCollider.IsBody )
			{
				_RewardTranform = enemyCollider.gameObject.transform;
			}

			_ColliderList.Add ( enemyCollider );
		}

		// Idle
		_Motion.PlayAnimation
		( 
			MHEnemyMotion.EAnim.eIdle01,
			true,
			1f,
			1.0f,
			true
		);
	}

	/// <summary>
	/// 解放.
	/// </summary>
	public override void _Dispose ()
	{
		// Stops coroutines before releasing the status and AI objects they read.
		_StopAllCoroutines ();

		Dispose ();

		if ( _EnemyAI != null )
		{
			_EnemyAI.Dispose ();
			_EnemyAI = null;
		}

		if ( _Status != null )
		{
			_Status.Dispose ();
			_Status = null;
		}

		if ( _ColliderList != null )
		{
			_ColliderList.Clear ();
			_ColliderList = null;
		}

		_EnemyInfo.Dispose ();

		Destroy ( gameObject );
	}

	/// <summary>
	/// エネミーアクション開始
	/// </summary>
	public override void StartAIAction ()
	{
		// 鳴き声
		if ( !SoundMng.Inst.SE.IsPlaying ( SoundDefine.SE.SND2011 ) )
		{
			// Skips the cry if the same sound is already playing, so birds started together do not
			// stack it.
			SoundMng.Inst.SE.Play ( SoundDefine.SE.SND2011, false );
		}

		_StartCoroutine ( "MoveEnter" );
	}


	/// <summary>
	/// エネミーアクション開始 ゲスト.
	/// </summary>
	public override void StartAttackForGuest ( Action<byte, short> didPlayerDamage )
	{
		// Stored for AttackForGuestCommit, which invokes it after the dive completes.
		_DidPlayerDamage = didPlayerDamage;

		_StartCoroutine ( "AttackForGuest" );
	}

	/// <summary>
	/// 死亡時処理開始
	/// </summary>
	public override void StartDead ( Action didDead )
	{
		_DidEnemyDead = didDead;

		// The stop must come before the Dead start: once _CoroutineName is Dead, both wrappers
		// refuse further calls, which locks the bird in its death sequence.
		_StopAllCoroutines ();

		_StartCoroutine ( "Dead" );
	}

	/// <summary>
	/// 現在動作の停止
	/// </summary>
	public override void StopCurrentMove ()
	{
		_StopAllCoroutines ();

		_Motion.PlayAnimation
		( 
			MHEnemyMotion.EAnim.eIdle01,
			true,
			1f,
			0.5f,
			false
		);
	}

	/// <summary>
	/// ノックバック処理開始.
	/// </summary>
	public override void StartKnockBack ( int regionIndex )
	{
		// Ignored after a first knockback, after death, during another knockback or attack, and
		// while the gauge HP is above half.
		if ( _KnockBacked )
		{
			return;
		}

		// 死んでいたら処理を行わない.
		if ( _Status.IsDead )
		{
			return;
		}

		if ( _CoroutineName.CompareTo ( "KnockBack" ) == 0 )
		{
			return;
		}

		if ( _CoroutineName.CompareTo ( "AttackForGuest" ) == 0 )
		{
			return;
		}

		if ( _CoroutineName.CompareTo ( "AttackForMaster" ) == 0 )
		{
			return;
		}
		
		// Uses the gauge HP, which guests also update. With MaxHP 1000, 400 gauge damage gives 0.6
		// and no knockback, while 600 gives 0.4 and a knockback.
		float hpPer = _Status.HPForGauge;
		hpPer /= _Status.MaxHP;

		if ( hpPer > 0.5f )
		{
			return;
		}

		int hitPosition = 0;

		// 尻尾の場合はランダムにする.
		if ( regionIndex == 5 )
		{
			// Random.Range with int arguments excludes the maximum, so this gives 0, 1 or 2.
			hitPosition = UnityEngine.Random.Range ( 0, 3 );
		}
		else
		{
			// 当たった部位のcolliderを取得.
			var hitCollider = _ColliderList.Find ( collider => collider.RegionIndex == regionIndex );
			
			// 体のcollider取得.
			var bodyCollider = _ColliderList.Find ( collider => collider.IsBody );

			// Falls back to a random quadrant when either collider cannot be found.
			if ( hitCollider == null || bodyCollider == null )
			{
				hitPosition = UnityEngine.Random.Range ( 0, 3 );
			}
			else
			{
				// 体の位置から当たった位置のベクトルを取得.
				// 負の数で向きを表すと計算しやすいと思うので,相殺なしの引く計算を行う
				Vector3 vec = new Vector3 (
					hitCollider.gameObject.transform.position.x - bodyCollider.gameObject.transform.position.x,
					hitCollider.gameObject.transform.position.y - bodyCollider.gameObject.transform.position.y,
					hitCollider.gameObject.transform.position.z - bodyCollider.gameObject.transform.position.z );

				// 回転角度を適応する.
				vec = Quaternion.Euler ( 0, -this.gameObject.transform.localEulerAngles.y, 0 ) * vec;

				// The offset has been rotated into the bird's local yaw frame. Up and right gives
				// 0, up and left 1, down and right 2, down and left 3; a hit one unit up and one
				// right of the body plays eDamage01.
				if ( vec.y > 0 )
				{
					if ( vec.x > 0 )
					{
						hitPosition = 0;
					}
					else
					{
						hitPosition = 1;
					}
				}
				else
				{
					if ( vec.x > 0 )
					{
						hitPosition = 2;
					}
					else
					{
						hitPosition = 3;
					}
				}
			}
		}

		_HitPosition = hitPosition;
		// Does not stop the running coroutine, so movement continues while the damage animation
		// plays; the previous name moves into _CoroutineNameBackup.
		_StartCoroutine ( "KnockBack" );
	}

	/// <summary>
	/// ダメージ計算
	/// </summary>
	public override void DamageCalculation ( int regionIndex, Action<byte, bool> didDead )
	{
		// 死んでいたら処理を行わない.
		if ( _Status.IsDead )
		{
			// 死亡通知.
			if ( didDead != null )
			{
				// Still reports when already dead, so a late hit gets the death result without
				// adding damage.
				didDead.Invoke ( _EnemyInfo.EnemyIndex, _Status.IsDead );
			}

			return;
		}

		// ダメージ計算
		_Status.AddDamage ( HIT_ENEMY_DAMAGE, (_HeadRegion == regionIndex) );

		// hpゲージ用ダメージ計算
		// ゲスト用
		_Status.AddDamageForGauge ( HIT_ENEMY_DAMAGE, (_HeadRegion == regionIndex) );

		// 死亡通知.
		if ( didDead != null )
		{
			// Both totals were raised by the same amount above, so the death flag reported here
			// agrees with the gauge unless guest-only gauge updates have run.
			didDead.Invoke ( _EnemyInfo.EnemyIndex, _Status.IsDead );
		}
	}

	/// <summary>
	///  ダメージ加算
	/// </summary>
	public override void DamageAddulationForGuest ( int regionIndex )
	{
		// hpゲージ用ダメージ計算
		// ゲスト用
		_Status.AddDamageForGauge ( HIT_ENEMY_DAMAGE, (_HeadRegion == regionIndex) );
	}

	/// <summary>
	/// ダメージエフェクトの生成,表示.
	/// </summary>
	public override void DamageEffect ( GameObject hitObject, int regionIndex )
	{
		// 当たった部位のcolliderを取得.
		var hitCollider = _ColliderList.Find ( collider => collider.RegionIndex == regionIndex );

		// Spawns a fresh effect per hit, parented to the hit part so it follows that part; an
		// unknown region spawns nothing.
		if ( hitCollider != null )
		{
			GameObject obj = Instantiate ( hitObject ) as GameObject;
			ParentChild.MakeParentChild ( hitCollider.gameObject, obj );
		}
	}

	#endregion

	#region Privateコルーチン

	/// <summary>
	/// 移動入場処理.
	/// </summary>
	IEnumerator MoveEnter ()
	{
		// 移動スピードをセット
		_MoveSpeed = 7.5f;
		
		// 走行モーションを再生
		_Motion.PlayAnimation
		( 
			MHEnemyMotion.EAnim.eMove02,
			true,
			_Status.RunAnimSpeed,
			0.5f,
			false
		);
		
		// 座標初期の位置まで移動.
		_MoveRot = _IsFlightDirLeft ? 270 : -270;

		// With _MoveRot at 270, the ellipse formula in MoveWalk gives x = -sin(270°)·22.5 = 22.5
		// and z = cos(270°)·10 + 40 = 40, which is exactly this point; for -270 it gives -22.5.
		// Circling therefore starts where the approach ends.
		Vector3 toPos = new Vector3 ( _IsFlightDirLeft ? 22.5f : -22.5f, _InitialPos.y, BIRD_RANGE_TO_ROTPOINT );

		this.gameObject.transform.eulerAngles = Vector3.zero;  
		this.gameObject.transform.localEulerAngles = Vector3.zero;  
		
		// 移動時間をセット
		SetMoveTime ( toPos );

		// 対象座標へ向けて回転座標をセットする.
		SetTargetRotate ( toPos, true );
		
		// Moves for the duration computed by SetMoveTime, not until the bird reaches toPos.
		var timer = new Timer ( _MaxTime );
		
		do
		{
			// 移動処理
			MoveCalc ();
			
			// 回転処理
			Rotate ( ENEMY_MOVE_ROTATE );
			
			yield return null;
			
		} while ( !timer.Update () );
		
		// 移動コルーチンをはじめる.
		_StartCoroutine ( "MoveWalk" );
	}

	/// <summary>
	/// 移動待機処理
	/// </summary>
	protected override IEnumerator MoveWalk ()
	{
		// Created once per circling phase; MoveWalk only calls its Update inside the allowed arc.
		var timer = new Timer ( _Status.AttackInterval );

		while ( true )
		{
			// 移動角度加算.
			_MoveRot += (_IsFlightDirLeft) ? BIRD_MOVE_ADD_ROT : -BIRD_MOVE_ADD_ROT;

			// Wraps a full lap back to 0, so the angle stays inside (-360, 360).
			if ( _MoveRot >= BIRD_MOVE_RAD_RANGE || _MoveRot <= -BIRD_MOVE_RAD_RANGE )
			{
				_MoveRot = 0.0f;
			}

			// An ellipse centred at (0, y, 40) with an X radius of 22.5 and a Z radius of 10; at
			// _MoveRot 0 the bird sits at (0, y, 50).
			Vector3 nextPos = new Vector3 (
				                  -Mathf.Sin ( _MoveRot * Mathf.Deg2Rad ) * BIRD_RANGE_FROM_ROTPOINT * MOVE_HALF_RANGE,
				_InitialPos.y,
				                  Mathf.Cos ( _MoveRot * Mathf.Deg2Rad ) * BIRD_RANGE_FROM_ROTPOINT + BIRD_RANGE_TO_ROTPOINT );

			// 対象座標へ向けて回転座標をセットする.
			SetTargetRotate ( nextPos, true );

			this.gameObject.transform.position = nextPos;

			// Sets the position directly, then turns quickly toward the rotation target set just
			// above.
			Rotate ( 200.0f );

			yield return null;

			// マスタークライアントの場合.
			// 上空に行って、再度降下してくる.
			if ( _IsMasterClient )
			{
				// Only for angles between -90 and 90, the half of the ellipse with z at least 40,
				// does the timer advance and allow a dive. Guests never leave this loop on their
				// own.
				if ( -TIMER_UPDATE_RAD_RANGE <= _MoveRot && _MoveRot <= TIMER_UPDATE_RAD_RANGE )
				{
					if ( timer.Update () )
					{
						break;
					}
				}
			}
		}

		// Every dive begins at the fall phase.
		_AttackState = E_MHBirdAtttackState.eFallDown;

		_StartCoroutine ( "MoveTackle" );
	}

	/// <summary>
	/// 被ダメージ処理
	/// </summary>
	IEnumerator KnockBack ()
	{
		float waitTime = 0.6f;
		float length = 0.3f;
		float animRate;

		if ( length <= 0.0f )
		{
			animRate = 1.0f;
		}
		else
		{
			// With the fixed values, the rate is 0.3 / 0.6 = 0.5.
			animRate = length / waitTime;
		}

		switch ( _HitPosition )
		{
		case 0:
			_Motion.PlayAnimation
			(
				MHEnemyMotion.EAnim.eDamage01,
				false,
				animRate,
				0.5f,
				false
			);
			break;
		case 1:
			_Motion.PlayAnimation
			(
				MHEnemyMotion.EAnim.eDamage02,
				false,
				animRate,
				0.5f,
				false
			);
			break;
		case 2:	
			_Motion.PlayAnimation
			(
				MHEnemyMotion.EAnim.eDamage03,
				false,
				animRate,
				0.5f,
				false
			);
			break;
		case 3:
			_Motion.PlayAnimation
			(
				MHEnemyMotion.EAnim.eDamage04,
				false,
				animRate,
				0.5f,
				false
			);
			break;
		}

		// The movement coroutine keeps running during this wait.
		yield return new WaitForSeconds ( waitTime );

		// Set only after the full animation wait, so a second hit during the wait is still blocked
		// by the KnockBack name check.
		_KnockBacked = true;

		Debug.Log ( "_CoroutineNameBackup : " + _CoroutineNameBackup + " =========================== " );

		// 死んでいたら元に戻さない.
		if ( _CoroutineNameBackup.CompareTo ( "MoveEnter" ) == 0 ||
		     _CoroutineNameBackup.CompareTo ( "MoveWalk" ) == 0 )
		{
			// 走行モーションを再生
			_Motion.PlayAnimation
			( 
				MHEnemyMotion.EAnim.eMove02,
				true,
				_Status.RunAnimSpeed,
				0.5f,
				false
			);
		}
	}

	/// <summary>
	/// 死亡時処理コールチン
	/// </summary>
	override protected IEnumerator Dead ()
	{
		// 死亡音
		SoundMng.Inst.SE.Play ( SoundDefine.SE.SND2010, false );

		// The reward is positioned at the body collider found in Init.
		if ( _EnemyInfo.IsValidReward )
		{
			if ( _DidGetReward != null )
			{
				// 部位エフェクトと、位置エフェクトは形態が同一なので同じものを使用する１番目の部位番号を指定
				_DidGetReward ( _RewardTranform, _EnemyInfo.Rarity );
			}
		}

		// 死亡モーションを再生
		_Motion.PlayAnimation
		( 
			MHEnemyMotion.EAnim.eDead01,
			false,
			1.0f,
			0.0f, 
			false
		);

		// モーションが終了するまで待機する.
		do
		{
			// Yields at least one frame before checking, so a motion that has not yet started
			// still gets waited on.
			yield return null;
			
		} while ( _Motion.IsPlaying );
		
		// 死亡時処理が行われたことの通知.
		if ( _DidEnemyDead != null )
		{
			_DidEnemyDead ();
		}

		// Cleared so the death callback cannot fire twice.
		_DidEnemyDead = null;
	}

	/// <summary>
	/// 攻撃
	/// </summary>
	private IEnumerator MoveTackle ()
	{
		while ( true )
		{
			switch ( _AttackState )
			{
			// Speed for the dive: 9 × 2.25 = 20.25.
			case E_MHBirdAtttackState.eFallDown:
				// 落下移動時に傾く.
				_MoveSpeed = BIRD_HOVER_RANGE * MOVE_HALF_RANGE;

				// バードの羽ばたきをやめて,滑空する.
				_Motion.PlayAnimation
				( 
					MHEnemyMotion.EAnim.eIdle01,
					true,
					0,
					0.5f,
					false
				);

				// プレイヤーの方向を向く.
				float toRotX = getTargetXRot ( _PlayerCamera.transform.position );

				Vector3 rot = transform.localEulerAngles;
				// Picks the pitch sign from the quarter of the ellipse the bird is in. Only the
				// quarter from 270 to 360 (or -270 to -360) uses the negated angle; every other
				// quarter uses toRotX as is.
				if ( _IsFlightDirLeft ) 
				{
					if ( 0.0f <= _MoveRot && _MoveRot <= TIMER_UPDATE_RAD_RANGE )
					{
						rot.x = toRotX;
					}
					else if ( BIRD_MOVE_RAD_RANGE * 0.75f <= _MoveRot && _MoveRot <= BIRD_MOVE_RAD_RANGE )
					{
						rot.x = -toRotX;
					}
					else if ( TIMER_UPDATE_RAD_RANGE <= _MoveRot && _MoveRot <= BIRD_MOVE_RAD_RANGE * 0.5f ) 
					{
						rot.x = toRotX;
					}
					else if ( BIRD_MOVE_RAD_RANGE * 0.5f <= _MoveRot && _MoveRot <= BIRD_MOVE_RAD_RANGE * 0.75f )
					{
						rot.x = toRotX;
					}
				} 
				else
				{
					if ( 0.0f >= _MoveRot && _MoveRot >= -TIMER_UPDATE_RAD_RANGE )
					{
						rot.x = toRotX;
					}
					else if ( -BIRD_MOVE_RAD_RANGE * 0.75f >= _MoveRot && _MoveRot >= -BIRD_MOVE_RAD_RANGE )
					{
						rot.x = -toRotX;
					}
					else if ( -TIMER_UPDATE_RAD_RANGE >= _MoveRot && _MoveRot >= -BIRD_MOVE_RAD_RANGE * 0.5f ) 
					{
						rot.x = toRotX;
					}
					else if ( -BIRD_MOVE_RAD_RANGE * 0.5f >= _MoveRot && _MoveRot >= -BIRD_MOVE_RAD_RANGE * 0.75f )
					{
						rot.x = toRotX;
					}
				}

				transform.localEulerAngles = rot;
				
				yield return null;

				// Dives straight at the camera with roll forced to zero. With AttackRange 5 it
				// stops when within 14 units.
				do 
				{
					SetTargetRotate ( _PlayerCamera.transform.position, true );

					Rotate ( 200.0f );	

					rot = transform.localEulerAngles;  
					transform.localEulerAngles = new Vector3 ( rot.x, rot.y, 0.0f ); 

					transform.position = Vector3.MoveTowards ( 
						transform.position, _PlayerCamera.transform.position, _MoveSpeed * Time.deltaTime );

					yield return null;

				} while ( GetTagetDistance ( _PlayerCamera.transform.position ) - BIRD_HOVER_RANGE > _Status.AttackRange );

				_AttackState = E_MHBirdAtttackState.eAttack;

				break;

			case E_MHBirdAtttackState.eAttack:

				// 上空に行く.
				Timer rizeTimer = new Timer ( 0.3f );

				// Pitches 1.2 degrees per frame and closes at speed 8 until within AttackRange
				// itself. rizeTimer is never read in this loop.
				do 
				{
					float rizeSpeed = 1.2f;

					if ( _IsFlightDirLeft ) 
					{
						if ( 0.0f <= _MoveRot && _MoveRot <= TIMER_UPDATE_RAD_RANGE )
						{
							this.gameObject.transform.Rotate ( new Vector3 ( 1.0f, 0.0f, 0.0f ), -rizeSpeed );
						}
						else if ( BIRD_MOVE_RAD_RANGE * 0.75f <= _MoveRot && _MoveRot <= BIRD_MOVE_RAD_RANGE )
						{
							this.gameObject.transform.Rotate ( new Vector3 ( 1.0f, 0.0f, 0.0f ), rizeSpeed );
						}
						else if ( TIMER_UPDATE_RAD_RANGE <= _MoveRot && _MoveRot <= BIRD_MOVE_RAD_RANGE * 0.5f ) 
						{
							this.gameObject.transform.Rotate ( new Vector3 ( 1.0f, 0.0f, 0.0f ), -rizeSpeed );
						}
						else if ( BIRD_MOVE_RAD_RANGE * 0.5f <= _MoveRot && _MoveRot <= BIRD_MOVE_RAD_RANGE * 0.75f )
						{
							this.gameObject.transform.Rotate ( new Vector3 ( 1.0f, 0.0f, 0.0f ), -rizeSpeed );
						}
					} 
					else
					{
						if ( 0.0f >= _MoveRot && _MoveRot >= -TIMER_UPDATE_RAD_RANGE )
						{
							this.gameObject.transform.Rotate ( new Vector3 ( 1.0f, 0.0f, 0.0f ), -rizeSpeed );
						}
						else if ( -BIRD_MOVE_RAD_RANGE * 0.75f >= _MoveRot && _MoveRot >= -BIRD_MOVE_RAD_RANGE )
						{
							this.gameObject.transform.Rotate ( new Vector3 ( 1.0f, 0.0f, 0.0f ), rizeSpeed );
						}
						else if ( -TIMER_UPDATE_RAD_RANGE >= _MoveRot && _MoveRot >= -BIRD_MOVE_RAD_RANGE * 0.5f ) 
						{
							this.gameObject.transform.Rotate ( new Vector3 ( 1.0f, 0.0f, 0.0f ), -rizeSpeed );
						}
						else if ( -BIRD_MOVE_RAD_RANGE * 0.5f >= _MoveRot && _MoveRot >= -BIRD_MOVE_RAD_RANGE * 0.75f )
						{
							this.gameObject.transform.Rotate ( new Vector3 ( 1.0f, 0.0f, 0.0f ), -rizeSpeed );
						}
					}

					var angles = this.gameObject.transform.rotation.eulerAngles;
					// Plays the attack motion only while the pitch is within one degree of level,
					// writing back the read angles.
					if ( 0.0f <= angles.x && angles.x <= 1.0f || 359.0f <= angles.x && angles.x <= 360.0f )
					{
						_Motion.PlayAnimation 
						(
							MHEnemyMotion.EAnim.eAttack01, 
							true,
							1,
							0.5f,
							false
						);

						// X回転が0の場合にモーションを見せる.
						this.gameObject.transform.eulerAngles = angles;
					}

					_MoveSpeed = 8.0f;

					transform.position = Vector3.MoveTowards ( 
						transform.position, _PlayerCamera.transform.position, _MoveSpeed * Time.deltaTime );

					yield return null;

				} while ( GetTagetDistance ( _PlayerCamera.transform.position ) > _Status.AttackRange );

				_AttackState = E_MHBirdAtttackState.eAttackMotion;
				break;

			case E_MHBirdAtttackState.eAttackMotion:

				// 初期の位置に戻す.
				this.gameObject.transform.position = _InitialPos;
				// The bird jumps back to its spawn point at the moment of the hit; MoveEnter then
				// sets _MoveRot again.
				_MoveRot = 0.0f;

				// initializeで初期化されるが,ただし処理的には必要な部分.
				_AttackState = E_MHBirdAtttackState.eMax;

				// マスタークライアント管理で処理を行う.
				if ( _IsMasterClient )
				{
					// マスターでは,ここでダメージを食らわせる処理を行う.
					_StopAllCoroutines ();

					// On the master, damage is reported from AttackForMaster; guests report from
					// AttackForGuestCommit.
					_StartCoroutine ( "AttackForMaster" );

					yield break;
				}

				// プレイヤーからインターバルを受信する記載を行う.
				_StopAllCoroutines ();

				_StartCoroutine ( "AttackForGuestCommit" );

				yield break;
			}
		}
	}

	/// <summary>
	/// 攻撃:マスター
	/// </summary>
	override protected IEnumerator AttackForMaster ()
	{
		// 攻撃音
		SoundMng.Inst.SE.Play ( SoundDefine.SE.SND2009, false );

		// 攻撃通知.
		if ( _DidPlayerDamage != null )
		{
			// 敵の番号, 攻撃値.
			_DidPlayerDamage ( _EnemyInfo.EnemyIndex, _Status.AttackDamage );
		}

		// Waits one frame before restarting the approach so the loop does not restart within the
		// same frame.
		yield return null;
		
		_StartCoroutine ( "MoveEnter" );
	}

	/// <summary>
	/// 攻撃:ゲスト
	/// </summary>
	override protected IEnumerator AttackForGuest ()
	{
		// 再度初めから行う.
		_AttackState = E_MHBirdAtttackState.eFallDown;

		// Resets state and discards any circling, so a guest dive always begins from the fall
		// phase.
		_StopAllCoroutines ();

		_StartCoroutine ( "MoveTackle" );

		yield return null;
	}

	/// <summary>
	/// 攻撃:ゲスト
	/// </summary>
	private IEnumerator AttackForGuestCommit ()
	{
		// 攻撃音
		SoundMng.Inst.SE.Play ( SoundDefine.SE.SND2009, false );

		// 攻撃通知.
		if ( _DidPlayerDamage != null )
		{
			// 敵の番号, 攻撃値.
			_DidPlayerDamage ( _EnemyInfo.EnemyIndex, _Status.AttackDamage );
		}

		yield return null;
		
		_StartCoroutine ( "MoveEnter" );
	}

	#endregion

	#region コルーチン管理

	/// <summary>
	/// コルーチン開始処理.
	/// </summary>
	void _StartCoroutine ( string name )
	{
		// 死亡時は行わない.
		if ( _CoroutineName.CompareTo ( "Dead" ) == 0  )
		{
			// Once Dead is current, no other coroutine can start.
			return;
		}

		_CoroutineNameBackup = _CoroutineName;
		_CoroutineName = name;

		// Starts by string name, so name must match an IEnumerator method on this class exactly.
		StartCoroutine ( name );
	}

	/// <summary>
	/// コルーチン停止処理.
	/// </summary>
	void _StopAllCoroutines ()
	{
		// 死亡時は行わない.
		if ( _CoroutineName.CompareTo ( "Dead" ) == 0  )
		{
			return;
		}

		// Clearing the name here means a following start records an empty backup.
		_CoroutineName = string.Empty;

		StopAllCoroutines ();
	}

	#endregion

	#region ユーティリティ

	/// <summary>
	/// ターゲットのX方向の回転角度を求める.
	/// </summary>
	float getTargetXRot ( Vector3 _targetPos )
	{
		// Keeps only the Y and Z components, so the result is a pitch angle in the vertical plane.
		Vector3 cPos = _targetPos - this.gameObject.transform.position;
		cPos.x = 0;
		cPos.Normalize ();
		
		// Vector3.Angle returns 0 to 180. When the target lies toward +Z, the dot with -Z is
		// negative and the angle becomes 360 minus it: an offset of (0,-1,1) gives 135 and then
		// 225, while (0,-1,-1) stays 45.
		float dir = Vector3.Angle ( new Vector3 ( 0, 0, -1 ), cPos );
		float r = Vector3.Dot ( cPos, new Vector3 ( 0, 0, -1 ) );
		if ( r < 0 )
		{
			dir = BIRD_MOVE_RAD_RANGE - dir;
		}
		return dir;
	}

	#endregion
}
