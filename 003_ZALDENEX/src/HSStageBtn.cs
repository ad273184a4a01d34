/*
 * Drives one stage button on the hunt select screen. Init finds the button's scaler node by index
 * and picks the locked or unlocked variant from the unlock level and the player level. It also
 * records the button's hunt mode. Visibility follows IsDisp, which compares that mode with
 * GameMng's last selected hunt mode, so the shared mode must be current before ChangeHuntMode or
 * ApplyHuntMode runs. ChangeHuntMode starts the info fade, the slide and the button fade, all
 * timed from the shared setting plus SlideStartDelay.
 */
using System;
using UnityEngine;

public class HSStageBtn : MCView {
	// ハンティングボタンの親ノードのパス.
	const string PATH_FIRST = "UI_HuntSelect/Camera/Panel/Button_Area";
	const string PATH_LAST_CLOSE = "Button_Close";
	const string PATH_LAST_OPEN = "Button_Open";
	const string PATH_LAST_SCALER = "_scaler";
	const string PATH_QUEST_ICON = "Icon_QuestHunt";

	/// アニメーションを開始するまでのディレイ時間.
	[SerializeField]
	private float SlideStartDelay;

	/// インスペクター非表示状態の初期位置.
	Vector3 _defaultPosition;
	/// ボタンのアルファとポシションの設定.
	BtnHuntSelectAnimationSetting _setting;
	/// アニメ遷移時の位置の差.
	float slidePositionX;
	/// ボタンがクリアされているかどうか.
	bool isOpen = false;

	// ボタンの連番.
	private int m_Idx;
	// クリアしていない場合のボタン用コンポーネント.
	private HSStageBtnClose m_BtnClose = null;
	// クリアしている場合のボタン用コンポーネント.
	private HSStageBtnOpen m_BtnOpen = null;
	// クエストアイコン.
	private UISprite m_QuestIcon = null;
	// アニメーションさせる親.
	private Transform m_scaler;

	/// 自身が持つハンティングモード
	public GameDefine.HuntMode HuntMode {
		get;
		private set;
	}

	/// 表示状態かどうか
	bool IsDisp { get { return HuntMode == GameMng.Inst.LastHuntSelectMode; } }


	public void Init( SceneHuntSelect scene, int idx, BtnHuntSelectAnimationSetting setting ) {
		// ボタンの連番、scaler、ボタンを保持.
		m_Idx = idx;
		// The node name uses the 1-based index, so idx 0 finds
		// "UI_HuntSelect/Camera/Panel/Button_Area1_scaler".
		m_scaler = GameObject.Find( PATH_FIRST + ( idx + 1 ) + PATH_LAST_SCALER ).transform;
		m_BtnClose = m_scaler.Find( PATH_LAST_CLOSE ).gameObject.GetComponent<HSStageBtnClose>();
		m_BtnOpen = m_scaler.Find( PATH_LAST_OPEN ).gameObject.GetComponent<HSStageBtnOpen>();
		m_QuestIcon = m_scaler.Find( PATH_QUEST_ICON ).GetComponent<UISprite>();
		m_QuestIcon.enabled = false;

		// Hidden stages get both variants disabled, keep isOpen false and leave HuntMode at its
		// default value.
		if( GameMng.Inst.HuntInfo.IsInvisible( idx ) == true ) {
			m_BtnClose.Init( idx, false );
			m_BtnOpen.Init( scene, idx, false );
		} else {
			// クリアしているかどうかによって、表示するボタンを変更.
			if( GameMng.Inst.HuntInfo.GetUnlockLevel( idx ) <= GameMng.Inst.PlayerInfo.Level && GameMng.Inst.HuntInfo.GetUnlockLevel( idx ) >= 0 ) {
				m_BtnClose.Init( idx, false );
				m_BtnOpen.Init( scene, idx, true );
				isOpen = true;
			} else {
				m_BtnClose.Init( idx, true );
				m_BtnOpen.Init( scene, idx, false );
				isOpen = false;
			}
			// ハンティングモード取得.
			HuntMode = GameMng.Inst.HuntInfo.GetAreaIndex( idx );
		}

		_defaultPosition = this.transform.localPosition;
		// ToggleSlide moves the button by this many local units.
		slidePositionX = 125f;

		_setting = setting;

		// A zero duration applies the target alpha at once, so the button starts shown or hidden
		// to match IsDisp.
		ToggleButtonAlpha();
		// Only the variant that is shown gets its ticker synced to IsDisp.
		if( isOpen ) {
			m_BtnOpen.StageTicker.SetDisplay( IsDisp );
		} else {
			m_BtnClose.StageTicker.SetDisplay( IsDisp );
		}
	}

	/// 入力の有効/無効を設定する
	public void SetEnabled( bool enabled ) {
		if( m_BtnOpen == null ) return; // 念のためnullチェック.
		m_BtnOpen.SetEnabled( enabled );
	}

