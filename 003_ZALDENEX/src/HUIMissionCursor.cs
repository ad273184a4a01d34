/*
 * Points an on-screen cursor toward a mission target object. Init, which runs once, looks up "Main
 * Camera" and a named child label, records the label's half width and base position, and attaches
 * a disabled TweenAlpha for fades driven by SetAlpha. Each frame Update projects the target onto a
 * 960x640 virtual screen centred at the origin. It turns the cursor toward that point and
 * counter-rotates the label to keep it upright. The last projected point is kept for GetScreenPos
 * and GetCenterToPointDistance.
 */
using UnityEngine;

//-------------------------------------------------------------------
// ミッションカーソルの要素：ポインタの追加.
//-------------------------------------------------------------------
public class HUIMissionCursor : MonoBehaviour
{
	private GameObject m_MissionPosObj;
	private GameObject m_Text;
	private Camera m_MainCamera;
	private TweenAlpha m_CursorAlpha;
	private bool m_Init = false;
	private bool m_IsActive = false;
	private float m_TextSizeX = 0.0f;

	private Vector3 m_NameBasePos = Vector3.zero;
	private Vector2 m_PointScreenPos = Vector2.zero;

	/// <summary>
	/// UI上での表示初期処理.
	/// </summary>
	/// <param name="isActive">表示・非表示</param>
	/// <param name="posObj">目的位置のオブジェクト</param>
	/// <param name="testName">文字オブジェクト名</param>
	public void Init(bool isActive, GameObject posObj, string testName)
	{
		if ( m_Init )
		{
			return;
		}

		m_IsActive = isActive;
		m_MissionPosObj = posObj;

		m_MainCamera = GameObject.Find( "Main Camera" ).GetComponent<Camera>();
		m_Text = this.transform.FindChild( testName ).gameObject;

		// Half of the label's x scale, used by ExecDisplay as the reach of its vertical shift.
		m_TextSizeX = m_Text.GetComponent<UISprite>().transform.localScale.x * 0.5f;
		m_NameBasePos = m_Text.transform.localPosition;

		m_CursorAlpha = base.gameObject.AddComponent<TweenAlpha>();
		InitCursorAlpha();

		// The object is switched on or off here to match isActive, and the first screen point is
		// computed only when it is on.
		gameObject.SetActive( m_IsActive );
		if ( m_IsActive )
		{
			m_PointScreenPos = GetPointScreenPos();
		}

		m_Init = true;
	}

	/// <summary>
	/// 外部用表示・非表示切り替え用.
	/// </summary>
	/// <param name="isDisp">trueなら表示</param>
	public void SetAlpha( bool isDisp )
	{
		if ( !m_Init && !m_IsActive )
		{
			return;
		}

		if ( m_CursorAlpha == null )
		{
			return;
		}

		if ( isDisp == false )
		{
			// デフォルトに戻す.
			m_CursorAlpha.from = m_CursorAlpha.alpha;	// 現在値.
			m_CursorAlpha.to = 0.0f;	// 目標値.
		}
		else
		{
			m_CursorAlpha.from = m_CursorAlpha.alpha;	// 現在値.
			m_CursorAlpha.to = 1.0f;	// 目標値.
		}

		m_CursorAlpha.enabled = true;
		m_CursorAlpha.Reset();
		m_CursorAlpha.Play( true );
	}

	/// <summary>
	/// 目的位置のスクリーン座標取得.
	/// </summary>
	public Vector2 GetScreenPos()
	{
		return m_PointScreenPos;
	}

	/// <summary>
	/// 自分と目的位置の距離取得.
	/// </summary>
	public float GetCenterToPointDistance()
	{
		Vector2 thisPos = gameObject.transform.position;
		// Measures from the stored virtual screen point to this object's world position, taking
		// only its x and y.
		return Vector2.Distance( m_PointScreenPos, thisPos );
	}

	//
	// ↓非公開メソッド.
	//
	// 初期処理　□Update前に1回通る処理
	//
	void Start()
	{

	}

	void Update()
	{
		// Because && binds before ||, this skips when Init has not run and isActive is false, or
		// whenever no target is set.
		if ( ( ! m_Init ) && ( ! m_IsActive ) 
			|| ( m_MissionPosObj == null ) )
		{
			return;
		}
		ExecDisplay();
	}

