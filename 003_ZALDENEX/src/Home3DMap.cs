/*
 * Moves the home map plane under the camera rig, either by drag scrolling or by a timed glide to a
 * building. Init finds the ground plane, derives x and z bounds from its scale and restores the
 * last saved position. Update then runs three states: eScroll follows scroll input with decaying
 * inertia, clamped to the bounds and saved to GameMng each frame; eAutoMove eases toward the
 * target set by Move; eLock stands still. The camera manager given to SetCameraMng supplies the 3D
 * camera angle that scroll input and Move's target both use.
 */
using UnityEngine;
using System;

//=========================================================================================
// ホームマップの管理.
//=========================================================================================
public class Home3DMap : MonoBehaviour 
{
	/// <summary>
	/// 状態.
	/// </summary>
	enum EStep
	{
		eLock,		// ロック中.
		eScroll,	// スクロール操作中.
		eAutoMove,	// 自動スクロール中.
	}

	private const float SCROLL_SCALE = 1.0f;
	/// <summary>
	/// Per-frame decay of scroll velocity; after 10 idle frames about 35% remains (0.9^10 ≈ 0.35).
	/// </summary>
	private const float ATTE_RATIO = 0.9f;
	private const float MOVE_TIME	= 0.5f;		// かかる時間.

	private HomeMapMoveNotice m_TapNotice;
	private Home3DCameraMng m_CameraMng;
	private Vector2 	m_ScrollValue = Vector2.zero;
	/// <summary>
	/// The bounds hold x in x and z in y.
	/// </summary>
	private Vector2 	m_PosMin = Vector2.zero;
	private Vector2 	m_PosMax = Vector2.zero;
	private EStep		m_Step = EStep.eScroll;

	//  デフォルトの場所
	public	  Vector3[] DEF_POS = new Vector3[]{ new Vector3( -539.3f, 0.0f, -146.9f), new Vector3( -371.6f, 0.0f, -87.0f), new Vector3( -755.1f, 0.0f, 97.8f),
												 new Vector3(  -59.3f, 0.0f,  -58.3f), new Vector3(  -33.5f, 0.0f,-364.5f), new Vector3(  412.2f, 0.0f, -290.4f),
												 new Vector3(  497.3f, 0.0f,   68.2f) };

	//  デフォルトの場所を切り替えるレベル
	public	  int[]     NORM_LV = new int[]{      2,      4,      6,      9,     12,       15,   Int32.MaxValue };


	// 自動スクロールする場合の修正変数.
	Timer 			m_Timer = new Timer();
	/// <summary>
	/// Start and end positions of an automatic move.
	/// </summary>
	Vector3			m_Now = Vector3.zero;
	Vector3			m_Tgt = Vector3.zero;


