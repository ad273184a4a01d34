/*
 * Mail inbox screen. Init locks input and loads the friend list, and on success onRecieve clears
 * the grids and requests a message page. Once ListPanelClearner reports the grids empty,
 * CraeteList builds a back button, one mail panel per message and a next button, named so the
 * sorted grid keeps them in that order. Each request locks buttons and device control first and
 * unlocks them in its callback. Tapping a mail marks it read and opens the reading window, and
 * screens are swapped with ChangeLayout.
 */
using UnityEngine;
using System;
using ZALDENEX;


/// <summary>
/// メール機能：受信
/// </summary>
public class UIAcMailRecieve : IUIAcDeviceContents {
	
	#region INITIALIZE METHODS
	/// <summary>
	/// インスタンス生成
	/// </summary>
	public static UIAcMailRecieve Open (  )
	{
		//インスタンス生成
		GameObject objPrefab	= Instantiate ( MCSceneAssets.Load ( AccessDefine.PrefabRoot + "Mail/UIMailRecieve" )) as GameObject;
		
		//コンポーネント指定
		UIAcMailRecieve recieve 	= objPrefab.GetComponent <UIAcMailRecieve>();
		
		//コンポーネント初期化
		recieve.Init ();
		
		return recieve;
	}
	
	private void Init(){
		//初期化
		InitInternalButton(false);
		InitInternalLabel(false);
		InitInternalPSP2Cursor();
		// Added here because onRecieve and onListMove fetch this component with GetComponent.
		gameObject.AddComponent <ListPanelClearner>();
		Labels["_label_emptyMsg"].gameObject.SetActive ( false );
		// Buttons stop taking taps while the friend list loads; Tab_Present is the named exception
		// and gets SetEnable(false).
		SetBtnEnable ( false , "Tab_Present");
		SetAcDeviceCtrl ( false );
		
		GameMng.Inst.FriendMng.RequestAllFriendList (
		( bool success) => // 成功/失敗フラグ
		{	
			SetBtnEnable ( true , "Tab_Present" );
			SetAcDeviceCtrl ( true );
			// A failed friend list load never requests messages.
			if ( success ) onRecieve ();
			else InitPSP2CursorInEmpty ();
		} , true);
		
		SetInfoText ( "RECENT_FIX_MESSAGE_016");
	}
	#endregion

	#region PRIVATE METHODS
	private void CraeteList( MessageInfo[] info )
	{
		//クリア
		GC.Collect (1);
		
		//無しメッセージ
		if ( info == null || info.Length == 0 ) 
		{
			// A null or empty page returns before any back or next button is made.
			Labels["_label_emptyMsg"].gameObject.SetActive ( true );
			InitPSP2CursorInEmpty ();
			return;
		}
		
		// Uses the first grid and the first draggable panel found under this object.
		UIGrid 				  grid  = transform.GetComponentInChildren<UIGrid> ();
		 UIDraggablePanel     dPane = transform.GetComponentInChildren<UIDraggablePanel> ();
		
		//パネル
		GameObject preF = MCSceneAssets.Load <GameObject> ( AccessDefine.PrefabRoot + "Panel/AcPanel_MailR" );
		GameObject panel = null;
		
		//バック
		if ( GameMng.Inst.MessageMng.isBack )
		{
			panel = Instantiate ( MCSceneAssets.Load ( AccessDefine.PrefabRoot + "Panel/List_BackNext_2line" )) as GameObject;
			// The leading space sorts this button before the reg_ mail panels when the grid sorts
			// by name.
			panel.name 		 = " " + panel.name;
			panel.transform.parent 	= grid.transform;
			panel.transform.localScale 	  = Vector3.one;
			panel.transform.localPosition = Vector3.zero;
			
			UIListMoveBtn moveBtn = panel.AddComponent <UIListMoveBtn> ();
			moveBtn.Init ( false , false );
			moveBtn.DidEnter =
			() => 
			{
				onListMove ( false );
			};
		}
		
		//リストパネルの作成
		GameObject obj = null;
		for ( int i=0 ; i<info.Length;i++ )
		{	
			obj = Instantiate ( preF ) as GameObject;
			obj.transform.parent 		  = grid.transform;
			obj.transform.localScale 	  = Vector3.one;
			obj.transform.localPosition	  = Vector3.zero;
			
			SetComponent ( obj , info[i] , i );
		}
		
		//ネクスト
		GameObject next = null;
		if ( GameMng.Inst.MessageMng.isNext )
		{
			next = Instantiate ( MCSceneAssets.Load ( AccessDefine.PrefabRoot + "Panel/List_BackNext_2line" )) as GameObject;
			// The z_ prefix sorts the next button after every reg_ panel.
			next.name 	= "z_" + next.name;
			next.transform.parent 	= grid.transform;
			next.transform.localScale = Vector3.one;
			next.transform.localPosition = Vector3.zero;
			
			UIListMoveBtn moveBtn = next.AddComponent <UIListMoveBtn> ();
			moveBtn.Init ( true , false );
			moveBtn.DidEnter = 
			() => 
			{
				onListMove ( true );
			};
		}
		
		// Sorting and repositioning run once, after all children are added; the drag panel is then
		// reset to its start.
		grid.sorted = true;
		grid.Reposition ();
		dPane.ResetPosition ();
	}
	
	/// <summary>
	/// 空リスト用カーソル
	/// </summary>
	private void InitPSP2CursorInEmpty (){
		
	}
	
