/*
 * View for the event course popup. Init stores the stage info, fills the ticket counts and
 * play-count limits, lays out the gauge and buttons, and loads the title atlas. UpdateLayout
 * re-runs the button layout and the probability display; it is called after an atlas swap and
 * after a movie is watched. SetAtlas replaces the atlas on child sprites except the field name and
 * any ignored objects, and PixcelPerfectByLocalize resizes the localized sprites. While the
 * component is enabled, Update refreshes the time-limit label every frame.
 */
using System;
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// ハンティングコース選択UI（イベントクエ用）
/// </summary>
public class UIEvCourseWndView : IUICourseWndView {
	
	private HuntStageInfo m_Info = null;			// フィールド情報

	/// 選択肢
	
	[SerializeField]
	private UIGrid			_grid;					// 各コースのボタンを整列するグリッド
	[SerializeField]
	private UIButton		_btnNormal;				// 通常コース選択ボタン
	[SerializeField]
	private UIButton		_btnSpecial;			// 上位コース選択ボタン
	[SerializeField]
	private UIButton		_btnMovie;				// 動画視聴ボタン

	[SerializeField]
	private UISprite		_sprSpCoin;				// 上位コースの条件（コイン）画像
	[SerializeField]
	private UISprite		_sprSpCoinMsg;			// 上位コースの条件（コイン文言）画像
	[SerializeField]
	private UISprite		_sprSpTicket;			// 上位コースの条件（ターボチケット）画像
	[SerializeField]
	private UISprite		_sprSpTicketMsg;		// 上位コースの条件（ターボチケット文言）画像
	[SerializeField]
	private UISprite		_sprNTicket;			// 通常コースの条件（チケット）画像
	[SerializeField]
	private UISprite		_sprNTicketMsg;			// 通常コースの条件（チケット文言）画像
	[SerializeField]
	private UILabel			_lblNTicket;			// 通常コースの条件（チケット数）ラベル
	[SerializeField]
	private UILabel			_lblSpTicket;			// 上位コースの条件（チケット数）ラベル
	[SerializeField]
	private UISprite		_icnNTicket;			// 通常コースの条件（チケット）ICON
	[SerializeField]
	private UISprite		_icnSpTicket;			// 上位コースの条件（チケット）ICON

	
	/// 選択肢以外
	
	[SerializeField]
	private UISprite		_sprFieldName;			// クエ名
	[SerializeField]
	private UILabel			_lblEvTips;				// 「特別なエサがでやすいぞ！」
	[SerializeField]
	private UILabel			_lblTimeLimit;			// 制限時間
	[SerializeField]
	private TweenAlpha		_alpTimeLimit;			// 制限時間（アルファ）
	[SerializeField]
	private UILabel			_txtTimeLimit;			// 制限時間（テキスト）
	[SerializeField]
	private UILabel			_lblNPlayCountLimit;	// 制限回数_通常コース
	[SerializeField]
	private UILabel			_lblSpPlayCountLimit;	// 制限回数_上位コース


	/// <summary>
	/// インスタンスの初期化
	/// </summary>
	public void Init( HuntStageInfo info, Action didClose )
	{
		InitInternalButton( false );

		this.InitAction( DidOpenedWindow, didClose );

		// m_Info must be set before SetPlayCountLimit, which reads it and returns early when it is
		// null.
		this.m_Info = info;

		SetTicketNum(info);
		SetPlayCountLimit();
		this._GaugeView.Init(info);
		this._GaugeView.LayoutGauge();

		// The gauge probability text is shown only when the fever is valid and at least two course
		// buttons are active. Button activity comes from SetLayout, so it runs first and this
		// count reflects the buttons it has set.
		SetLayout( info );
		SetProbabilities( info.Fever.isValid && GetCourseButtonNum() > 1 );

		LoadAtlas_FieldTitle((UIAtlas atlas) => {
			this.SetFieldTitle(info, atlas);
		});
	}