	///////////////////////////////////////////////////////////////


	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init()
	{
		var mapObjs = new GameObject[transform.childCount];

		GameObject mapPlaneObj = null;

		var ground = LayerMask.NameToLayer("Ground");

		for( int i = 0; i < transform.childCount; i++ )
		{
			// The first child not named "Building" becomes the map plane and is put on the Ground
			// layer; if every child is named "Building", the last child is used.
			mapObjs[i] = transform.GetChild(i).gameObject;
			// レイヤーをGroundに直す.
			if( mapObjs[i].gameObject.name != "Building" )
			{
				mapObjs[i].layer = ground;
				mapPlaneObj = mapObjs[i];
				break;
			}
			mapPlaneObj = mapObjs[i];
		}

		var mapScale = mapPlaneObj.transform.localScale;

		for( int i = 0; i < mapPlaneObj.transform.childCount; i++ )
		{
			// When a child of the plane covers a larger x*z area than the current scale, that
			// child's scale sets the bounds instead.
			var size  = mapPlaneObj.transform.GetChild(i).transform.localScale.x * mapPlaneObj.transform.GetChild(i).transform.localScale.z;
			var mSize = (mapScale.x * mapScale.z);
			if (mSize < size)
			{
				mapScale = mapPlaneObj.transform.GetChild(i).transform.localScale;
			}
		}

		var scaleXlen = mapScale.x;
		var scaleZlen = mapScale.z;

		m_PosMin.Set( -scaleXlen, -scaleZlen );
		m_PosMax.Set( scaleXlen, scaleZlen );
		// The swaps keep min below max when a scale is negative, e.g. an x scale of -800 still
		// yields [-800, 800].
		if( m_PosMin.x > m_PosMax.x )
		{
			var tmp = m_PosMin.x;
			m_PosMin.x = m_PosMax.x;
			m_PosMax.x = tmp;
		}
		if( m_PosMin.y > m_PosMax.y )
		{
			var tmp = m_PosMin.y;
			m_PosMin.y = m_PosMax.y;
			m_PosMax.y = tmp;
		}

		m_TapNotice = GameObject.FindObjectOfType( typeof(HomeMapMoveNotice) ) as HomeMapMoveNotice;

		// こちらの座標.
		transform.localPosition = GameMng.Inst.LastHomeMapPosition;

		ResetMaterial();
	}

	/// <summary>
	/// カメラ管理構造体の設定.
	/// </summary>
	public void SetCameraMng( Home3DCameraMng camera )
	{
		m_CameraMng = camera;
	}


	/// <summary>
	/// 移動開始.
	/// </summary>
	public void Move( Vector3 pos, Home3DCameraMng camera, Vector3 buildingBasePos)
	{
		// 目標地点を確定.
		m_Now = this.transform.localPosition;
		// The map moves opposite to the point, so the target starts as the negated position.
		m_Tgt = -pos;


		// 現在値カメラ上における画面中央の位置を出す.
		Vector3 orth = Vector3.zero;
		orth = GetCamPos( camera, m_Tgt);
		Camera cameraTarget = camera.Get3DCamera();
		Vector3 camAngle = cameraTarget.transform.localRotation.eulerAngles;
		Vector3	defOffset	= GetMove ( orth, camAngle, pos);

		// Adds the sight-line offset from GetMove, then takes 0.53125 of it back, leaving 0.46875
		// of the offset applied.
		m_Tgt = new Vector3( m_Tgt.x+defOffset.x, 0.0f, m_Tgt.z+defOffset.z);

		// 調整.
		Vector3 adjustPos = Vector3.zero;
		adjustPos = defOffset * 0.53125f;
		m_Tgt = new Vector3( m_Tgt.x-adjustPos.x, 0.0f, m_Tgt.z-adjustPos.z);

		// プレイ開始.
		m_Timer.Set( MOVE_TIME );
		m_Step = EStep.eAutoMove;
	}


	/// <summary>
	/// なぜかマテリアルがおかしいので修正する.
	/// </summary>
	private void ResetMaterial()
	{
		Renderer[] objs = GetComponentsInChildren<Renderer>();
		foreach( var obj in objs )
		{
			if ( string.Compare( obj.gameObject.name, "smoke" ) == 0 )
			{
				// Looks the shader up again by its own name and reassigns it; reading .material
				// gives each renderer its own material instance.
				obj.material.shader = Shader.Find( obj.material.shader.name);
			}
		}

		Projector[] projectors = GetComponentsInChildren<Projector>();
		foreach( var pro in projectors )
		{
			pro.material = MCSceneAssets.Load<Material>("Home/cloud/test_cloud");
		}
	}
	private Vector3 GetCamPos(Home3DCameraMng camera, Vector3 tgtPos)
	{
		if(tgtPos.x > 0.0f)
		{			
			return camera.GetCameraPos(GetMoveRatio(tgtPos.x));
		}
		return camera.GetCameraPosMin(GetMoveRatioMin(tgtPos.x));		
	}
	
