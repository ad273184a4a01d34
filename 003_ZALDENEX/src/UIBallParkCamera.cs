/*
 * Runs a picture-in-picture view in which a map camera and an effect camera share a viewport rect
 * that grows from the screen centre. The map camera is placed, flown forward or rotated for hits
 * and home runs. Init must run first to cache the cameras, the base angle and the shot positions.
 * Play starts an open or close step, and MoveHitCamera and RotateHomeRunCamera start timed
 * motions. Update advances the active step until it returns to eIdle, which is what IsPlaying
 * reports.
 */
using UnityEngine;

public class UIBallParkCamera : MonoBehaviour {
	public enum EPos {
		eHit,
		e2BaseHit,
		eHomeRun,
	}

	enum EStep {
		eIdle,
		eOpen,
		eMove,
		eRotate,
		eClose,
	}

	//================================
	// 定数
	//================================
	private const float CAMERA_POS_MAX = 0.5f;					// カメラは真ん中固定.
	private const float CAMERA_SIZE_MAX = 0.9f;					// メインカメラの大きさを管理する定数.
	private const float CAMERA_ANIM_TIME = 0.3f;				// カメラの開いた時のアニメ時間
	private const float CAMERA_MOVE_TIME = 5.0f;				// カメラの移動の演出時間
	/// <summary>
	/// Used both as the forward speed (10 × 0.8 units per second in CameraMoveAnim) and as the
	/// two-base-hit pitch angle in Init.
	/// </summary>
	private const float CAMERA_MOVE_DIST = CAMERA_MOVE_TIME * 2;// カメラの移動距離
	private const float CAMERA_ROTATE_TIME = 1.0f;				// カメラの回転の演出時間

	//================================
	// SerializeField
	//================================
	[SerializeField]
	private EStep			m_Step;					// 処理ステップ.

	//================================
	// メンバ変数
	//================================
	private bool	m_Init;									// 初期化完了フラグ.
	private float	m_Time;
	
	private Camera	m_MapCamera;							// マップカメラ
	private Camera	m_EffectCamera;							// エフェクトカメラ

	/// <summary>
	/// Kept with 360 added to x, which is the same orientation but keeps the turn toward 340 short.
	/// </summary>
	private Vector3	m_BaseAngle;							// カメラの基準の回転.
	
	private Vector3	m_HitPos;								// カメラの位置.
	private Vector3	m_HitAndle;								// カメラの回転.
	private Vector3	m_TwoBaseHitAndle;						// カメラの2塁打回転.

	private Vector3	m_HomeRunPos;							// カメラの位置.

	//================================
	// public関数.
	//================================
	/**
	 * 初期化.
	 */
	public void Init(Camera mapCamera, Camera effectCamera, GameObject mapObj){
		if (m_Init) {
			return;
		}

		m_MapCamera = mapCamera;
		m_EffectCamera = effectCamera;

		m_BaseAngle = mapCamera.transform.localEulerAngles;
		// Example: a base pitch of 10° becomes 370°, so CameraRotateAnim sweeps from 370 to 340, a
		// 30° turn, rather than from 10 to 340.
		m_BaseAngle.x += 360.0f;
		
		// Without the marker objects below, both shot positions default to the map camera's
		// current position, and the hit angles stay zero.
		m_HitPos = mapCamera.transform.position;
		m_HomeRunPos = mapCamera.transform.position;

		// 設置した位置座標.
		Transform cameraPosTrans = mapObj.transform.FindChild ("CameraPos");
		GameObject cameraPosObj = (cameraPosTrans != null) ? cameraPosTrans.gameObject : null;
		if (cameraPosObj != null) {
			for( int index = 0; index < cameraPosObj.transform.childCount; ++index ){
				GameObject posObj = cameraPosObj.transform.GetChild (index).gameObject;
				// ヒット時.
				if( posObj.name.Equals ("CameraPos_Hit") ){
					// Finding the hit marker sets a fixed position and fixed angles; the
					// two-base-hit angle uses CAMERA_MOVE_DIST (10) as its pitch.
					m_HitPos = new Vector3(-4.2f, -986.0f, 0.0f);
					m_HitAndle = new Vector3(15, 4, 0);
					m_TwoBaseHitAndle = new Vector3(CAMERA_MOVE_DIST, 4, 0);
				}

				// 4塁打.
				if( posObj.name.Equals ("CameraPos_HomeRun") ){
					m_HomeRunPos = posObj.transform.position;
				}
			}
		}
		
		// カメラの大きさを変更しておく.
		m_MapCamera.rect = new Rect(0.1f, 0.1f, 0.10f, 0.10f);
		m_MapCamera.depth = 3.0f;
		m_MapCamera.enabled = false;

		m_Init = true;
	}
	