	/// <summary>
	/// クエ名の設定
	/// </summary>
	private void SetFieldTitle( HuntStageInfo info, UIAtlas atlas )
	{
		this._sprFieldName.atlas = atlas;
		// The key ends in the hunt ID as eight hex digits, the same scheme the field title uses
		// elsewhere.
		this._sprFieldName.spriteName = Localization.Localize("TEX_HUNT_SELECT_TITLE_" + info.HuntID.ToString("x8"));
		this._sprFieldName.MakePixelPerfect();
	}


	public void UpdateLayout()
	{
		SetLayout (m_Info);
		SetProbabilities( m_Info.Fever.isValid && GetCourseButtonNum() > 1 );
	}


	// 所持チケット数の設定
	private void SetTicketNum( HuntStageInfo info ) {

		// A stage without a ticket row of either type shows a count of 0 for it.
		var huntTickNormalRow = info.GetHuntTicket( ServerDefine.NODLG_BOOT ); // 通常チケット
		var huntTickPremiumRow = info.GetHuntTicket( ServerDefine.ITEM_TYPE_GEM_ABI ); // 上位チケット

		var nTicketCount = huntTickNormalRow != null ?
			GameMng.Inst.PlayerInfo.Value.Item.GetCnt(huntTickNormalRow.ticket_template_id) : 0;
		var spTicketCount = huntTickPremiumRow != null ?
			GameMng.Inst.PlayerInfo.Value.Item.GetCnt(huntTickPremiumRow.ticket_template_id) : 0;
		
		this._lblNTicket.text  = PresentName.GetQuantity( 4, nTicketCount, -1 );
		this._lblSpTicket.text = PresentName.GetQuantity( 5,  spTicketCount, -1 );
	}


	// 回数制限のセット
	private void SetPlayCountLimit() {

		Debug.Log("SetPlayCountLimit:");
		if (this.m_Info == null)
			return;

		int count, limit;

		// Index 0 feeds the normal-course label and index 1 the special-course label.
		count = this.m_Info.GetPlayCount((uint)0u);
		limit = this.m_Info.GetPlayMax((uint)0u);
		Debug.Log("SetPlayCountLimit: (0) limit=" + limit);

		// With limit 5 and count 2, the label gets a remaining value of 3. A limit of 0 or less
		// removes the label's whole parent object; this method runs only from Init.
		if (limit > 0)
			this._lblNPlayCountLimit.text = Localization.Localize("HUNT_SELECT_PLAY_COUNT_REST", limit - count);
		else
			UnityEngine.Object.Destroy(this._lblNPlayCountLimit.transform.parent.gameObject);

		count = this.m_Info.GetPlayCount((uint)1u);
		limit = this.m_Info.GetPlayMax((uint)1u);
		Debug.Log("SetPlayCountLimit: (1) limit=" + limit);

		if (limit > 0)
			this._lblSpPlayCountLimit.text = Localization.Localize("HUNT_SELECT_PLAY_COUNT_REST", limit - count);
		else
			UnityEngine.Object.Destroy(this._lblSpPlayCountLimit.transform.parent.gameObject);
	}


	/// <summary>
	/// クエ選択ボタンの調査
	/// </summary>
	private int GetCourseButtonNum()
	{
		var ret = 0;

		// activeInHierarchy is false if any parent is inactive, not only the button itself.
		ret += this._btnNormal.gameObject.activeInHierarchy ? 1 : 0;
		ret += this._btnSpecial.gameObject.activeInHierarchy ? 1 : 0;

		return ret;
	}