	/// <summary>
	/// 目的位置の3D空間上の座標取得.
	/// </summary>
	private Vector3 GetmissionPos()
	{
		Vector3 vCamForward = m_MainCamera.transform.forward.normalized;
		Vector3 pos = m_MainCamera.transform.position + vCamForward * m_MainCamera.nearClipPlane;
		Vector3 posEnemy = m_MissionPosObj.transform.position;
		Vector3 vSubEnemy = posEnemy - pos;
		vSubEnemy.Normalize();
		// A target level with or behind the near-plane point (non-positive dot with forward) is
		// pushed forward by its signed distance from a backward-facing plane through that point,
		// which lands it on the near clip plane so it projects in front of the camera.
		if ( Vector3.Dot( vSubEnemy, vCamForward ) <= 0.0f )
		{
			Plane plane = new Plane( vCamForward * -1, pos );
			float fDist = plane.GetDistanceToPoint( posEnemy );
			return posEnemy + fDist * vCamForward;
		}
		else
		{
			return m_MissionPosObj.transform.position;
		}
	}

	/// <summary>
	/// 目的位置のスクリーン座標取得.
	/// </summary>
	private Vector2 GetPointScreenPos()
	{
		Vector3 missionPos = GetmissionPos();
		Vector2 posEnemyScreen = m_MainCamera.WorldToScreenPoint( missionPos );
		// Moves the origin to the screen centre and rescales to 960x640, e.g. on 1920x1080 a point
		// at (1440, 540) becomes (240, 0).
		float fScreenX = ( posEnemyScreen.x - Screen.width * 0.5f ) * ( 960.0f / Screen.width );
		float fScreenY = ( posEnemyScreen.y - Screen.height * 0.5f ) * ( 640.0f / Screen.height );
		return new Vector2( fScreenX, fScreenY );
	}

	/// <summary>
	/// 表示実行.
	/// </summary>
	private void ExecDisplay()
	{
		m_PointScreenPos = GetPointScreenPos();
		Vector2 dir = m_PointScreenPos;
		dir.Normalize();

		/// 角度.
		float fAngle = 0.0f;
		float fAtan = Mathf.Atan2( m_PointScreenPos.y, m_PointScreenPos.x );
		// Converts to degrees minus 90 so straight up gives 0; the other branch adds 360, giving a
		// range above -90 up to 270, e.g. right gives 270, left 90, down 180.
		if ( fAtan > 0.0f )
		{
			fAngle = 180.0f * fAtan / Mathf.PI - 90.0f;
		}
		else
		{
			fAngle = 360.0f + 180.0f * fAtan / Mathf.PI - 90.0f;
		}

		// 枠(カーソル)の回転.
		Vector3 eulerBase = base.transform.localEulerAngles;
		eulerBase.z = fAngle;
		base.transform.localEulerAngles = eulerBase;

		// 文字の回転(キャラ名).
		Vector3 eulerName = m_Text.transform.localEulerAngles;
		// The opposite z rotation cancels the cursor's rotation so the label stays upright.
		eulerName.z = -fAngle;
		m_Text.transform.localEulerAngles = eulerName;

		Vector3 posName = m_Text.transform.localPosition;
		float fAngleName = fAngle;
		// Folds angles above 180 back by 180, so 270 becomes 90; both branches then lower the
		// label by |sin| times half its width, e.g. 90 or 270 lowers it by the full half width and
		// 0 leaves it at its base.
		if ( fAngleName > 180.0f )
		{
			fAngleName = fAngle - 180.0f;
		}
		if ( fAngleName >= 0.0f )
		{
			posName.y = m_NameBasePos.y - ( Mathf.Sin( fAngleName / 180.0f * Mathf.PI ) * m_TextSizeX );
		}
		else
		{
			posName.y = m_NameBasePos.y + ( Mathf.Sin( fAngleName / 180.0f * Mathf.PI ) * m_TextSizeX );
		}

		m_Text.transform.localPosition = posName;
	}

	/// <summary>
	/// カーソルアルファ初期化.
	/// </summary>
	private void InitCursorAlpha()
	{
		if ( m_CursorAlpha == null )
		{
			return;
		}
		m_CursorAlpha.from = 0.0f;
		m_CursorAlpha.to = 0.0f;
		m_CursorAlpha.delay = 0.0f;
		// This 0.2 second duration applies to both directions, as SetAlpha does not change it.
		m_CursorAlpha.duration = 0.2f;
		m_CursorAlpha.method = UITweener.Method.EaseInOut;
		m_CursorAlpha.eventReceiver = base.gameObject;
		m_CursorAlpha.callWhenFinished = "CallAlphaFinished";
		m_CursorAlpha.Reset();
		m_CursorAlpha.enabled = false;
	}

	/// <summary>
	/// アルファ終了通知.
	/// </summary>
	private void CallAlphaFinished()
	{
		// Invoked by name through callWhenFinished after a fade ends, leaving the tweener off
		// until the next SetAlpha.
		m_CursorAlpha.enabled = false;
	}
}
