/*
 * Drives the parachute descent of one enemy as a component added at runtime. Init picks a start
 * point offset from a base point around a fixed origin and measures the drop height with a
 * downward raycast. It also loads and attaches the parachute model through a callback, and the
 * step stays paused until that model arrives. Update then moves through fall, landing, landing
 * animation and a short walk. IsEnd reports when this is over, SetPause lets the owner freeze it,
 * and DeadAnim ends it early with a suitable death animation.
 */
using System;
using UnityEngine;
using static HuntDefine;

/// <summary>
/// 敵パラシュート制御.
/// </summary>
public class HEnemyParachute : MonoBehaviour
{
	/// <summary>
	/// パラシュートステップ.
	/// </summary>
	private enum EStep
	{
		eIdle,				// 待機.
		eFall,				// 落下移動.
		eLand,				// 着陸移動.
		eLandAnim,			// 着陸アニメーション.
		eWalk,				// 歩行.
		eMax,
	}

	/// <summary>
	/// パラシュートアニメのインデックス.
	/// </summary>
	private enum EPara
	{
		/// <summary>
		/// These values index s_ParaAnimName, so the two lists must stay in the same order.
		/// </summary>
		eIdle3,				// 待機3.
		eIdle4,				// 待機4.
		eMove6,				// 歩行6.
		eDead6,				// 死亡6.
	}

	/// <summary>
	/// パラシュートアニメの名前.
	/// </summary>
	private string[] s_ParaAnimName = new string[]
	{
		"para01_idle03",
		"para01_idle04",
		"para01_move06",
		"para01_dead06",
	};

	/// <summary>
	/// 上昇移動高さ変更時間.
	/// </summary>
	private const float CHANGE_HIGH_TIME = 3.0f;
	/// <summary>
	/// 降下移動時間.
	/// </summary>
	private const float FALL_MOVE_TIME = 12.0f;
	/// <summary>
	/// 着地移動時間.
	/// </summary>
	private const float LAND_WALK_TIME = 3.0f;
	/// <summary>
	/// 基準位置との距離.
	/// </summary>
	private const float BASE_POS_DISTANCE = 20.0f;
	/// <summary>
	/// 開始位置の設定エリア.
	/// </summary>
	private const float BASE_AREA = 60.0f;
	/// <summary>
	/// 基準位置の高さ.
	/// </summary>
	private const float BASE_Y = 40.0f;
	/// <summary>
	/// 着地後歩行距離.
	/// </summary>
	private const float LAND_WALK_DIST = 5.0f;