	// レイアウトの調整
	private void SetLayout( HuntStageInfo info ) {


		//***** ボタン配置

		// 通常コース/上位コース選択ボタンの表示非表示切り替え

		var isNeitherBtnDisplay = info.IsValidCourseType( ServerDefine.NODLG_BOOT );
		// The premium button shows if either special course type is valid.
		var isPremiumBtnDisplay = info.IsValidCourseType(ServerDefine.ITEM_TYPE_GEM_ABI)
			|| info.IsValidCourseType(ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET);

		// A stage with a movie hides both course buttons and shows only the movie button.
		this._btnNormal.gameObject.SetActive(isNeitherBtnDisplay && !info.isSetMovie);
		this._btnSpecial.gameObject.SetActive(isPremiumBtnDisplay && !info.isSetMovie);

		// 表示対象ボタンの押下条件を表示
		SceneHuntSelectModel model = SceneHuntSelectModel.Instantiate();
		// spType picks which condition sprites show: the coin pair for ITEM_TYPE_EVENTHUNT_TICKET,
		// or the ticket pair for ITEM_TYPE_GEM_ABI.
		var spType = info.GetSpecialCourseTypeInEvent( model.Coin );

		this._sprSpCoin.enabled    = (spType == ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET);
		this._sprSpCoinMsg.enabled = (spType == ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET);
		this._sprSpTicket.enabled    = (spType == ServerDefine.ITEM_TYPE_GEM_ABI);
		this._sprSpTicketMsg.enabled = (spType == ServerDefine.ITEM_TYPE_GEM_ABI);

		this._btnMovie.gameObject.SetActive(info.isSetMovie);
		// The grid is disabled in movie mode, so it does not reposition the single movie button.
		this._grid.enabled = !info.isSetMovie;
		this._grid.repositionNow = !info.isSetMovie;

		//***** 通常チケットと上位チケットの表示

		this._lblNTicket.enabled = isNeitherBtnDisplay;
		this._icnNTicket.enabled = isNeitherBtnDisplay;

		// The special ticket count shows only for the GEM_ABI type, even when the premium button
		// shows for the event-ticket type.
		this._lblSpTicket.enabled = info.IsValidCourseType(ServerDefine.ITEM_TYPE_GEM_ABI);
		this._icnSpTicket.enabled = this._lblSpTicket.enabled;


		//***** 文言、使用する画像（の表示）

		var huntTickNormalRow = info.GetHuntTicket( ServerDefine.NODLG_BOOT );
		if (huntTickNormalRow != null) {
			// Sprite names are localized keys made from a prefix plus the ticket template ID in
			// eight hex digits. Without a ticket row, the previous names stay.
			this._sprNTicket.spriteName = Localization.Localize("TEX_HUNT_COURSE_EV_NSPR" + huntTickNormalRow.ticket_template_id.ToString("x8"));
			this._sprNTicketMsg.spriteName = Localization.Localize("TEX_HUNT_COURSE_EV_NMSG" + huntTickNormalRow.ticket_template_id.ToString("x8"));
			this._icnNTicket.spriteName = Localization.Localize("TEX_HUNT_COURSE_EV_NICN" + huntTickNormalRow.ticket_template_id.ToString("x8"));
		}

		var huntTickPremiumRow = info.GetHuntTicket( ServerDefine.ITEM_TYPE_GEM_ABI );
		if (huntTickPremiumRow != null) {
			this._sprSpTicket.spriteName = Localization.Localize("TEX_HUNT_COURSE_EV_SPSPR" + huntTickPremiumRow.ticket_template_id.ToString("x8"));
			this._sprSpTicketMsg.spriteName = Localization.Localize("TEX_HUNT_COURSE_EV_SPMSG" + huntTickPremiumRow.ticket_template_id.ToString("x8"));
			this._icnSpTicket.spriteName = Localization.Localize("TEX_HUNT_COURSE_EV_SPICN" + huntTickPremiumRow.ticket_template_id.ToString("x8"));
		}

		this._lblEvTips.text = Localization.Localize ("TEXT_HUNT_EVCOURSE_TIPS_" + info.HuntID.ToString ("x8"));
	}



	// ウィンドウが開いた際，それぞれのボタンを有効にする
	protected virtual void DidOpenedWindow() {
		foreach( var btn in this.Buttons.Values ) {
			btn.SetEnable(true);
		}
	}
		

	/// <summary>
	/// ２つのアトラスを管理しているので、小さい方をセットしてから外部で呼んでもらっている。
	/// （大きい方を呼べれば、こっちで呼べることもできた）
	/// </summary>
	public void SetAtlas( UIAtlas atlas, params GameObject[] ignoreObj ) {
		// _sprFieldNameを除く画像アトラスの差し替え
		SetAtlasToTargetSprites( atlas, ignoreObj );

		// Re-applies the layout and sprite names once the sprites point at the new atlas.
		UpdateLayout ();
	}


