/*
 * Controller for the event-quest course popup. Open instantiates the prefab, and Init passes the
 * stage info to the view with Destroy as the view's close callback. The button handlers report the
 * chosen course type through the stored callback. The special type is computed from the player's
 * coins at the moment of the press. SetAtlas and OpenWindow forward to the view for deferred
 * setup.
 */
using System;
using ZALDENEX.Net;
using UnityEngine;

/// <summary>
/// ハンティングコース選択UI（イベントクエ用）
/// </summary>
public class UIEvCourseWndCtrl : UICourseWndBase
{
	[SerializeField]
	private UIEvCourseWndView _View;				// 実際に表示するものを操作するクラス

	private HuntStageInfo m_Info = null;			// フィールド情報

	private Action<HuntStageInfo, ServerDefine> m_DidSelect;	// 条件毎のボタンが押されたときの処理


	/// <summary>
	/// クラスのインスタンスの生成と開始
	/// </summary>
	public static UIEvCourseWndCtrl Open( HuntStageInfo info, Action<HuntStageInfo, ServerDefine> didSelect ) {
		
		// The prefab must carry a UIEvCourseWndCtrl component, otherwise self is null and Init
		// throws.
		var clone = GameObject.Instantiate( MCSceneAssets.Load( "HuntSelectV2/UICoursePopup_Event_Ver2" ) ) as GameObject;
		var self = clone.GetComponent<UIEvCourseWndCtrl>();
		self.Init( info, didSelect );
		return self;
	}


	/// <summary>
	/// 初期化
	/// </summary>
	private void Init( HuntStageInfo info, Action<HuntStageInfo, ServerDefine> didSelect ) {

		this.m_Info = info;
		this.m_DidSelect = didSelect;

		this._View.Init( this.m_Info, this.Destroy );
	}


	/// <summary>
	/// スプライトアトラスの変更
	/// </summary>
	public void SetAtlas( UIAtlas atlas )
	{
		// Sprites in _IgnoreAtlasReplace keep their atlas and skip pixel-perfect resizing.
		this._View.SetAtlas( atlas, _IgnoreAtlasReplace );

		// 大きさの調整
		this._View.PixcelPerfectByLocalize( _IgnoreAtlasReplace );
	}


	/// <summary>
	/// ウインドウを開く処理（遅延初期化対応用）
	/// </summary>
	public void OpenWindow() {
		this._View.Open();
	}


	/// <summary>
	/// オブジェクトの破棄
	/// </summary>
	protected override void Destroy() {

		base.Destroy();

		// コース選択時のコールバックを削除。
		m_DidSelect = null;

		// The callback is cleared before the object goes away, so no selection can be reported
		// after closing.
		UnityEngine.Object.Destroy( this.gameObject );
	}


	// スタンダードコース選択処理
	void onNoramlCourse()
	{
		if (this.m_DidSelect != null)
			this.m_DidSelect (m_Info, ServerDefine.NODLG_BOOT);
	}


	// 上位コース選択処理
	void onSpecialCourse()
	{

		var model = SceneHuntSelectModel.Instantiate ();
		// The special course type depends on the coin count at the time of the press.
		var type = m_Info.GetSpecialCourseTypeInEvent (model.Coin);

		if (this.m_DidSelect != null)
			this.m_DidSelect (m_Info, type);
	}


	// 狩り動画視聴処理
	void onPlayMovie()
	{

		ZALDENEXNetManager.SharedInstance.NetAPI.Hunt.RequestViewMovie (m_Info.HuntID,
			(success) => {
				// A failed request closes the window.
				if (!success) {
					onClose ();
					return;
				}

				string  url = GameMng.Inst.HuntInfo.MovieURL;

				if (url != null) 
					Application.OpenURL(url);

				// Refreshes the stage info and re-runs the view layout, so the movie state is
				// reflected in the buttons.
				m_Info.UpdateSelf();
				_View.UpdateLayout();
			}
		);
	}

	void Start()
	{
	}

	void Update()
	{
	}

}