	/// <summary>
	/// 取得した情報を整形してコンポーネントにセットする
	/// </summary>
	private void SetComponent ( GameObject obj , MessageInfo info , int index)
	{
		// A later RegisterDate gives a smaller number, so newer mail sorts earlier when the
		// numbers have the same digit count; the three-digit index, for example 007 for index 7,
		// breaks ties.
		obj.name = "reg_" + ( ulong.MaxValue - info.RegisterDate).ToString () + "_" +  index.ToString("000");
		
		UIAcPanelMailR com = obj.AddComponent <UIAcPanelMailR>();
		com.Init ( info );
		
		//フレンド情報読み込み
		com.DidEnter = 
		() => 
		{
			//リードステータスへ
			GameMng.Inst.MessageMng.RequestSetReadMessage ( com.Info , 
			( bool success ) => 
			{
				//通知ステータス更新
				UpdateNoticeIcon ();
				
				// Notices refresh before the success check, so the icon updates even when marking
				// as read fails; no window opens then.
				if ( !success	)
				{
					return;
				}
				
				// Return and close both open a fresh inbox and call ChangeLayout, because the
				// ChangeLayout below disposes this booted instance.
				UIAcMailWndR wnd = UIAcMailWndR.Open ( com.Info );
				wnd.DidReturn = 
				() =>
				{
					Open ();
					ChangeLayout ();
				};
				
				wnd.DidClose = 
				() =>
				{
					Open ();
					ChangeLayout ();
				};

				ChangeLayout ();
			});
		};
	}
	#endregion
	
	#region INTERFEACE METHODS	
	/// <summary>
	/// リストの作成
	/// </summary>
	private void onRecieve ()
	{	
		// Collects every generation before the old panels are dropped.
		GC.Collect(2);
		SetBtnEnable ( false, "Tab_Present");
		SetAcDeviceCtrl ( false );
		
		//初期化(前回の表示しているパネルを消去する)
		GetComponent <ListPanelClearner>().QuickListClearn ( transform.GetComponentsInChildren<UIGrid>()) ;
		// The empty message is hidden until a new page proves empty.
		Labels["_label_emptyMsg"].gameObject.SetActive ( false );
		
		GameMng.Inst.MessageMng.RequestMessageList ( 
			//リストレスポンス
		( bool success) =>
		{
			SetBtnEnable ( true, "Tab_Present");
			SetAcDeviceCtrl ( true );
			//通知アイコン更新
			UpdateNoticeIcon ();

			// On failure the grids stay empty and the empty message stays hidden.
			if ( !success )
			{
				return;
			}
			
			//生成
			GetComponent <ListPanelClearner>().ListClean ( transform.GetComponentsInChildren<UIGrid>(),
			() => 
			{	
				// Runs only after every old child has been destroyed, so old and new panels never
				// share the grid.
				CraeteList ( GameMng.Inst.MessageMng.MessageList );	
			});	
		});
	}
	
	/// <summary>
	/// 新規メール作成に飛ぶ
	/// </summary>
	private void onNew ()
	{
		// The new mail screen is opened first so that ChangeLayout disposes this inbox and boots
		// the new screen.
		UIAcMailSend.Open  (  );
		ChangeLayout ();
	}
	
	
	/// <summary>
	/// リストの移動
	/// [渡した値がネクストかどうかでリストパネルの移動方向を決める]
	/// </summary>
	private void onListMove ( bool isNext )
	{
		// A tap is ignored when MessageMng no longer offers that direction.
		if ( isNext )
		{
			if ( !GameMng.Inst.MessageMng.isNext )
				return;
		}
		else
		{
			if ( !GameMng.Inst.MessageMng.isBack )
				return;
		}

		//全てのボタンを操作不能状態へ
		SetBtnEnable ( false, "Tab_Present");
		SetAcDeviceCtrl ( false );
		
		//初期化(前回の表示しているパネルを消去する)
		GetComponent <ListPanelClearner>().QuickListClearn ( transform.GetComponentsInChildren<UIGrid>()) ;
		
		// Old panels were destroyed above, so the grid is empty while the page loads.
		if ( isNext )
		{
			GameMng.Inst.MessageMng.RequestNextMessageList (
			( bool success) =>
			{	
				SetBtnEnable ( true, "Tab_Present");
				SetAcDeviceCtrl ( true );
				//エラー対策処理で中止した場合
				if ( !success )
				{
					return;
				}
				
				//生成
				GetComponent <ListPanelClearner>().ListClean ( transform.GetComponentsInChildren<UIGrid>(),
				() => 
				{	
					// Built only after the cleaner confirms the grids are empty.
					CraeteList ( GameMng.Inst.MessageMng.MessageList );				
				});	
			});
		}
		else
		{
			// Same flow as next, requesting the previous page.
			GameMng.Inst.MessageMng.RequestPrevMessageList (
			( bool success) =>
			{	
				SetBtnEnable ( true, "Tab_Present");
				SetAcDeviceCtrl ( true );
				//エラー対策処理で中止した場合
				if ( !success )
				{
					return;
				}
				
				//生成
				GetComponent <ListPanelClearner>().ListClean ( transform.GetComponentsInChildren<UIGrid>(),
				() => 
				{	
					CraeteList ( GameMng.Inst.MessageMng.MessageList );				
				});	
			});			
		}
	}
	#endregion
}