	/// <summary>
	/// オブジェクトの大きさを調整
	/// </summary>
	public void PixcelPerfectByLocalize( params GameObject[] ignoreObj ) {

		UISprite spr = null;
		bool isIgnore = false;
		// Only sprites that carry a UILocalize component are resized in this loop.
		var listUILocalize = this.GetComponentsInChildren<UILocalize> ();

		foreach( var sprLocal in listUILocalize ) {
			spr = sprLocal.GetComponent<UISprite> ();
			if( spr == null ) {
				continue;
			}

			isIgnore = false;
			foreach (var tObj in ignoreObj) {
				// The ignore list is matched by GameObject instance ID, not by component.
				if (tObj.GetInstanceID () == spr.gameObject.GetInstanceID ()) {
					isIgnore = true;
					break;
				}
			}
			if (isIgnore) {
				continue;
			}

			spr.MakePixelPerfect();
		}

		// 言語によって変更されるスプライト専用処理
		this._sprNTicket.MakePixelPerfect();
		this._sprNTicketMsg.MakePixelPerfect();
		this._icnNTicket.MakePixelPerfect();
		
		this._sprSpTicket.MakePixelPerfect();
		this._sprSpTicketMsg.MakePixelPerfect();
		this._icnSpTicket.MakePixelPerfect();
	}

	// _sprFieldName以外の画像アトラスを差し替える
	private void SetAtlasToTargetSprites( UIAtlas atlas, GameObject[] ignoreObj ) {
		var listSprite = this.GetComponentsInChildren<UISprite> ();

		bool isIgnore = false;
		foreach( var spr in listSprite ) {
			// The field-name sprite keeps its own title atlas, which is set through
			// LoadAtlas_FieldTitle.
			if (spr.GetInstanceID () == this._sprFieldName.GetInstanceID ()) {
				continue;
			}

			isIgnore = false;
			foreach (var tObj in ignoreObj) {
				if (tObj.GetInstanceID () == spr.gameObject.GetInstanceID ()) {
					isIgnore = true;
					break;
				}
			}
			if (isIgnore) {
				continue;
			}

			spr.atlas = atlas;
		}
	}


	// 時間制限表示を再計算
	private void UpdateTime() {

		if (this.m_Info == null)
			return;

		// With no limit, the component disables itself, so Update stops, and the label shows
		// dashes.
		if (this.m_Info.TimeLimit == null || this.m_Info.TimeLimit.isEternal) {
			this.enabled = false;

			_lblTimeLimit.text = Localization.Localize( "HUNT_SELECT_TIME", "--", "--", "--", "--" );
			return;
		}

		// Once the stage is invalid, the component disables itself and the timer label stops
		// updating.
		this.enabled = this.m_Info.isValid;

		// restMin holds the remaining minutes and seconds of the hour as a number of seconds. For
		// example, 4 min 30 s gives 270.
		int restMin = this.m_Info.TimeLimit.RestMin * 60 + this.m_Info.TimeLimit.RestSec;
		_lblTimeLimit.text = Localization.Localize( "HUNT_SELECT_TIME",
			m_Info.TimeLimit.RestDay,
			m_Info.TimeLimit.RestHour,
			m_Info.TimeLimit.RestMin,
			m_Info.TimeLimit.RestSec );

		// At 300 or below, with zero hours left, both labels turn red. They are never set back.
		if (m_Info.TimeLimit.RestNetHour == 0 && restMin <= 300) {
			this._lblTimeLimit.color = Color.red;
			this._txtTimeLimit.color = Color.red;
		}

		// At 60 or below, the blinking alpha tween is enabled, and only once.
		if (! this._alpTimeLimit.enabled && m_Info.TimeLimit.RestNetHour == 0 && restMin <= 60) {
			this._alpTimeLimit.enabled = true;
		}
	}


	void Start(){}

	void Update(){
		UpdateTime();
	}
}