	/// <summary>
	/// ステップ管理.
	/// </summary>
	private EStep m_Step;
	/// <summary>
	/// 敵ベース情報.
	/// </summary>
	private HEnemyBase m_EnemyBase;
	/// <summary>
	/// パラシュートアタッチ情報.
	/// </summary>
	private HEnemyAttach m_Parachute;
	/// <summary>
	/// 一時停止フラグ.
	/// </summary>
	private bool m_Pause;
	/// <summary>
	/// 時間.
	/// </summary>
	private float m_Time;
	/// <summary>
	/// 高さ変更時間.
	/// </summary>
	private Timer m_Timer = new Timer();
	/// <summary>
	/// 方向.
	/// </summary>
	private Vector3 m_Dirction = new Vector3();
	/// <summary>
	/// 開始位置.
	/// </summary>
	private Vector3 m_OriginPos = new Vector3();
	/// <summary>
	/// 基準位置.
	/// </summary>
	private Vector3 m_BasePos = new Vector3();
	/// <summary>
	/// 移動開始位置.
	/// </summary>
	private Vector3 m_MoveFirstPos = new Vector3();
	/// <summary>
	/// 基準位置の高さ.
	/// </summary>
	private float m_BaseY;
	/// <summary>
	/// 基準位置の高さの範囲.
	/// </summary>
	private float m_MoveRangeY;
	/// <summary>
	/// 移動距離.
	/// </summary>
	private float m_MoveDist;
	/// <summary>
	/// 角度.
	/// </summary>
	private float m_Angle;

	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init( EStage stage, HEnemyBase enemyBase )
	{
		m_EnemyBase = enemyBase;

		m_OriginPos = new Vector3( 0.0f, -1000.0f, 0.0f );

		// The start point lies 60 to 62 units from the base point.
		float baseAreaDist = UnityEngine.Random.Range( BASE_AREA, BASE_AREA + 2.0f );
		// The int overload of Random.Range excludes its upper bound, so rotDeg is one of -50, -40,
		// and so on up to 40 degrees.
		float rotDeg = UnityEngine.Random.Range( -5, 5 ) * 10.0f;
		Vector3 baseAreaFoward = Quaternion.AngleAxis( rotDeg, Vector3.up ) * GetFirstPosDirection();
		// Movement runs back along the rotated direction, from m_MoveFirstPos toward m_BasePos.
		m_Dirction = ( baseAreaFoward * -1.0f );

		// GetFirstPosDirection reads transform.position, which has not moved yet, so both calls
		// return the same vector.
		m_BasePos = m_OriginPos + GetFirstPosDirection() * BASE_POS_DISTANCE;
		m_MoveFirstPos = m_BasePos + baseAreaFoward * baseAreaDist;

		// The direction is unit length, so this equals baseAreaDist minus 5; for example, 61 - 5 =
		// 56. The last LAND_WALK_DIST is left for the landing walk.
		m_MoveDist = ( Vector3.Distance( m_BasePos, m_MoveFirstPos ) - LAND_WALK_DIST );

		float y = UnityEngine.Random.Range( BASE_Y, BASE_Y + 2.0f );
		Ray ray = new Ray( new Vector3( m_BasePos.x, m_BasePos.y + y, m_BasePos.z ), Vector3.down );
		RaycastHit groundHit;
		// Casts down at most 50 units against layer 8 only, starting y units above the base point.
		Physics.Raycast( ray, out groundHit, 50.0f, 1 << 8 );
		// In both branches m_BaseY ends up at the ray's start height, and m_MoveRangeY is the
		// height to drop. That height is the distance to the ground on a hit, otherwise the random
		// y itself.
		if ( groundHit.collider != null )
		{
			m_MoveRangeY = Vector3.Distance( groundHit.point, new Vector3( m_BasePos.x, m_BasePos.y + y, m_BasePos.z ) );
			m_BaseY = groundHit.point.y + m_MoveRangeY;
		}
		else
		{
			m_MoveRangeY = y;
			m_BaseY = m_BasePos.y + m_MoveRangeY;
		}
		transform.position = new Vector3( m_BasePos.x, m_MoveRangeY, m_BasePos.z );

		// Stays paused until the model load callback attaches the parachute, so Fall moves nothing
		// before then.
		m_Pause = true;
		m_Time = 0.0f;
		m_Step = EStep.eFall;
		string AssetKey = EStage.eCarrier.ToString() + HuntAssetDefine.CARRIER_OBJ_NAME[ 0 ];
		ZALDENEXApp.SharedInstance.ModelAssets.LoadModelPrefab(  0, AssetKey, 
			(int idx, GameObject attachObj ) => {
				// Slime models get the parachute at 0.8 scale, all others at 1.
				if ( m_EnemyBase.Silhouette == CardDefine.ESilhouette.eSlime )
				{
					attachObj.transform.localScale = new Vector3( 0.8f, 0.8f, 0.8f );
				}
				else
				{
					attachObj.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
				} 
				m_Parachute = HEnemyAttach.Create( m_EnemyBase.gameObject, attachObj, HEnemyAttach.EParts.eModel, 0.0f );
				m_Parachute.PlayAnim( s_ParaAnimName[ ( int )( EPara.eIdle3 ) ] );
				m_EnemyBase.Anim.PlayParachute( HEnemyAnim.EPara.eIdle );
				m_Pause = false;
			} );
	}

	/// <summary>
	/// 基準位置からの方向を取得する.
	/// </summary>
	/// <returns></returns>
	private Vector3 GetFirstPosDirection()
	{
		// Gives the horizontal unit vector from m_OriginPos toward this object. If both share x
		// and z, Normalize leaves a zero vector.
		Vector3 dir = m_OriginPos - transform.position;
		dir.y = 0.0f;
		dir.Normalize();
		return ( dir * -1.0f );
	}

	/// <summary>
	/// ポジションから角度を計算.
	/// </summary>
	private void SetAngle()
	{
		float x = m_EnemyBase.transform.position.x;
		float z = m_EnemyBase.transform.position.z;
		// Converts the heading around the world origin to degrees in [0, 360). For example, x 0
		// and z -1 give -π/2, which is shifted to 3π/2 and then becomes 270.
		m_Angle = Mathf.Atan2( z, x );
		if ( m_Angle < 0.0f )
		{
			m_Angle += 2.0f * Mathf.PI;
		}
		m_Angle = ( ( m_Angle * 360.0f ) / ( 2.0f * Mathf.PI ) );
	}

	/// <summary>
	/// 移動計算.
	/// </summary>
	private void MoveCalc()
	{
		m_Time += Time.deltaTime;
		// Moves LAND_WALK_DIST along m_Dirction over CHANGE_HIGH_TIME seconds, measured from
		// m_MoveFirstPos. At m_Time 1.5 the offset is 2.5 units.
		float rate = m_Time / CHANGE_HIGH_TIME;
		Vector3 pos = m_MoveFirstPos + m_Dirction * LAND_WALK_DIST * rate;

		transform.position = new Vector3( pos.x, pos.y, pos.z );
	}

	/// <summary>
	///	向き設定.
	/// </summary>
	private void SetFoward()
	{
		Vector3 foward = m_Dirction;
		foward.Normalize();

		transform.forward = foward;
	}