	private float GetCameraHeightRatio(Vector3 tgtPos)
	{
		if(tgtPos.x > 0.0f)
		{			
			return GetMoveRatio(tgtPos.x);
		}
		return GetMoveRatioMin(tgtPos.x);		
	}
	
	
	private Vector3 GetMove(Vector3 viewPoint, Vector3 viewAngle, Vector3 targetPos)
	{
		// The height difference between the camera point and the target, divided by the sine of
		// the pitch, gives the length along the line of sight, e.g. 120 at 50 degrees is about
		// 157; that length is then divided by the cosine and sine of the yaw for x and z.
		float projPos =  1.0f / Mathf.Sin(viewAngle.x * Mathf.PI / 180.0f) * (viewPoint.y - targetPos.y);			
		float xPoint = 1.0f / Mathf.Cos(viewAngle.y * Mathf.PI / 180.0f) * projPos;		
		float zPoint = 1.0f / Mathf.Sin(viewAngle.y * Mathf.PI / 180.0f) * projPos;					
		Vector3 retPoint = new Vector3(xPoint, 0.0f, zPoint);
		return retPoint;
	}

	/// <summary>
	/// 移動中か.
	/// </summary>
	public bool IsMove()
	{
		return (m_Step == EStep.eAutoMove);
	}

	/// <summary>
	/// 移動を固定化する( trueならスクロール位置を固定化 ).
	/// </summary>
	public void Lock( bool on )
	{
		if ( on )
		{
			m_Step = EStep.eLock;
		}
		else
		{
			// Clearing pending input and leftover velocity stops the map from jumping when it
			// unlocks.
			InputMng.Inst.Scroll.Clear();
			m_ScrollValue = Vector2.zero;
			m_Step = EStep.eScroll;
		}
	}


	/// <summary>
	/// マップを移動させる.
	/// </summary>
	public void MoveCameraActiveBuilding( HomeBuildingIconMng BuildingIconMng, Home3DCameraMng cameraMng, Home3DBuilding BuildingArrow)
	{
		var BuildingPosition = BuildingIconMng.GetActiveBuildingPos(true);

		Move(BuildingPosition, cameraMng, BuildingArrow.transform.localPosition);
	}

	//得る
	public float GetMoveXRatio(bool isMin = false)
	{
		var retRatio = 0.0f;
		if (!isMin)
		{
			retRatio = GetMoveRatio(this.transform.localPosition.x);
		}
		else
		{
			retRatio = GetMoveRatioMin(this.transform.localPosition.x);
		}
		return retRatio;
	}

	/// <summary>
	/// Each ratio is 0 at the centre and 1 at the bound on its side, e.g. x = -400 with m_PosMin.x
	/// = -800 gives 0.5 from GetMoveRatioMin.
	/// </summary>
	private float GetMoveRatio(float posX)
	{
		return posX / m_PosMax.x;
	}
	private float GetMoveRatioMin(float posX)
	{
		return posX / m_PosMin.x;
	}

	private float GetMapMoveRatio( float posX )
	{
		// Maps the whole x range to 0..1, e.g. for -800..800, x = 0 gives 0.5.
		return ( posX + Mathf.Abs( m_PosMin.x ) ) / ( m_PosMax.x + Mathf.Abs( m_PosMin.x ) );
	}

	void Start()
	{
	}
	
	void Update()
	{
		switch( m_Step )
		{
		case EStep.eLock:
			break;
		case EStep.eScroll:
			UpdateScroll();
			break;
		case EStep.eAutoMove:
			UpdateAutoMove();
			break;
		}
	}

	/// <summary>
	/// タップ通知エリアのスクロールか.
	/// </summary>
	bool IsTap()
	{
		// Without a HomeMapMoveNotice in the scene every scroll counts; otherwise only while it
		// reports a press.
		return m_TapNotice == null ? true : m_TapNotice.isPress;
	}

