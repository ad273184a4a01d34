/*
 * Yes/No confirmation dialog that follows the same open, tap and close flow as the age popup. In
 * addition, it keeps the open dialog in a static field so that Exists can report it. It pushes the
 * PSP2 key cursor in Open and pops it in Destroy, after the close animation.
 */
using System;
using UnityEngine;

public class UIPopUpAttention : MCView, IDisposable {
	
	/// <summary>
	/// Set by Open and cleared in Destroy. Opening a second dialog overwrites it.
	/// </summary>
	private static UIPopUpAttention	instance	= null;

	/// <summary>
	/// 「はい」ボタンが押されたとき
	/// </summary>
	public event Action	DidYes;
	
	/// <summary>
	/// 「いいえ」ボタンが押されたとき
	/// </summary>
	public event Action	DidNo;
	
	/// <summary>
	/// ダイアログを開く
	/// </summary>
	public static UIPopUpAttention Open() {
		// The cursor is pushed before the dialog is built. The matching pop runs only in Destroy,
		// so each Open pairs with one completed close.
		PSP2KeyInput.PushCurrentCursor();
		GameObject	newObj	= Instantiate( MCSceneAssets.Load( "Pay/UIPopUpAttention" ) ) as GameObject;
		instance = newObj.GetComponent<UIPopUpAttention>();
		instance.Init();

		return instance;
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
			UIButtonExtension.SetEnable( Buttons[ "Button_Yes" ], true );
			UIButtonExtension.SetEnable( Buttons[ "Button_No" ], true );
		};
		action.DidClose = () => {
			Destroy();
		};

		// ビューの内部にあるボタンを一旦無効にする
		UIButtonExtension.SetEnable( Buttons[ "Button_Yes" ], false );
		// The buttons stay disabled until DidOpen enables them when the open animation ends.
		UIButtonExtension.SetEnable( Buttons[ "Button_No" ], false );

		action.Open();
	}
	
	/// <summary>
	/// ダイアログを破棄
	/// </summary>
	private void Destroy() {
		// コールバックのクリア
		this.DidYes		= null;
		this.DidNo		= null;
		
		// Viewの破棄
		Destroy( this.gameObject );
		// Unity defers object destruction to the end of the frame, so the cursor pop and the
		// instance reset still run here.
		PSP2KeyInput.PopCurrentCursor();
		instance		= null;
	}
	
	// ボタンが押されたとき
	
	//----------------------------------------------------

	/// <summary>
	/// はいボタンが押されたとき
	/// </summary>
	public void DidTapYes() {
		// Input is turned off before DidYes runs and the close animation starts.
		this.IsEnableButton = false;
		if( DidYes != null ) {
			DidYes();
		}
		Dispose();
	}

	/// <summary>
	/// いいえボタンが押されたとき
	/// </summary>
	public void DidTapNo() {
		this.IsEnableButton = false;
		if( DidNo != null ) {
			DidNo();
		}
		Dispose();
	}

	//----------------------------------------------------

	// ダイアログの展開中かどうか
	public static bool Exists { get { return instance != null; } }
}