	/// <summary>
	/// 落下モーションを実行.
	/// </summary>
	public void DeadAnim()
	{
		// During eFall, the parachute and the enemy play their in-air death; in any other step the
		// enemy plays the landed death. Setting eIdle stops all further movement and makes IsEnd
		// return true.
		switch ( m_Step )
		{
			case EStep.eIdle:
			case EStep.eLand:
			case EStep.eLandAnim:
			case EStep.eWalk:
			{
				m_EnemyBase.Anim.PlayDead( HEnemyAnim.EDead.eLand );
				break;
			}
			case EStep.eFall:
			{
				m_Parachute.PlayAnim( s_ParaAnimName[ ( int )( EPara.eDead6 ) ] );
				m_EnemyBase.Anim.PlayDead( HEnemyAnim.EDead.ePara );
				break;
			}
		}
		m_Step = EStep.eIdle;
	}

	/// <summary>
	/// 落下状態かを返却.
	/// </summary>
	public bool IsFall()
	{
		return ( m_Step == EStep.eFall );
	}

	/// <summary>
	/// 着陸が終わったかを返却.
	/// </summary>
	public bool IsEnd()
	{
		return ( m_Step == EStep.eIdle );
	}

	/// <summary>
	/// 落下を停止.
	/// </summary>
	public void SetPause( bool pause )
	{
		m_Pause = pause;
	}

	void Start()
	{
	}

	void Update()
	{
		switch ( m_Step )
		{
			case EStep.eIdle:
			{
				break;
			}
			case EStep.eFall:
			{
				Fall();
				break;
			}
			case EStep.eLand:
			{
				Land();
				break;
			}
			case EStep.eLandAnim:
			{
				LandAnim();
				break;
			}
			case EStep.eWalk:
			{
				Walk();
				break;
			}
		}
	}

	/// <summary>
	/// 落下中処理.
	/// </summary>
	private void Fall()
	{
		if ( m_Pause )
		{
			return;
		}

		m_Time += Time.deltaTime;
		
		SetFoward();

		// After FALL_MOVE_TIME (12 s) the landing starts from wherever the fall ended, with a 0.5
		// s timer and m_Time reset for MoveCalc.
		if ( m_Time >= FALL_MOVE_TIME )
		{
			m_EnemyBase.Anim.PlayParachute( HEnemyAnim.EPara.eLand );
			m_Parachute.PlayAnim( s_ParaAnimName[ ( int )( EPara.eMove6 ) ] );
			m_Timer.Set( 0.5f );
			m_MoveFirstPos = transform.position;
			m_Time = 0.0f;
			m_Step = EStep.eLand;
		}
		else
		{
			float rate = m_Time / FALL_MOVE_TIME;
			Vector3 pos = m_MoveFirstPos + m_Dirction * m_MoveDist * rate;
			// Smoothstep 3r² − 2r³ eases the drop. At r 0.5 it gives 0.5, so the enemy is halfway
			// down after 6 s, and at r 1 it reaches m_BaseY − m_MoveRangeY.
			float a = ( 3.0f * Mathf.Pow( rate, 2.0f ) - 2.0f * Mathf.Pow( rate, 3.0f ) );
			float y = m_MoveRangeY * a;

			transform.position = new Vector3( pos.x, m_BaseY - y, pos.z );
		}
	}

	/// <summary>
	/// 着地中処理.
	/// </summary>
	private void Land()
	{
		if ( m_Pause )
		{
			return;
		}
		
		MoveCalc();

		if ( m_Timer.Update() )
		{
			// The parachute model is hidden once the timer fires, while the walking motion carries
			// on.
			m_Parachute.gameObject.SetActive( false );
			m_Step = EStep.eLandAnim;
		}
	}

	/// <summary>
	/// 着地中アニメ処理.
	/// </summary>
	private void LandAnim()
	{
		if ( m_Pause )
		{
			return;
		}
		
		MoveCalc();

		if ( m_Timer.Update() )
		{
			m_EnemyBase.Anim.PlayParachute( HEnemyAnim.EPara.eMove );
			m_Step = EStep.eWalk;
		}
	}

	/// <summary>
	/// 歩行中処理.
	/// </summary>
	private void Walk()
	{
		if ( m_Pause )
		{
			return;
		}
		
		MoveCalc();

		// m_Time keeps growing through eLand, eLandAnim and eWalk. The walk therefore ends 3 s
		// after the landing began, once MoveCalc has covered at least the full 5 units.
		if ( m_Time >= LAND_WALK_TIME )
		{
			m_Time = 0.0f;
			m_EnemyBase.Anim.PlayIdle();
			m_Step = EStep.eIdle;
		}
	}

	/// <summary>
	/// 落下モーション中の落下演出
	/// </summary>
	private void SetFallRotation()
	{
		Quaternion rot = m_EnemyBase.transform.rotation;
		rot.z = 30.0f * Mathf.Cos( Mathf.PI * ( m_Time / FALL_MOVE_TIME ) );
		m_EnemyBase.transform.rotation = rot;
	}
}
