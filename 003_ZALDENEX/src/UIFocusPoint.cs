/*
 * Marker icon on the UI that can be matched by an ID, scaled in and out with a tween, and reports
 * clicks. Init must run before Appear or Hide: it records the icon's configured scale as the
 * target, hides the icon and stores the click callback. Appear and Hide call back at once when the
 * icon is already in the requested state. Otherwise they run PlayScaleAnimation, which keeps the
 * button message disabled until the tween's duration has passed.
 */
using System;
using System.Collections;

using UnityEngine;

/// <summary>
/// UIの位置指定用クラス
/// </summary>
public class UIFocusPoint : MCView
{
    //***** パラメータ

    [SerializeField]
    private int       _PointID = int.MinValue;

	[SerializeField]
	private UISprite  _Icon;
	[SerializeField]
	private UIButtonMessage  _btnMessage;


	private TweenScale _twScale;
	private Vector3    _baseScale = Vector3.one;


	private System.Action m_DidClick = null;

	
	private TweenScale mTwScale {

		get {
			// The tween is looked up on first use and cached. It must be on the icon's GameObject.
			if (_twScale == null) {
				_twScale = _Icon.GetComponent<TweenScale>();
			}
			return _twScale;
		}
	}


	/// <summary>
	/// クラスのインスタンスの生成
	/// </summary>
	public static UIFocusPoint Create()
	{

		var newPoint = new GameObject("NewPoint");
		var self = newPoint.AddComponent<UIFocusPoint>();
		return self;
	}


	/// <summary>
	/// クラスのインスタンスの生成
	/// </summary>
	public static UIFocusPoint Create(UIFocusPoint source)
	{
		var sourceObj = GameObject.Instantiate(source.gameObject) as GameObject;
		var self = sourceObj.GetComponent<UIFocusPoint>();
		return self;
	}


	/// <summary>
	/// IDの一致判定
	/// </summary>
	public bool IsMatchId(int id)
	{
		// int.MinValue marks an unset ID, which matches nothing, not even int.MinValue itself.
		return _PointID == int.MinValue ? false : _PointID == id;
	}


	public void Appear( System.Action didAppear )
	{
		if (_Icon.enabled) {
			if (didAppear != null) didAppear();
			return;
		}

		StartCoroutine( PlayScaleAnimation(true, didAppear) );
	}

	public void Hide( System.Action didHide )
	{
		if (!_Icon.enabled) {
			if (didHide != null) didHide();
			return;
		}

		StartCoroutine( PlayScaleAnimation(false, didHide) );
	}


	private IEnumerator PlayScaleAnimation( bool isAppear, System.Action didEnd )
	{
		// 表示されていなければ、表示
		_Icon.enabled = true;
		// Clicks are blocked while the icon is scaling.
		_btnMessage.enabled = false;
		mTwScale.enabled = true;

		if (isAppear) {
			//演出用SE
			AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND1020, false, false);
		}

		// Appearing tweens from one to the base scale, and hiding reverses it. For example, with a
		// base scale of (2,2,2), appearing goes from 1 to 2.
		mTwScale.from = isAppear ? Vector3.one : _baseScale;
		mTwScale.to   = isAppear ? _baseScale  : Vector3.one;
		mTwScale.Reset();

		// The end state is applied after the tween's duration has elapsed.
		yield return new WaitForSeconds(mTwScale.duration);

		// スケールアニメ終了
		_Icon.enabled = isAppear;
		_btnMessage.enabled = isAppear;
		_btnMessage.GetComponent<Collider>().enabled = true;

		if (didEnd != null) {
			didEnd();
		}
	}


	private void OnClickIcon() {
		if (this.m_DidClick != null) this.m_DidClick();
	}


	/// <summary>
	/// 初期化
	/// </summary>
	public void Init( Action didClick ) {

		this._btnMessage.enabled = false;
		this._btnMessage.GetComponent<Collider>().enabled = true;

		this.m_DidClick = didClick;

		this._Icon.enabled = false;
		// Captures the designed scale before any tween changes it, because Appear and Hide use it
		// as the full size.
		this._baseScale = this._Icon.transform.localScale;

		this.mTwScale.enabled = false;
	}


	void Awake() {
	}

	void Start()
	{
	}

	void Update()
	{
	}

}
