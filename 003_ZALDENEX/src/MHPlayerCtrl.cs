/*
 * Builds the player prefab and ties an MHPlayerModel (camera scroll, aim ray, locks, shake) to an
 * MHPlayerView (cameras, gun, effects). Init wires the model's aim-hit callback to the view, and
 * wires the view's shot event back to OnShot, which passes the model's latest RaycastHit to the
 * registered _OnShot callback. Each frame runs the model's Update, then the view's UpdateView,
 * then the model's LateUpdate. Lock state lives in the model, and SetLockSub turns the standard
 * and chat flags into scroll, input and gun locks.
 */
using UnityEngine;

public class MHPlayerCtrl : MonoBehaviour
{
	#region 自機管理用

	[SerializeField]
	private MHPlayerView m_View = null;

	private MHPlayerModel m_Model = new MHPlayerModel();

	private System.Action<RaycastHit> _OnShot = null;

	public Camera CurrentCamera
	{
		get { return m_View.CurrentCamera; }
	}

	public Camera CurrentCamera2D
	{
		get { return m_View.CurrentCamera2D; }
	}

	#endregion

	/// <summary>
	/// These tune SetDamage: _VecX and _VecY cap the random kick on each axis, and the other three
	/// values go straight to the model's Shake.
	/// </summary>
	public float _VecX = 1f;
	public float _VecY = 1f;
	public float _Term = 80f;
	public float _Frequency = 80f;
	public float _Rate = 0.85f;

	public static MHPlayerCtrl Open(bool isRight)
	{
		GameObject obj = GameObject.Instantiate(MCSceneAssets.Load("MultiHunt/Player")) as GameObject;
		MHPlayerCtrl scr = obj.GetComponent<MHPlayerCtrl>();

		scr.Init(isRight);

		return scr;
	}

	private void Init(bool isRight)
	{
		m_Model.Init();
		m_View.Init(this, isRight);

		// This reads the cameras from the view, so it has to come after m_View.Init.
		m_Model.CameraInit(m_View.CurrentCamera, m_View.CurrentCamera2D);

		m_Model.EntryCallback_RaycastHit(m_View.OnSightRaycastHit);
		m_View.EntryEvent_Shot(OnShot, DidStrokeEnd);
	}

	public void Dispose()
	{
		_OnShot = null;
		m_View.Dispose();
		m_Model.Dispose();

		GameObject.Destroy(this.gameObject);
	}

	/// <summary>
	/// あたり判定時のイベント
	/// </summary>
	/// <param name="onShot"></param>
	public void EntryCallback(System.Action<RaycastHit> onShot)
	{
		_OnShot = onShot;
	}

	/// <summary>
	/// スマホの位置をベクトルで指定した方向に固定する
	/// </summary>
	/// <param name="vecDir"></param>
	/// <param name="didEnd"></param>
	public void SetCameraRotation( Vector3 vecDir, System.Action didEnd )
	{
		// The scroll lock stays on afterward, and a later SetLock or SetLockForChat call is what
		// clears it through SetLockSub.
		m_Model.SetLockScroll(true);
		m_View.SetCameraRotation( vecDir, didEnd );
	}

	/// <summary>
	/// 銃を撃てないようにする(ゲーム終了時用)
	/// </summary>
	/// <param name="isLock"></param>
	public void SetGameFinishLock(bool isLock)
	{
		m_Model.SetGameFinishLock(isLock);
	}

	/// <summary>
	/// ゲーム終了時の銃を撃てないようにするか
	/// </summary>
	/// <returns></returns>
	public bool GetGameFinishLock()
	{
		return( m_Model.IsGameFinishLock );
	}

	/// <summary>
	/// 銃のボタンを操作しないように
	/// </summary>
	/// <param name="isLock"></param>
	public void SetCoverGunButton(bool isLock)
	{
		m_Model.SetCoverGunButton(isLock);
	}

	public bool GetCoverGunButton()
	{
		return( m_Model.IsCoverGunButton );
	}

	/// <summary>
	/// 操作ロック
	/// </summary>
	/// <param name="isLock"></param>
	public void SetLock(bool isLock)
	{
		m_Model.SetLockStandard(isLock);
		SetLockSub();

	}

