/*
 * Shows a pickup icon that appears at an enemy position, flies toward the player, and grants the
 * gimmick when hit. Create instantiates the prefab and attaches this component to its FlameThrower
 * child; every position, rotation and scale change is applied to that child's parent. Update
 * advances a step machine only after Init has set m_Init. ePop fades the icon in, ePopAnim moves
 * and grows it along an arc, and eWait idles until HitCalc plays a sound, notifies the scene and
 * destroys the whole instance.
 */
using UnityEngine;

/// <summary>
/// ギミック取得アイコン
/// </summary>
public class GimmickIcon : GimmickBase
{
	//========================================================================//
	//	定数
	//========================================================================//
	//------------------------------------------------------------------------//
	//	クラス定数
	//------------------------------------------------------------------------//
	/// <summary>
	/// アイコン描画範囲
	/// </summary>
	private const float	ICON_LIMIT_RADIUS		= 15.0f;

	/// <summary>
	/// アイコン小さく表示する距離
	/// </summary>
	private const float	ICON_LIMIT_AREA			= 20.0f;

	/// <summary>
	/// アイコン描画範囲
	/// </summary>
	private const float	ICON_LIMIT_POS_Y		=  0.8f;

	/// <summary>
	/// アイコン移動位置の差
	/// </summary>
	private const float	ICON_MOVE_POS_Y			=  0.5f;

	/// <summary>
	/// アイコンのベースの大きさ
	/// </summary>
	private const float	ICON_BASE_SCALE			= 0.7f;

	/// <summary>
	/// 敵から出現待ち
	/// </summary>
	private const float	TIME_WAIT_INTERVAL		= 0.5f;

	/// <summary>
	/// 敵から出現待ち
	/// </summary>
	private const float	TIME_GET_INTERVAL		= 0.6f;

	//------------------------------------------------------------------------//
	//	Private 定数
	//------------------------------------------------------------------------//
	/// <summary>
	/// 解放処理ステップ
	/// </summary>
	private enum EStep
	{
		/// <summary>
		/// Idle step reached after the arc finishes; the icon then waits to be hit.
		/// </summary>
		eWait,						///< 待機
		ePop,						///< 敵から出現
		ePopAnim,					///< 演出
	};

	//========================================================================//
	//	変数
	//========================================================================//
	//------------------------------------------------------------------------//
	//	クラス変数
	//------------------------------------------------------------------------//
	/// <summary>
	/// ガンマン演出アイコン退去角度
	/// </summary>
	private	Vector3			m_MoveIconAngle			= default(Vector3);
	/// <summary>
	/// Spawn point computed in InitPosition and used as the start of the arc.
	/// </summary>
	private	Vector3			m_EnemyPos				= default(Vector3);
	
	//------------------------------------------------------------------------//
	//	Private 変数
	//------------------------------------------------------------------------//
	/// <summary>
	/// ガンマンのカメラ
	/// </summary>
	private GameObject		m_MainCamera;
	private Renderer		m_IconRenderer;
	private Animation		m_Anim;

	private SceneHunt		m_Scene;

	private EStep			m_Step;
	
	/// <summary>
	/// 処理時間
	/// </summary>
	private float			m_Time;
	/// <summary>
	/// Starting scale chosen by distance in Init; PopAnim grows it toward 1.
	/// </summary>
	private float			m_Scale;

	//========================================================================//
	//	関数
	//========================================================================//
	//------------------------------------------------------------------------//
	//	クラス関数
	//------------------------------------------------------------------------//
	/// <summary>
	/// アイコン生成
	/// </summary>
	/// <returns></returns>
	public static GimmickIcon Create( SceneHunt scene, Vector3 vecPos, float posY )
	{
		GameObject gimmickObj	= (GameObject)GameObject.Instantiate( scene.FLAME_GIMMICK[2] );
		// The component sits on the child, so HitCalc and the transform helpers act through
		// transform.parent.
		var gimmickIcon			= gimmickObj.transform.FindChild("FlameThrower").gameObject.AddComponent<GimmickIcon>();
		gimmickIcon.Init( scene, vecPos, posY );

		return gimmickIcon;
	}