	// スクロール更新.
	void UpdateScroll()
	{
		// タップ中は無視する.
		if ( InputMng.IsButtonPressed )
		{
			// While a button is held the scroll input is discarded, so tapping does not drag the
			// map.
			InputMng.Inst.Scroll.Clear();
			return;
		}

		if ( InputMng.Inst.Scroll.In && IsTap() )
		{
			m_ScrollValue = InputMng.Inst.Scroll.Value * SCROLL_SCALE;
			m_ScrollValue.x *= -1;

			DotCamRot();

		}
		// Runs every frame even without new input, so the decaying velocity keeps the map gliding.
		var pos = transform.localPosition;
		pos.x = Mathf.Clamp( pos.x - m_ScrollValue.x, m_PosMin.x, m_PosMax.x );
		pos.z = Mathf.Clamp( pos.z - m_ScrollValue.y, m_PosMin.y, m_PosMax.y );
		transform.localPosition = pos;

		// 最終座標として保存.
		GameMng.Inst.LastHomeMapPosition = pos;

		// だんだん減らす.
		m_ScrollValue *= ATTE_RATIO;
	}


	/// <summary>
	/// カメラを合わせる.
	/// </summary>
	void DotCamRot()
	{
		Camera cameraTarget = m_CameraMng.Get3DCamera();
		Vector3 camAngle = cameraTarget.transform.localRotation.eulerAngles;

		// Rotates the scroll vector by the camera yaw and keeps its length; since atan2 takes x
		// first and cos is written back to x, at yaw 0 (1, 0) becomes (0, 1) and (0, 1) becomes
		// (1, 0).
		var vecAtan2	= Mathf.Atan2( m_ScrollValue.x, m_ScrollValue.y );

		var vecLength	= Vector2.Distance( Vector2.zero, m_ScrollValue );
		//  動かしたベクトル角 + カメラが向いた角
		var vecCamAngleAtan2 = vecAtan2 + Mathf.Deg2Rad * camAngle.y;
		
		m_ScrollValue.x = Mathf.Cos( vecCamAngleAtan2 ) * vecLength;
		m_ScrollValue.y = Mathf.Sin( vecCamAngleAtan2 ) * vecLength;
	}

	// 自動移動更新.
	void UpdateAutoMove()
	{
		// 終わってたら移動を固定する.
		if ( m_Timer.Update() )
		{
			// On finish the map snaps exactly to the target and locks, so scrolling resumes only
			// after Lock(false); this path neither clamps nor saves LastHomeMapPosition. Until
			// then the Lerp eases out with sin(rate*90°), about 71% of the way at half time.
			this.transform.localPosition = m_Tgt;
			m_Step = EStep.eLock;
			return;
		}
		// まだ終わってない.
		this.transform.localPosition = Vector3.Lerp( m_Now, m_Tgt, Mathf.Sin( m_Timer.PastRate * 90.0f * Mathf.Deg2Rad ) );
	}

	Vector3 GetTransformFromVec2( Vector2 vec2 )
	{
		// Turns an (x, z) pair into a position at the map's current height.
		return new Vector3( vec2.x, this.transform.localPosition.y, vec2.y );
	}

	// 残ってる場合の座標を求める.
	Vector3 GetDefaultPos()
	{
		var currentRank =  GameMng.Inst.PlayerInfo.FameLevel.Level;
		// Falls back to the last position. Otherwise the first NORM_LV entry at or above the fame
		// level picks DEF_POS at the same index, e.g. level 5 gives index 2 and level 2 gives
		// index 0. Int32.MaxValue as the last entry matches any level.
		var targetPos = DEF_POS[DEF_POS.Length-1];

		for( int i = 0; i < NORM_LV.Length && i < DEF_POS.Length; i++)
		{
			if( currentRank <= NORM_LV[i])
			{
				targetPos = DEF_POS[i];
				break;
			}
		}
		return targetPos;
	}

}
