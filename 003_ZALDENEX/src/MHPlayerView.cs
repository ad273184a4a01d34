/*
 * Drives the local player's shooting UI and its 3D camera effects. Init opens the shooter panel
 * and the sight, anchors both to the 2D camera, and sends the shooter's shoot and reload callbacks
 * through private handlers. The shoot handlers call the actions set by EntryEvent_Shot; the reload
 * handlers play sounds. The other public methods pass calls on to the sight, the shooter or the
 * controller. SetCameraRotation eases the 3D camera toward a target angle over 0.2 seconds and
 * then calls its completion action.
 */
using UnityEngine;
using System;
using System.Collections;

public class MHPlayerView : MonoBehaviour 
{
	#region Properties

	[SerializeField] private Camera _3dCamera;
	[SerializeField] private Camera _2dCamera;

	private MHPlayerCtrl _Ctrl;

	private UIMHShooterCtrl _Shooter;
	private UIMHPlayerSightCtrl _Sight;

	// System
	private Action _OnShot;
	private Action _DidStroke;
	private Action _DidRotateCamera;
	#endregion Properties


	#region Accessor
	public Camera CurrentCamera
	{
		get { return _3dCamera; }
	}

	public Camera CurrentCamera2D
	{
		get { return _2dCamera; }
	}
	#endregion Accessor


	#region Public Methods

	public void Init(MHPlayerCtrl Ctrl, bool isRight)
	{
		// イニシャライズ
		_Ctrl = Ctrl;

		_Shooter = UIMHShooterCtrl.Open(this, isRight);
		_Shooter.OverrideAnchor(_2dCamera);
		_Shooter.EntryCallback_Shoot(OnShot, DidStrokeEnd);
		_Shooter.EntryCallback_Reload(OnReload, DidReload);

		_Sight = UIMHPlayerSightCtrl.Open(CurrentCamera);
		_Sight.OverrideAnchor(_2dCamera);
	}

	/// <summary>
	/// Needs Init to have run first, because both UI controllers are disposed without a null check.
	/// </summary>
	public void Dispose()
	{
		// Systemイベントの破棄
		_OnShot		= null;
		_DidStroke	= null;
		_DidRotateCamera = null;
		// UIの破棄
		_Shooter.Dispose();
		_Sight.Dispose();
	}

	public void EntryEvent_Shot(Action onShot, Action didStroke)
	{
		_OnShot		= onShot;
		_DidStroke	= didStroke;
	}

	public void AddShotEffect(RaycastHit raycastHit)
	{
		// A ray that hit nothing only draws a shot line. Otherwise an effect is spawned at the hit
		// point, using the "Hit" asset when the collider's tag matches a hunt target.
		if (raycastHit.collider == null)
		{
			MHShootLineEffect.Open(CurrentCamera, this.transform);
			return;
		}
		
		GameObject obj = null;
		if(HuntHitRay.IsMatchTargetTag(raycastHit.collider.tag))
		{
			obj = Instantiate(MCSceneAssets.Load("MultiHunt/Hit")) as GameObject;
		}else{
			obj = Instantiate(MCSceneAssets.Load("MultiHunt/Hit_Effect")) as GameObject;
		}
		obj.transform.position = raycastHit.point;


	}

	public Transform GetSightTransform()
	{
		return _Sight.GetSightTransform();
	}

	public void GetTresure(Transform viewTransForm, UIMHRewardModel.boxGrade grade, Action<UIMHRewardModel.boxGrade> DoneJingle )
	{
		_Sight.GetTresure(viewTransForm, grade, DoneJingle);
	}

	public void SetCameraRotation(Vector3 dirPos, Action didEnd)
	{
		_DidRotateCamera = didEnd;
		// The coroutine is started by name. Only the last didEnd given is kept, so an overlapping
		// call replaces the earlier callback.
		StartCoroutine("ExecMoveRotation", dirPos);
	}

	public void OnHitShoot(bool HeadShot)
	{
		_Sight.OnHitShoot(HeadShot);
	}

	public void UpdateView()
	{
		_Shooter.UpdateShooter();
	}

	public void SetLockGun(bool isLock)
	{
		_Shooter.SetLockGun(isLock);
	}

	public bool GetScrollLock()
	{
		// Returns false until Init has set the controller.
		if(_Ctrl != null)
			return _Ctrl.GetScrollLock();
		return false;
	}

	public bool GetCoverGunButton()
	{
		if(_Ctrl != null)
			return _Ctrl.GetCoverGunButton();
		return false;
	}

	public void OnSightRaycastHit(bool isHit)
	{
		_Sight.SwitchSightState(isHit);
	}
	#endregion Public Methods


	#region Private Methods

	private void DidStrokeEnd()
	{
    	if (_DidStroke != null)
		{
			_DidStroke();
		}
	}
	
	private void OnShot()
    {
		if (_OnShot != null)
		{
			_OnShot();
		}
    }
	
	private void OnReload()
    {
		SoundMng.Inst.SE.Play(SoundDefine.SE.SND2002);
    }
	
	private void DidReload()
    {
		SoundMng.Inst.SE.Play(SoundDefine.SE.SND2000);
    }

	private IEnumerator ExecMoveRotation(Vector3 dirPos)
	{
		float time = 0f;

		Vector3 vecCurrentPos = _3dCamera.transform.localEulerAngles;

		Vector3 vecDiffPos = vecCurrentPos - dirPos;
		// Differences above 180 degrees are turned into their negative equivalent. For example,
		// going from y=350 to y=10 gives a difference of 340, which becomes -20, so the camera
		// moves from 350 to 370, and 370 shows as 10.
		if(vecDiffPos.y > 180f)
		{
			vecDiffPos.y = -(360f - vecDiffPos.y);
		}
		if(vecDiffPos.x > 180f)
		{
			vecDiffPos.x = -(360f - vecDiffPos.x);
		}
		vecDiffPos.z = 0;

		do{
			time += Time.deltaTime;
			// The clamp makes the last frame land exactly on 0.2, giving a factor of 1. The
			// do-while runs at least one frame even when the difference is zero.
			time = Mathf.Clamp(time, 0f, 0.2f);
			_3dCamera.transform.localEulerAngles = vecCurrentPos - (vecDiffPos * (time / 0.2f));
			yield return null;
		}while(time < 0.2f);

		// Sets the exact target to remove any interpolated drift, then calls the stored completion
		// action.
		_3dCamera.transform.localEulerAngles = dirPos;

		if (_DidRotateCamera != null)
		{
			_DidRotateCamera();
		}
	}

	#endregion Private Methods
}
