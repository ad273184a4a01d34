/*
 * Switches the hunt mode when the button is clicked. A click asks the stage button manager to
 * switch; on success the collider goes off, the mode's animation plays, and input comes back after
 * the setting's TotalDelay. Start plays the first-time animation and keeps the collider off until
 * the tutorial is over. The components are looked up when first used and then cached.
 */
using System;
using System.Collections;
using UnityEngine;

public class HSStageBtnChangeHuntMode : MonoBehaviour {
	//------------------------------------------------------------------------.
	// インスペクタ.
	//------------------------------------------------------------------------.
	[SerializeField]
	private GameObject _panel = null;							// ハンティングボタンの親.

	//------------------------------------------------------------------------.
	// プロパティ.
	//------------------------------------------------------------------------.

	// ハンティングステージⅡボタンコンポーネント.
	private HSStageBtnMng _btnMng = null;
	private HSStageBtnMng BtnMng {
		get {
			if( _btnMng == null ) {
				_btnMng = _panel.GetComponent<HSStageBtnMng>();
			}
			return _btnMng;
		}
	}

	// アニメーションコンポーネント.
	private Animator _animator = null;
	private Animator Animator {
		get {
			if( _animator == null ) {
				_animator = this.transform.FindChild( "Button_HuntMode" ).GetComponent<Animator>();
			}
			return _animator;
		}
	}

	// コリジョンコンポーネント.
	private Collider _collider = null;
	private Collider Collider {
		get {
			if( _collider == null ) {
				_collider = this.GetComponent<BoxCollider>();
			}
			return _collider;
		}
	}

	//------------------------------------------------------------------------.
	// ライフサイクル.
	//------------------------------------------------------------------------.

	// 初回起動時の処理.
	void Start() {
		// ハンティングステージⅡボタンのアニメーションを再生する・初回.
		PlayAnimation( true );

		// During the tutorial the collider stays disabled, so OnClick returns early and the mode
		// cannot change.
		if( !GameMng.Inst.TutorialMng.IsEnd )
		{
			Collider.enabled = false;
			return;
		}
	}

	//------------------------------------------------------------------------.
	// プライベートメソッド.
	//------------------------------------------------------------------------.

	/// <summary>
	/// クリック処理.
	/// </summary>
	private void OnClick() {
		// コンポーネントが無効ならば抜ける.
		if( !Collider.enabled ) {
			return;
		}

		// ハンティングステージⅡボタン表示アニメーションをスタートさせる.
		StartCoroutine( "ClickAction" );
	}

	/// <summary>
	/// クリック時のハンティングステージⅡボタンの動き.
	/// </summary>
	private IEnumerator ClickAction() {
		// If the manager refuses the switch, nothing happens; the collider is turned off and back
		// on only on success.
		if( BtnMng.SwitchHuntMode() ) {

			// アニメーション最後に有効になるので、それまでに入力処理を抜けないように無効化しておく.
			Collider.enabled = false;

			// ハンティングステージⅡボタンのアニメーションを再生する.
			PlayAnimation( false );

			// アニメーション終了を待つ.
			yield return new WaitForSeconds( BtnMng.AnimationSetting.TotalDelay );

			// コンポーネントを有効にする.
			this.collider.enabled = true;
		}
	}


	/// <summary>
	/// ハンティングステージⅡボタンのアニメーションを再生する.
	/// </summary>
	/// <param name="isFirst">trueであれば、初回用のアニメーションを再生する</param>
	private void PlayAnimation( bool isFirst = false ) {
		// アニメーション名.
		String animName = String.Empty;

		// The name comes from the mode at call time. Usual gives "PlayUsual" or "PlayUsualFirst",
		// and Extra gives "PlayExtra" or "PlayExtraFirst". Any other mode leaves only the optional
		// "First".
		switch( GameMng.Inst.LastHuntSelectMode ) {
			case GameDefine.HuntMode.Usual:
				animName = "PlayUsual";
				break;
			case GameDefine.HuntMode.Extra:
				animName = "PlayExtra";
				break;
		}

		animName += ( isFirst ) ? "First" : string.Empty;

		// アニメーション再生.
		Animator.Play( animName );
	}
}