	/// <summary>
	/// 操作ロックchat用
	/// </summary>
	/// <param name="isLock"></param>
	public void SetLockForChat(bool isLock)
	{
		m_Model.SetLockChat(isLock);
		SetLockSub();
	}

	/// <summary>
	/// labも引数に合わせて変化させる小関数
	/// </summary>
	public void SetLockSub()
	{
		// The standard lock outranks the chat lock. With standard on, scroll, input and gun are
		// all locked. With standard off and chat on, scroll is free but input and gun stay locked.
		// With both off, all three are free.
		if(m_Model.LockFlagStandard)
		{
			m_Model.SetLockScroll(true);
			m_Model.SetLockInput(true);
			m_View.SetLockGun(true);
		}
		else
		{
			m_Model.SetLockScroll(false);
			if(m_Model.LockFlagChat)
			{
				m_Model.SetLockInput(true);
				m_View.SetLockGun(true);
			}
			else
			{
				m_Model.SetLockInput(false);
				m_View.SetLockGun(false);
			}
		}
	}

	/// <summary>
	/// ふらふら動くやつの操作がロックされているか
	/// </summary>
	/// <returns></returns>
	public bool GetScrollLock()
	{
		return( m_Model.IsLockScroll );
	}

	public Vector3 GetCameraAngleWithOutDamageShake()
	{
		if( m_Model != null )
		{
        	return( m_Model.GetCameraAngleWithOutDamageShake() );
        }
        return( Vector3.zero );
	}

	/// <summary>
	/// ダメージがあった時の見た目変化
	/// </summary>
	public void SetDamage()
	{
		// Random.Range(0, 2) on ints returns 0 or 1, which picks the sign. The size falls between
		// 0.5 and _VecX, so with the default of 1 the kick is 0.5 to 1 in either direction.
		float x = ( Random.Range( 0, 2 ) == 0 ? 1.0f : -1.0f ) * Random.Range( 0.5f, _VecX );
		float y = ( Random.Range( 0, 2 ) == 0 ? 1.0f : -1.0f ) * Random.Range( 0.5f, _VecY );

		m_Model.Shake(new Vector3(x, y, 0.0f), _Term, _Frequency, _Rate);
	}

	/// <summary>
	/// 射撃開始直後に呼ばれるメソッド
	/// </summary>
	private void OnShot()
	{
		SoundMng.Inst.SE.Play( SoundDefine.SE.SND5000 );

		// The hit comes from the model's last ray, which MHPlayerModel.Update refreshes only while
		// scroll is not locked.
		m_View.AddShotEffect(m_Model.raycastHit);

		if(_OnShot != null)
		{
			_OnShot(m_Model.raycastHit);
		}

		//振動
		m_Model.ShakeForShot(new Vector3(-1.0f, 0, 0), 3.0f, 6.0f, 0.5f);
	}

	/// <summary>
	/// レイが当たった時に呼ばれるメソッド
	/// </summary>
	/// <param name="HeadShot"></param>
	public void OnHitShoot(bool HeadShot)
	{
		m_View.OnHitShoot(HeadShot);
	}

	/// <summary>
	/// 射撃終了後に呼ばれるメソッド
	/// </summary>
	private void DidStrokeEnd()
	{
	}

	private void Update()
	{
		// The model scrolls the camera and recasts the aim ray before the view updates, and the
		// model's LateUpdate step runs last.
		m_Model.Update();
		m_View.UpdateView();
		m_Model.LateUpdate();
	}

	/// <summary>
	/// 照準のtransformを返す(多重カメラ用)
	/// </summary>
	/// <returns></returns>
	public Transform GetSightTransform()
	{
		return( m_View.GetSightTransform() );
	}

	/// <summary>
	/// 宝箱ゲットエフェクト
	/// </summary>
	/// <param name="viewTransForm"></param>
	/// <param name="grade"></param>
	/// <param name="DoneJingle"></param>
	public void GetTresure(Transform viewTransForm, UIMHRewardModel.boxGrade grade, System.Action<UIMHRewardModel.boxGrade> DoneJingle)
	{
		m_View.GetTresure(viewTransForm, grade, DoneJingle);
	}
}