	/**
	 * 再生中か.
	 */
	public bool IsPlaying(){
		return (m_Step != EStep.eIdle);
	}
	
	/**
	 * 再生.
	 */
	public void Play(bool isOpen = false){
		// The effect camera jumps to an 80% rect here, and the open or close animation overrides
		// it from the next Update.
		m_MapCamera.enabled = true;
		
		m_EffectCamera.rect = new Rect(0.1f, 0.1f, 0.80f, 0.80f);
		m_EffectCamera.orthographicSize = 1.0f;
		m_EffectCamera.enabled = true;
		
		m_Time = 0;

		// isOpen chooses between growing the view and, by default, shrinking it.
		if (isOpen) {
			m_Step = EStep.eOpen;
		} else {
			m_Step = EStep.eClose;
		}
	}

	/**
	 * カメラポジションの設定.
	 */
	public void SetCameraPosition(EPos pos){
		// A home run reuses the cached base angle, while hits take the angles set from the hit
		// marker.
		switch (pos) {
		case EPos.eHit:
			m_MapCamera.transform.position = m_HitPos;
			m_MapCamera.gameObject.transform.localEulerAngles = m_HitAndle;
			break;
		case EPos.e2BaseHit:
			m_MapCamera.transform.position = m_HitPos;
			m_MapCamera.gameObject.transform.localEulerAngles = m_TwoBaseHitAndle;
			break;
		case EPos.eHomeRun:
			m_MapCamera.transform.position = m_HomeRunPos;
			m_MapCamera.gameObject.transform.localEulerAngles = m_BaseAngle;
			break;
		default:
			// 何もしない.
			break;
		}
	}

	/**
	 * ヒット時カメラの移動方向.
	 */
	public void MoveHitCamera(){
		// Resetting m_Time matters because each step measures its own duration from zero.
		m_Time = 0;
		m_Step = EStep.eMove;
	}

	/**
	 * ホームラン時カメラの回転.
	 */
	public void RotateHomeRunCamera(){
		m_Time = 0;
		m_Step = EStep.eRotate;
	}

	/**
	 * カメラの回転をリセット.
	 */
	public void ResetCameraAngle(){
		m_MapCamera.gameObject.transform.localEulerAngles = m_BaseAngle;
	}
	
	//================================
	// 継承関数
	//================================
	/**
	 * 開始.
	 */
	void Start(){
	}
	
	/**
	 * 更新.
	 */
	void Update(){
		switch (m_Step) {
		case EStep.eIdle:
			break;
		case EStep.eOpen:
			CameraOpenAnim();
			break;
		case EStep.eMove:
			CameraMoveAnim();
			break;
		case EStep.eRotate:
			CameraRotateAnim();
			break;
		case EStep.eClose:
			CameraCloseAnim();
			break;
		}
	}
	
