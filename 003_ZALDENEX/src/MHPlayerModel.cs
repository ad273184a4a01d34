using System;
using UnityEngine;

/// <summary>
/// Holds the aim input, the sight ray and the lock flags for one player.
/// </summary>
public class MHPlayerModel {

	/// <summary>
	/// 撮影用カメラ
	/// </summary>
	private Camera m_Camera3d;

	[SerializeField]
	private HuntHitRay m_HitRay = new HuntHitRay();

	private bool m_IsLockScroll = false;

	private bool m_IsLockInput = false;

	private HuntInputCtrl m_Input = new HuntInputCtrl();

	public bool IsLock
	{
		get { if( LockFlagStandard == false && LockFlagChat == false ) { return false; } return true; }
	}

	public bool IsLockGun
	{
        private set;
        get;
	}

	//銃操作が塞がっているか
	public bool IsCoverGunButton 
	{
		private set;
        get;
	}

	//通常のlock
	public bool LockFlagStandard
	{
		private set;
        get;
	}

	//chat用lock
	public bool LockFlagChat 
	{
		private set;
        get;
	}

	public bool IsLockScroll
	{
		get { return (m_IsLockScroll); }
	}

	//ゲーム終了でロックがかかっているか
	public bool IsGameFinishLock
	{
        private set;
        get;
	}

	/// <summary>
	/// RaycastHit情報
	/// </summary>
	public RaycastHit raycastHit
	{
		get { return m_HitRay.raycastHit; }
	}

	public void Init()
	{
		// Aim is bounded on the second axis only, from -55 to 55; the first keeps the default
		// bounds.
		m_Input.SetBounce( default(HuntInputCtrl.Bounce), new HuntInputCtrl.Bounce( -55f, 55f ) );
	}

	public void Dispose()
	{
		m_HitRay.Dispose();
	}

	/// <summary>
	/// キャメラの位置取得初期化
	/// </summary>
	/// <param name="camera3d"></param>
	/// <param name="camera2d"></param>
	public void CameraInit(Camera camera3d, Camera camera2d)
	{
		m_Input.Init(camera3d, camera2d);
		// The ray is cast from the 3D camera transform in Update, so no screen camera is given.
		m_HitRay.Init(null);
		m_Camera3d = camera3d;
	}

	/// <summary>
	/// 狙っているターゲットが焦点に合ったかどうかのコールバック
	/// </summary>
	/// <param name="onHit"></param>
	public void EntryCallback_RaycastHit(Action<bool> onHit)
	{
		m_HitRay.EntryCallback_RaycastHit(onHit);
	}

	/// <summary>
	/// 通常の操作をロックする
	/// </summary>
	/// <param name="isLock"></param>
	public void SetLockStandard(bool isLock)
	{
		LockFlagStandard = isLock;
	}

	/// <summary>
	/// チャットのためにの操作をロックする
	/// </summary>
	/// <param name="isLock"></param>
	public void SetLockChat(bool isLock)
	{
		LockFlagChat = isLock;
	}

	/// <summary>
	/// 銃の操作をロックする
	/// </summary>
	/// <param name="isLock"></param>
	public void SetLockGun(bool isLock)
	{
		IsLockGun = isLock;
		// Releasing the gun lock also clears the gun button cover, but locking leaves it
		// unchanged.
		if(isLock==false)
		{
			SetCoverGunButton(false);
		}
	}

	/// <summary>
	/// ゲームがゲームオーバ、コンプリートか
	/// </summary>
	/// <param name="isLock"></param>
	public void SetGameFinishLock(bool isLock)
	{
		IsGameFinishLock = isLock;
	}

	/// <summary>
	/// 銃のボタンを操作できないように
	/// </summary>
	/// <param name="isLock"></param>
	public void SetCoverGunButton(bool isLock)
	{
		IsCoverGunButton = isLock;
	}

	/// <summary>
	/// 照準をロックする
	/// </summary>
	/// <param name="isLock"></param>
	public void SetLockScroll(bool isLock)
	{
		m_IsLockScroll = isLock;
	}

	/// <summary>
	/// タッチによる方向転換をロックする
	/// </summary>
	/// <param name="isLock"></param>
	public void SetLockInput(bool isLock)
	{
		m_IsLockInput = isLock;
	}

	/// <summary>
	/// shake対象オブジェクトの振動
	/// </summary>
	/// <param name="dir"></param>
	/// <param name="scale"></param>
	/// <param name="frequency"></param>
	/// <param name="decayRate"></param>
	public void Shake(Vector3 dir, float scale, float frequency, float decayRate)
	{
		m_Input.SetShake(dir, scale, frequency, decayRate);
	}

	/// <summary>
	/// 射撃時の振動
	/// </summary>
	/// <param name="dir"></param>
	public void ShakeForShot(Vector3 dir, float scale, float frequency, float decayRate)
	{
		m_Input.SetShakeForShot(dir, scale, frequency, decayRate);
	}

	public void Update()
	{
		// With scroll locked, neither the aim nor the sight ray is updated, so the hit state stays
		// the same.
		if(m_IsLockScroll){ return; }
		
		if(!m_IsLockInput)
		{
			m_Input.UpdateScroll();
		}
		else
		{
			// While input is locked the scroll still runs without touch input, so motion such as
			// shake continues.
			m_Input.UpdateScrollWithoutInput() ;
		}
		
		m_HitRay.UpdateRay(m_Camera3d.transform);
	}

	public Vector3 GetCameraAngleWithOutDamageShake()
	{
		if( m_Input != null )
		{
			return( m_Input.CameraAngleWithOutDamageShake );
		}
		return( Vector3.zero );
	}

	public void LateUpdate()
	{
		m_Input.LateUpdate();
	}
}
