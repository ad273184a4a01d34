using System;
using UnityEngine;

/// <summary>
/// Tracks a ray and raises a callback only when the aim moves on to or off a target tag.
/// </summary>
[Serializable]
public class HuntHitRay {

	[Tooltip("rayを取るための2dカメラ")]
	[SerializeField]
	private Camera _Camera;

	[Tooltip("Rayの有効距離")]
	[SerializeField]
	private float _rayDistance = 100.0f;

	private Ray _lastRay;
	private RaycastHit _raycastHit;

	public bool isValid {
		get {
			return _Camera != null;
		}
	}

	public bool isHit {
		get; private set;
	}

	public bool isRaycastHit{
		get {
			return _raycastHit.collider != null;
		}
	}

	public RaycastHit raycastHit {
		get {
			return _raycastHit;
		}
	}
	
	public Ray ray {
		get {
			return _lastRay;
		}
	}

	public string hitObjectTag {
		get {
			if(_raycastHit.collider == null) return string.Empty;
			return _raycastHit.collider.tag;
		}
	}

	public void Init (Camera eye = null) 
	{
		// A null camera makes isValid false, so the screen-point overload keeps the last ray.
		_Camera = eye;
	}

	public void Dispose()
	{
		_OnHit = null;
	}
	
	
	/// <summary>
	/// Raycastの当たる当たらない判定が通過した時に呼び出される
	/// </summary>
	/// <param name="onHit"></param>
	public void EntryCallback_RaycastHit(Action<bool> onHit)
	{
		_OnHit = onHit;
	}
	
	
	/// <summary>
	/// ターゲットタグに当たったかの判定
	/// </summary>
	/// <param name="hit"></param>
	private void OnHit(bool hit)
	{
		isHit = hit;

		if(_OnHit != null)
		{
			_OnHit(hit);	
		}
	}
	
	/// <summary>
	/// Transformからレイを発射用意
	/// </summary>
	/// <param name="origin">Origin.</param>
	public void UpdateRay(Transform origin)
	{
		_lastRay = new Ray(origin.position, origin.forward);
		UpdateRaycastHit();
	}
	
	/// <summary>
	/// スクリーン項目からレイを発射用意
	/// </summary>
	/// <param name="screenPoint">Screen point.</param>
	public void UpdateRay(Vector3 screenPoint)
	{
		if(isValid){ _lastRay = _Camera.ScreenPointToRay(screenPoint); }
		UpdateRaycastHit();
	}
	
	/// <summary>
	/// RaycastHitの更新
	/// </summary>
	private void UpdateRaycastHit()
	{
		// The tag is read before the raycast overwrites _raycastHit, so the change can be
		// compared.
		string beforeTag = hitObjectTag;
		Physics.Raycast(_lastRay, out _raycastHit, _rayDistance);
		if(_raycastHit.collider == null)
		{
			// Missing everything counts as leaving a target only if a target was being aimed at.
			if(isHit)
			{
				OnHit(false);
			}
			return;
		}

		// Same tag as before means no change, so no callback fires again every frame.
		if(string.Compare(beforeTag, hitObjectTag) == 0) return;
		bool hit = IsMatchTargetTag(hitObjectTag);
		// Moving between two target tags, such as EnemyColi to GimmickColi, raises no callback
		// because hit stays true.
		if(hit != isHit)
		{
			OnHit(hit);
		}
	}
	
	/// <summary>
	/// ターゲットタグと一致するかの判定
	/// </summary>
	/// <returns><c>true</c> if is match target tag the specified tag; otherwise, <c>false</c>.</returns>
	/// <param name="tag">Tag.</param>
	public static bool IsMatchTargetTag(string tag)
	{
		switch (tag)
		{
		case "ThrowColi":
		case "GimmickColi":
		case "EnemyColi":
			return true;
			
			
		}
		return false;
	}

	private Action<bool> _OnHit;
}
