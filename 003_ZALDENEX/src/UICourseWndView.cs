/*
 * Sets up the hunting course window. Init keeps every button disabled and fills the two
 * ticket-count labels from SceneHuntSelectModel. It then picks which course sprites show through
 * the overridable SetDisplay, and loads the field-title atlas asynchronously so it can assign the
 * localized title sprite. The buttons are re-enabled only in DidOpenedWindow, which Init registers
 * with InitAction together with the close callback. SetAtlas is called separately to point the
 * reference image at an atlas.
 */
using UnityEngine;
using System;
using ZALDENEX.Net;

// ハンティングコース選択UI
public class UICourseWndView : IUICourseWndView
{
	// Member Data

	// パーツ
	[SerializeField]
	protected UISprite _texNTicket;
	[SerializeField]
	protected UISprite _sprFree;
	[SerializeField]
	protected UISprite _sprNHunt;
	[SerializeField]
	protected UISprite _spr1stSpHunt;
	[SerializeField]
	protected UISprite _sprSpTicket;
	[SerializeField]
	protected UISprite _sprSpHunt;
	[SerializeField]
	protected UISprite _texSpTicket;
	[SerializeField]
	protected UISprite _texCoin;

	// 言語に対応したタイトルスプライト
	[SerializeField]
	protected UISprite _sprFieldTitle;

	// 狩猟対象の参考画像
	[SerializeField]
	protected UISprite _sprFieldImage;


    // 初期化
	public void Init( HuntStageInfo info, Action didClose )
	{
		InitInternalButton(false);
		InitInternalLabel(false);

		SceneHuntSelectModel model = SceneHuntSelectModel.Instantiate();
		// Buttons stay unusable until the open action fires, so no press can arrive while the
		// window is still opening.
		foreach( var btn in this.Buttons.Values ) {
			btn.SetEnable(false);
		}

		// チケット情報更新
		SetTicketNum( model.NTicketNum, model.SPTicketNum );

		// テクスチャ表示パターンを指定する
		SetDisplay( info );

		LoadAtlas_FieldTitle((UIAtlas atlas) => {
			this._sprFieldTitle.atlas = atlas;
			// The sprite key ends with the hunt ID as eight lowercase hex digits. For example,
			// HuntID 26 gives "TEX_HUNT_SELECT_TITLE_0000001a".
			this._sprFieldTitle.spriteName = Localization.Localize("TEX_HUNT_SELECT_TITLE_" + info.HuntID.ToString("x8"));
			this._sprFieldTitle.MakePixelPerfect();
		});

		// 開いた時の挙動を伝える
		this.InitAction( DidOpenedWindow, didClose );

    }


	public void SetAtlas(UIAtlas atlas) {
		this._sprFieldImage.atlas = atlas;
		this._sprFieldImage.spriteName = Localization.Localize("TEX_HUNT_COURSE_IMAGE_SHARE_KEY");
	}

	// チケット数の更新
	private void SetTicketNum( int normal, int special ) {
		// The dictionary keys must match the label entries exactly, including their spelling.
		this.Labels["Label_NormalTicketNum"].text = PresentName.GetQuantity( 4, normal, -1 );
		this.Labels["Label_SpeciallTicketNum"].text = PresentName.GetQuantity( 5, special, -1 );
	}


	// 選択可能狩猟クエのタイプから、表示要素を決定する
	protected virtual void SetDisplay( HuntStageInfo info ) {
		
		// Both course types are read from static model state rather than from info.
		var nType = SceneHuntSelectModel.GetNCourseType();
		var spType = SceneHuntSelectModel.GetSpCourseType();

		// When the normal course type equals PLAYER_INVALID_ID, the free sprite shows in place of
		// the normal hunt sprite and its ticket.
		if( nType == ServerDefine.PLAYER_INVALID_ID ) {
			this._sprFree.gameObject.SetActive( true );
			this._sprNHunt.gameObject.SetActive( false );
			this._texNTicket.gameObject.SetActive( false );
		}
		else {
			this._sprFree.gameObject.SetActive( false );
			this._sprNHunt.gameObject.SetActive( true );
			this._texNTicket.gameObject.SetActive( true );
		}

		// Each special sprite group is toggled by its own comparison with spType, so each group's
		// visibility depends only on its own constant.
		if( spType == ServerDefine.ACCOUNT_STATUS_TRANSFER ) {
			this._spr1stSpHunt.gameObject.SetActive( true );
		}
		else {
			this._spr1stSpHunt.gameObject.SetActive( false );
		}

		if( spType == ServerDefine.ACCOUNT_STATUS_DENIED ) {
			this._sprSpTicket.gameObject.SetActive( true );
			this._texSpTicket.gameObject.SetActive( true );
		}
		else {
			this._sprSpTicket.gameObject.SetActive( false );
			this._texSpTicket.gameObject.SetActive( false );
		}

		if( spType == ServerDefine.DLG_MAINTENANCE ) {
			this._sprSpHunt.gameObject.SetActive( true );
		}
		else {
			this._sprSpHunt.gameObject.SetActive( false );
		}

		// The coin texture follows either of two special types.
		if( spType == ServerDefine.ACCOUNT_STATUS_TRANSFER || spType == ServerDefine.DLG_MAINTENANCE ) {
			this._texCoin.gameObject.SetActive( true );
		}
		else {
			this._texCoin.gameObject.SetActive( false );
		}

		// The gauge's Init decides by itself whether the gauge shows. LayoutGauge does nothing
		// when it is hidden.
		this._GaugeView.Init(info);
		this._GaugeView.LayoutGauge();

		// Probability text is shown only while the fever is valid.
		SetProbabilities(info.Fever.isValid);
	}
    

	// ウィンドウが開いた際，それぞれのボタンを有効にする
	protected virtual void DidOpenedWindow() {
		foreach( var btn in this.Buttons.Values ) {
			btn.SetEnable(true);
		}

	}


	void Start()
    {
    }

    void Update()
    {
	}

}