	/// <summary>
	/// ヒット判定計算
	/// </summary>
	public override void HitCalc()
	{
		SoundMng.Inst.SE.Play( SoundDefine.SE.SND2007 );

		// ギミックをロック
		m_Scene.GetGimmick();

		// Destroys the parent, removing the whole instantiated object along with this icon.
		Destroy(gameObject.transform.parent.gameObject);
	}

	private void Start()
	{
	}

	private void Update()
	{
		// m_Init is inherited and is set to true at the end of Init.
		if ( m_Init == false )
			return;

		switch ( m_Step )
		{
		case EStep.eWait:
			break;

		case EStep.ePop:
			Pop();
			break;

		case EStep.ePopAnim:
			PopAnim();
			break;
		}
	}

	/// <summary>
	/// 初期化処理
	/// </summary>
	private void Init( SceneHunt scene, Vector3 vecPos, float posY )
	{
		m_Scene			= scene;
		m_Time			= 0.0f;
		m_Step			= EStep.ePop;

		m_MainCamera	= GameObject.Find( "First Person Controller/Main Camera" );
		m_IconRenderer	= gameObject.GetComponent<Renderer>();
		m_Anim			= gameObject.GetComponentInChildren<Animation>();
		m_Anim.Stop();

		float dist		= Vector3.Distance( m_MainCamera.transform.position, vecPos );
		InitPosition( dist, vecPos, posY );
		SetAngle();

		// Icons 20 units or farther from the camera start at scale 3 and the rest at 0.7; both end
		// at scale 1.
		if ( dist >= ICON_LIMIT_AREA )
		{
			m_Scale		= 3.0f;
		}
		else
		{
			m_Scale		= ICON_BASE_SCALE;
		}
		SetScale( m_Scale );
		SetAlpha( 1.0f );

		IsShake			= false;
		m_Init			= true;
	}

	/// <summary>
	/// 敵から出現
	/// </summary>
	private void Pop()
	{
		m_Time		+= AppMng.DeltaTime;
		// Alpha is m_Time / 0.5, so 0.25 s in gives 0.5. After 0.5 s the step switches to the arc.
		if ( m_Time > TIME_WAIT_INTERVAL )
		{
			m_Time	 = 0.0f;
			m_Step	 = EStep.ePopAnim;
		}
		else
		{
			SetAlpha( m_Time / TIME_WAIT_INTERVAL );
		}
	}

	/// <summary>
	/// 取得演出
	/// </summary>
	private void PopAnim()
	{
		// While the scene reports IsCardGet, the arc is frozen and no time accumulates.
		if ( m_Scene.IsCardGet )
			return;

		m_Time			+= AppMng.DeltaTime;
		SetAngle();
		if ( m_Time > TIME_GET_INTERVAL )
		{
			SetScale( 1.0f );
			m_Anim.Play();
			m_Time 		 = 0.0f;
			m_Step 		 = EStep.eWait;
		}
		else
		{
			Vector3 vecIconPos	= m_EnemyPos;
			Vector3 vecTargetPos = GetPosition( m_MoveIconAngle );
			// a runs from 0 to π as t = m_Time / 0.6 goes from 0 to 1. The added Sin term is
			// therefore zero at both ends and largest halfway.
			float a				= ( Mathf.PI * (m_Time / TIME_GET_INTERVAL) );
			float len_x			= vecTargetPos.x - m_EnemyPos.x;
			float len_y			= vecTargetPos.y - m_EnemyPos.y;
			float len_z			= vecTargetPos.z - m_EnemyPos.z;
			// The bump height is half of len_y clamped to 1..5. A rise of 3 peaks 1.5 above the
			// straight line at t = 0.5, while any drop still gets a bump of 0.5.
			float lenY			= Mathf.Clamp( len_y, 1f, 5f );
			vecIconPos.x		+= len_x * ( m_Time / TIME_GET_INTERVAL );
			vecIconPos.y		+= len_y * ( m_Time / TIME_GET_INTERVAL ) + 0.5f * lenY * Mathf.Sin( a );
			vecIconPos.z		+= len_z * ( m_Time / TIME_GET_INTERVAL );

			gameObject.transform.parent.position = vecIconPos;

			// Linear scale blend: starting at 3, t = 0.5 gives 3 + (1 − 3) × 0.5 = 2.
			SetScale( m_Scale + ( 1f - m_Scale ) * ( m_Time / TIME_GET_INTERVAL ) );
		}
	}