	//================================
	// private関数
	//================================
	/**
	 * カメラのアニメ.
	 */
	private void CameraOpenAnim(){
		// 時間を足す.
		m_Time += AppMng.DeltaTime;
		// At the end the rects snap to the final 0.05/0.9 layout, which the interpolation only
		// approaches.
		if (m_Time >= CAMERA_ANIM_TIME) {
			// カメラの大きさを変更しておく.
			m_MapCamera.rect = new Rect(0.05f, 0.05f, CAMERA_SIZE_MAX, CAMERA_SIZE_MAX);
			m_EffectCamera.rect = new Rect(0.05f, 0.05f, CAMERA_SIZE_MAX, CAMERA_SIZE_MAX);
			
			m_Time = 0;
			
			m_Step = EStep.eIdle;
		} else {
			// Since pos = 0.5 − size/2, the rect stays centred: at m_Time 0.15 the fraction is
			// 0.5, giving pos 0.275 and size 0.45.
			float posScale = CAMERA_POS_MAX - (CAMERA_POS_MAX - 0.05f) * (m_Time / CAMERA_ANIM_TIME);
			float sclScale = CAMERA_SIZE_MAX * (m_Time / CAMERA_ANIM_TIME);
			
			// カメラの大きさを変更する.
			m_MapCamera.rect = new Rect(posScale, posScale, sclScale, sclScale);
			m_EffectCamera.rect = new Rect(posScale, posScale, sclScale, sclScale);
		}
	}
	
	/**
	 * カメラの移動.
	 */
	private void CameraMoveAnim(){
		// 時間を足す.
		m_Time += AppMng.DeltaTime;
		// While running, the camera moves along its forward at 10 × 0.8 = 8 units per second,
		// about 40 units over the 5 seconds.
		if (m_Time >= CAMERA_MOVE_TIME) {
			m_Time = 0;
			m_Step = EStep.eIdle;
		} else {
			// カメラを移動させる.
			m_MapCamera.gameObject.transform.position += m_MapCamera.gameObject.transform.forward * (CAMERA_MOVE_DIST * AppMng.DeltaTime) * 0.8f;
		}
	}
	
	/**
	 * カメラを回転させる.
	 */
	private void CameraRotateAnim(){
		// 時間を足す.
		m_Time += AppMng.DeltaTime;
		// It snaps to exactly (340, 340, 0) at the end, because the last interpolated frame stops
		// short of it.
		if (m_Time >= CAMERA_ROTATE_TIME) {
			m_MapCamera.gameObject.transform.localEulerAngles = new Vector3(340.0f, 340.0f, 0.0f);
				
			m_Time = 0;
			m_Step = EStep.eIdle;
		} else {
			// カメラを回転させる.
			float rotX = (m_BaseAngle.x - 340.0f) * (m_Time / CAMERA_ROTATE_TIME);
			float rotY = (m_BaseAngle.y - 340.0f) * (m_Time / CAMERA_ROTATE_TIME);
			float rotZ =  (m_BaseAngle.z) * (m_Time / CAMERA_ROTATE_TIME);
			m_MapCamera.gameObject.transform.localEulerAngles = new Vector3(m_BaseAngle.x - rotX, m_BaseAngle.y - rotY, m_BaseAngle.z - rotZ);
		}
	}
	
	/**
	 * カメラのアニメ.
	 */
	private void CameraCloseAnim(){
		// 時間を足す.
		m_Time += AppMng.DeltaTime;
		if (m_Time >= CAMERA_ANIM_TIME) {
			// Closing hides the map camera and gives the effect camera the full screen back.
			m_MapCamera.enabled = false;
			
			// カメラの大きさを変更しておく.
			m_MapCamera.rect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
			m_EffectCamera.rect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);
			
			m_Time = 0;

			m_Step = EStep.eIdle;
		} else {
			// This reverses the open interpolation, still centred, shrinking to size 0.
			float posScale = 0.05f + (CAMERA_POS_MAX - 0.05f) * (m_Time / CAMERA_ANIM_TIME);
			float sclScale = CAMERA_SIZE_MAX - CAMERA_SIZE_MAX * (m_Time / CAMERA_ANIM_TIME);
			
			// カメラの大きさを変更する.
			m_MapCamera.rect = new Rect(posScale, posScale, sclScale, sclScale);
			m_EffectCamera.rect = new Rect(posScale, posScale, sclScale, sclScale);
		}
	}
}
