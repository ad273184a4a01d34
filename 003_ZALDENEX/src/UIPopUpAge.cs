/*
 * Age selection dialog with two buttons. Open instantiates the prefab, and Init adds a
 * Dialog_DispAction and keeps both buttons disabled until the open animation finishes. Each tap
 * handler turns input off, raises the matching event and calls Dispose to start the close
 * animation. When that animation ends, Destroy clears the subscribers and removes the object.
 */
using System;
using UnityEngine;

public class UIPopUpAge : MCView, IDisposable {

	/// <summary>
	/// 16~19歳ボタンが押されたとき
	/// </summary>
	public event Action	Did16_19;
	
	/// <summary>
	/// 20歳以上ボタンが押されたとき
	/// </summary>
	public event Action	Did20More;

	/// <summary>
	/// ダイアログを開く
	/// </summary>
	public static UIPopUpAge Open() {

		GameObject	newObj	= Instantiate( MCSceneAssets.Load( "Pay/UIPopUpAge" ) ) as GameObject;
		var dialog = newObj.GetComponent<UIPopUpAge>();
		dialog.Init();

		return dialog;
	}

	/// <summary>
	/// ダイアログを破棄
	/// </summary>
	public virtual void Dispose() {
		// 破棄用のアニメーションを呼ぶ
		var dialog = transform.GetComponent<Dialog_DispAction>();
		dialog.Close();
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init() {
		// ボタンコンポーネントの登録
		InitInternalButton();

		// ダイアログに渡して、表示アニメーションを開始する
		var action = base.gameObject.AddComponent<Dialog_DispAction>();
		action.Init( transform.FindChild( "Root" ).gameObject );
		action.DidOpen = () => {
			UIButtonExtension.SetEnable( Buttons[ "Button_16_19" ], true );
			UIButtonExtension.SetEnable( Buttons[ "Button_20More" ], true );
		};
		action.DidClose = () => {
			Destroy();
		};

		// ビューの内部にあるボタンを一旦無効にする
		UIButtonExtension.SetEnable( Buttons[ "Button_16_19" ], false );
		UIButtonExtension.SetEnable( Buttons[ "Button_20More" ], false );
		
		action.Open();
	}
	
	/// <summary>
	/// ダイアログを破棄
	/// </summary>
	private void Destroy() {
		// コールバックのクリア
		this.Did16_19   = null;
		// Subscribers are cleared so the destroyed dialog keeps no references to its callers.
		this.Did20More  = null;
		
		// Viewの破棄
		Destroy( this.gameObject );
	}
	
	// ボタンが押されたとき
	
	//----------------------------------------------------

	/// <summary>
	/// 16~19歳ボタンが押されたとき
	/// </summary>
	public void DidTap16_19() {
		// Input is turned off before the event is raised and the close starts.
		this.IsEnableButton = false;
		if( Did16_19 != null ) {
			Did16_19();
		}
		Dispose();
	}

	/// <summary>
	/// 20歳以上ボタンが押されたとき
	/// </summary>
	public void DidTap20More() {
		this.IsEnableButton = false;
		if( Did20More != null ) {
			Did20More();
		}
		Dispose();
	}

	//----------------------------------------------------
	
	public void ForceReturn( ) {
		// Requests a scene change back to AppMng's previous scene with the given timings. It does
		// not close this dialog itself.
		AppMng.Inst.SetNextScene( AppMng.Inst.PreScene, 0.3f, 0.1f, 0.3f, null );
	}
}