	/// <summary>
	/// 初期位置のセット
	/// </summary>
	private void InitPosition( float dist, Vector3 vecPos, float posY )
	{
		Vector3 posOffset;

		posOffset	=  m_MainCamera.transform.position - vecPos;
		posOffset.Normalize();
		// Faces the parent toward the camera, then clears pitch so only yaw remains and forward
		// lies horizontal.
		gameObject.transform.parent.forward = posOffset;

		posOffset	= gameObject.transform.parent.localEulerAngles;
		posOffset.x	= 0.0f;
		gameObject.transform.parent.localEulerAngles = posOffset;

		// 移動先
		m_MoveIconAngle	= m_MainCamera.transform.localEulerAngles;
		// 出現位置
		m_EnemyPos		= vecPos;
		// Far icons spawn 1 unit above the enemy position and near ones at half of posY; both are
		// then moved 1.5 units toward the camera.
		if ( dist >= ICON_LIMIT_AREA )
		{
			m_EnemyPos.y += 1f;
		}
		else
		{
			m_EnemyPos.y += ( posY / 2.0f );
		}
		m_EnemyPos += gameObject.transform.parent.forward * 1.5f;

		gameObject.transform.parent.position = m_EnemyPos;
	}

	/// <summary>
	/// 角度をセットする
	/// </summary>
	private void SetAngle()
	{
		Vector3 posOffset;

		posOffset	=  m_MainCamera.transform.position - gameObject.transform.parent.position;
		posOffset.Normalize();
		// Unlike InitPosition this keeps pitch, so during the arc the icon fully faces the camera.
		gameObject.transform.parent.forward = posOffset;
	}

	/// <summary>
	/// 大きさをセットする
	/// </summary>
	private void SetScale( float scale )
	{
		gameObject.transform.parent.gameObject.transform.localScale = new Vector3( scale, scale, scale );
	}

	/// <summary>
	/// アルファの値を設定
	/// </summary>
	/// <param name="alpha"></param>
	private void SetAlpha( float alpha )
	{
		Color material = m_IconRenderer.material.color;
		// Keeps the material's RGB and replaces only alpha.
		m_IconRenderer.material.color = new Color( material.r, material.g, material.b, alpha );
	}

	/// <summary>
	/// 角度から位置を取得
	/// </summary>
	/// <param name="vecAngle"></param>
	private Vector3 GetPosition( Vector3 vecAngle )
	{
		Vector3 vecPos		= Vector3.zero;

		// Converts the yaw from degrees to radians and places the point on a 15-unit circle about
		// the world origin. Yaw 90 gives x = 15 and z ≈ 0, at height 0.8 − 1000 = −999.2.
		float radY			= Mathf.PI * vecAngle.y / 180.0f;
		vecPos.x			= ICON_LIMIT_RADIUS * Mathf.Sin( radY );
		vecPos.y			= ICON_LIMIT_POS_Y - 1000.0f;
		vecPos.z			= ICON_LIMIT_RADIUS * Mathf.Cos( radY );

		return vecPos;
	}
}