	public void SetQuestIcon( QuestInfo qstInfo ) {
		// A zero template ID leaves the icon's visibility as it was. Otherwise the low 20 bits are
		// compared with this button's index, so 0x00100003 masks to 3 and shows the icon only on
		// button 3. The sprite name is set in both cases.
		if( qstInfo.ClrCond_HuntTemplateID != 0 ) {
			uint huntStageID = (uint)qstInfo.ClrCond_HuntTemplateID & 0x000FFFFF;

			m_QuestIcon.enabled = ( huntStageID == m_Idx );
		}
		// クエストの名称設定.

		if( !qstInfo.IsCampaign ) {
			m_QuestIcon.spriteName = Localization.Localize( "TEX_HUNT_SL_004" );
		} else {
			m_QuestIcon.spriteName = Localization.Localize( "TEX_HUNT_SL_005" );
		}
		m_QuestIcon.MakePixelPerfect();
	}

	/// 動作中のハンティングモードの変化に伴ってボタンの表示/非表示を切り替える
	public void ApplyHuntMode( float duration = 0f ) {
		// Input is on only while this button belongs to the selected mode.
		SetEnabled( IsDisp );
		ToggleButtonAlpha( duration );
	}

	/// インフォメーション周りのアルファ処理
	void ToggleInfomationAlpha() {
		// These are the show timings; the lambda switches to hide timings and alpha 0 when the
		// button is not displayed.
		float duration = _setting.PointShowDuration;
		float delay = _setting.PointShowDelay + SlideStartDelay;
		float alpha = 1f;

		// 各ボタンステート
		string PointName = string.Empty;
		IUIHuntStageBtn stageBtn = null;

		if( isOpen ) {
			stageBtn = m_BtnOpen;
			PointName = "Point_Red";
		} else {
			stageBtn = m_BtnClose;
			PointName = "Button_Close/Point_Black";
		}

		// クエストアイコン.
		Transform questIconTrans = this.transform.FindChild( PATH_QUEST_ICON );

		// ポイント.
		Transform pointTrans = this.transform.FindChild( PointName );

		// 時間.
		HSStageTicker hSStageTicker = stageBtn.StageTicker;

		// 背景.
		Transform infoTextTrans = stageBtn.transform.FindChild( "Recommend/Labe_clippanel" );

		// 各要素のアルファ処理.
		Action<Transform> action = new Action<Transform>( ( tf ) => {
			// A missing node is logged and skipped, so the other elements still fade.
			if( tf == null ) {
				Debug.Log( this );
				return;
			}

			GameObject gObj = tf.gameObject;

			if( !IsDisp ) {
				duration = _setting.PointHideDuration;
				delay = _setting.PointHideDelay + SlideStartDelay;
				alpha = 0;
			}

			TweenAlpha ta = TweenAlpha.Begin( gObj, duration, alpha );
			ta.delay = delay;
			ta.method = _setting.Method;
		} );

		// 背景テキストに触れる.
		if( !hSStageTicker.gameObject.activeSelf ) {
			HSStageTicker clockTicker = hSStageTicker.GetComponent<HSStageTicker>();
			UIInfobarScroll scroll = infoTextTrans.GetComponent<UIInfobarScroll>();
			clockTicker.SetDisplay( true );
			TweenAlpha.Begin( scroll.gameObject, 0, 0 );
			TweenAlpha.Begin( hSStageTicker.gameObject, 0, 0 );
		}

		action( pointTrans );
		action( questIconTrans );
		action( hSStageTicker.transform );
		action( infoTextTrans );

		stageBtn.setCallbackDisplay( IsDisp );
	}

	/// ボタンのアルファ処理
	void ToggleButtonAlpha( float duration = 0 ) {
		float alpha = 1f;
		float delay = _setting.ButtonShowDelay + SlideStartDelay;
		if( !IsDisp ) {
			alpha = 0f;
			delay = _setting.ButtonHideDelay + SlideStartDelay;
		}

		TweenAlpha ta = TweenAlpha.Begin( gameObject, duration, alpha );
		ta.delay = delay;
		ta.method = _setting.Method;
	}

	/// ボタンのスライド処理
	void ToggleSlide() {
		// An existing tween is reused; otherwise one is added on the first call.
		TweenPosition tp = gameObject.GetComponent<TweenPosition>();
		if( tp == null ) {
			tp = gameObject.AddComponent<TweenPosition>();
		}

		// Showing slides in from the right to the stored position, and hiding slides left from the
		// current position. With a default x of 0, show goes from 125 to 0 and hide goes from 0 to
		// -125.
		if( IsDisp ) {
			tp.from = new Vector3( _defaultPosition.x + slidePositionX, _defaultPosition.y );
			tp.to = _defaultPosition;
			tp.delay = _setting.ButtonShowDelay + SlideStartDelay;
		} else {
			tp.from = this.transform.localPosition;
			tp.to = new Vector3( this.transform.localPosition.x - slidePositionX, this.transform.localPosition.y );
			tp.delay = _setting.ButtonHideDelay + SlideStartDelay;
		}
		tp.duration = _setting.ButtonSlideDuration;
		tp.method = _setting.Method;
		// Reset rewinds the tween so that Play starts from the new from value.
		tp.Reset();
		tp.Play( true );
	}

	/// ハンティングモード変化処理
	public void ChangeHuntMode() {
		ToggleInfomationAlpha();
		ToggleSlide();
		// The button fade uses PointShowDuration as its length, and ApplyHuntMode also updates
		// whether input is enabled.
		ApplyHuntMode( _setting.PointShowDuration );
	}

}
