/*
 * Base for screens shown inside the access device, with a lifecycle state kept on each instance.
 * The static ChangeLayout runs Down on every instance, which disposes the ones that are booted. It
 * then runs Boot on each, which marks unbooted ones as booted and binds the return button and the
 * Android back key to them. A screen is swapped in by opening it and then calling ChangeLayout.
 * Helpers look up the UIAcDevice or UIInfobar in the scene to lock device control, hide the
 * device, refresh notices and set info text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 表示中アクセスする機能のベース(次画面の機能登録とアイコン等を変更する)
/// </summary>
public class IUIAcDeviceContents : MCView , IDisposable
{
	/// <summary>
	/// States are ordered, and Boot compares with &gt;=, so eBoot and every later state block
	/// booting again.
	/// </summary>
	private enum EState
	{
		eInit,	   //生成
		eStandby,  //待機中
		eBoot,	   //起動中
		eSuspend,  //サスペンド
		eDown,	   //シャットダウン中
		eClose,	   //ディスポーズ
	};
	/// <summary>
	/// Starts at eInit, the default value, so a new screen is active and bootable.
	/// </summary>
	private EState m_State;
	
	/// <summary>
	/// 使うUIDragPanelを登録
	/// </summary>
	protected Dictionary<string , UIDraggablePanel> Drags;	//自身のドラッグパネル関連を登録しておく
	
	//---------------------------
	/// <summary>
	/// 機能同士の切り替え(起動中の機能を停止し、起動前の機能を起動する)
	/// </summary>
	public static void ChangeLayout ()
	{
		// Both loops use the same array, so instances disposed in the first loop are still visited
		// in the second. Boot skips them because their state is now eClose.
		IUIAcDeviceContents[] objs = FindObjectsOfType ( typeof ( IUIAcDeviceContents )) as IUIAcDeviceContents[];
	
		foreach ( IUIAcDeviceContents itr in objs )
		{
			itr.Down ();
		}
		
		// For example, a screen just opened (eInit) boots here, while the screen that was booted
		// before was downed and disposed above.
		foreach (IUIAcDeviceContents itr in objs ) 
		{
			itr.Boot ();
		}
	}
	
	/// <summary>
	/// 有効状態か(生成、待機中、起動中)
	/// </summary>
	public virtual bool isActive 
	{
		// eSuspend, eDown and eClose count as inactive.
		get 
		{ 
			switch (m_State) 
			{
				case EState.eInit:
				case EState.eStandby:
				case EState.eBoot:	
					return true;
				default:
					return false;
			}
		}
	}
	
	/// <summary>
	/// ガード付きDestroy
	/// </summary>
	public void Dispose ()
	{
		// The state is set before SelfDispose, so isActive is already false and Boot skips this
		// object while Unity's Destroy waits until the end of the frame.
		m_State = EState.eClose;
		SelfDispose ();
	}
	
	protected virtual  void SelfDispose (){
		if (Drags != null) {
			Drags.Clear ();
		}
		
		Destroy ( gameObject );
		// Collects generations 0 and 1 after the object is queued for destruction.
		GC.Collect(1);
	}
	
	/// <summary>
	/// 下層階層の機能から始動させる為の初期化
	/// </summary>
	private void Boot ()
	{ 
		//指定以上のステートなら処理しない
		if ( m_State >= EState.eBoot )
			return;
		
		//戻るのイベントのみ更新
		m_State = EState.eBoot;
		// Booting only rebinds the return handling; nothing else is rebuilt.
		Btn_EntryReturn ( true );
	}
	
	/// <summary>
	/// 起動中の機能を停止する
	/// </summary>
	private void Down ()
	{	
		//Bootされていないなら処理しない
		if ( m_State != EState.eBoot )
			return;
		
		// The hook runs while the state is still eBoot, before the colliders and return binding
		// are removed.
		DidDownCall ();
		
		//状態遷移
		m_State	     = EState.eDown;
	
		//コリジョンを切る
		BoxCollider[] cols = transform.GetComponentsInChildren<BoxCollider>();
		// Active child colliders are disabled so the screen takes no taps while it is being
		// destroyed.
		foreach ( BoxCollider col in cols )
		{
			col.enabled = false;
		}
		
		//戻るアイコンと連動を切る
		Btn_EntryReturn ( false );
		
		//自身を破棄する
		Dispose ();
	}
	#region PROTECTED METHODS
	/// <summary>
	/// アクセス機能を制限する
	/// </summary>
	/// <param name='bCtrl'>
	/// アクセス機能制御
	/// </param>
	public void SetAcDeviceCtrl ( bool bCtrl )
	{
		// Needs a UIAcDevice in the scene; the flag is written on the first one found.
		UIAcDevice device = ( FindObjectOfType(typeof( UIAcDevice )) ) as UIAcDevice;
		device.isCtrl = bCtrl;
	}
	
	/// <summary>
	/// ドラッグ系を初期化
	/// </summary>
	protected void InitInternalDrags ()
	{
		// A new dictionary replaces any earlier one; when object names repeat, only the first
		// panel found is kept.
		Drags = new Dictionary<string, UIDraggablePanel> ();
		
		//配下のドラッグパネルを名前で登録する
		UIDraggablePanel[] comArray = transform.GetComponentsInChildren<UIDraggablePanel>();
		foreach ( UIDraggablePanel com in comArray )
		{
			if ( Drags.ContainsKey ( com.gameObject.name ) ) 
				continue;
			
			Drags.Add ( com.gameObject.name , com );
		}
	}
	
	/// <summary>
	/// 自身の処理を中断する
	/// </summary>
	protected void Suspend <AcContents> () where AcContents : IUIAcDeviceContents
	{
		//サスペンド処理
		UIAcDevice device = FindObjectOfType(typeof(UIAcDevice)) as UIAcDevice;
		// The device gets this instance before the state becomes eSuspend. That makes isActive
		// false, and later Down and Boot calls then do nothing.
		device.Suspend <IUIAcDeviceContents>(this);
		m_State = EState.eSuspend;
	}
	
	/// <summary>
	/// 自身を許可待機状態にする
	/// </summary>
	protected void Standby <AcContents> () where AcContents : IUIAcDeviceContents
	{
		UIAcDevice device = FindObjectOfType(typeof(UIAcDevice)) as UIAcDevice;
		// Standby keeps isActive true, and since it sits below eBoot, the next ChangeLayout boots
		// this screen.
		device.Standby<AcContents>( );
		m_State = EState.eStandby;
	}
	//---------------------------
	/// <summary>
	/// 表示/非表示切り替え (このコールチェーンが正常に終了した時にDidFadeを呼ぶことで
	/// 表示切り替えに用いたアニメーション完了をコールバックする事が可能になる)
	/// </summary>
	protected void ChangeLayout ( bool isHide , Action didFade )
	{
		//呼ばれるたびにヒープを回収する
		System.GC.Collect();
		
		// Hiding is delegated to the device, which gets didFade to call when its change finishes.
		UIAcDevice device = ( FindObjectOfType(typeof( UIAcDevice )) ) as UIAcDevice;
		device.DeviceHide ( isHide , didFade );
	}
	
	protected void UpdateNoticeIcon ()
	{
		UIAcDevice device = ( FindObjectOfType(typeof( UIAcDevice )) ) as UIAcDevice;
		device.UpdateNotice ();
	}
	
	/// <summary>
	/// リセットしないボタンの操作可能状態を一斉に変更する(特定対象除く)
	/// </summary>
	/// <param name='bEnable'>
	/// 操作状態。
	/// </param>
	protected void SetBtnEnable ( bool bEnable , string exceptionName = "")
	{
		// Every button first gets SetEnable(true), and only its collider follows bEnable. The
		// named exception then gets SetEnable(false), so it looks off even when its collider stays
		// enabled.
		if ( Buttons.Count == 0 )
			return;
		
		foreach ( UIButtonMessage button in Buttons.Values )
		{
			button.SetEnable(true);
			button.GetComponent<Collider> ().enabled = bEnable;
		}
		if ( string.IsNullOrEmpty ( exceptionName) )
			return;

		Buttons[ exceptionName ].SetEnable(false);
	}

	/// <summary>
	/// Same as above, with several buttons excepted.
	/// </summary>
	protected void SetBtnEnable ( bool bEnable , string[] exceptionNames )
	{
		// Runs the single-name overload with no exception first, then calls SetEnable(false) on
		// each listed name.
		SetBtnEnable( bEnable );
		foreach ( string exceptionName in exceptionNames )
		{
			Buttons[ exceptionName ].SetEnable(false);
		}
	}
	
	/// <summary>
	/// 情報を表示
	/// </summary>
	/// <param name='text'>
	/// Text.
	/// </param>
	protected virtual void SetInfoText ( string text ,bool isEncoding = true)
	{
		UIInfobar device = ( FindObjectOfType(typeof( UIInfobar )) ) as UIInfobar;
		device.SetInformation ( text , isEncoding);
	}
	
	/// <summary>
	/// ダウンしたタイミングで呼ばれる仮想関数
	/// </summary>
	protected virtual void DidDownCall ()
	{
	}
	
	
	/// <summary>
	/// 一つの階層戻るイベントの親オブジェクトをセットする
	/// </summary>
	protected virtual void Btn_EntryReturn ( bool isEntry = true)
	{		
		// On entry the info bar's return calls Btn_Return on this object; otherwise it is cleared
		// with null and an empty name.
		UIInfobar infoBar = ( FindObjectOfType(typeof( UIInfobar )) ) as UIInfobar;
		if ( isEntry ) infoBar.SetBntFunction ( gameObject , "Btn_Return");
		else infoBar.SetBntFunction ( null , string.Empty );
		
		AndroidHardButton hardBtn = ( FindObjectOfType(typeof( AndroidHardButton )) ) as AndroidHardButton;
		if ( hardBtn != null )
		{
			// This runs for both isEntry values: earlier back handlers are removed, and the back
			// key is bound to this screen's Btn_Return.
			hardBtn.RemoveAllEvent();
			hardBtn.DidBack += () => 
			{
				Btn_Return ();
			};
		}
	}
	/// <summary>
	/// 一つの階層戻るイベント
	/// </summary>
	protected virtual void Btn_Return ()
	{
		// Default return goes to the previous scene.
		SceneAzito.SetPrevScene ();
	}
	
	#endregion
}
