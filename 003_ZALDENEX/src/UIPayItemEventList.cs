/*
 * Shows a popup that lists the rewards of the current coin bonus event. Open loads the prefab and
 * calls Init, which starts the open animation, sets the localized title and box labels, and has
 * CreateList add one panel per reward under m_ListRootObject. Closing goes through Dispose, which
 * plays the close animation and destroys the object when it ends. isClose stops a second close
 * from starting.
 */
using System;
using UnityEngine;

public class UIPayItemEventList : MCView, IDisposable {

	[SerializeField]
	private Dialog_DispAction	m_dialogAction;
	[SerializeField]
	private GameObject			m_ListRootObject;
	[SerializeField]
	private UILabel				m_LabelEventTitle;
	[SerializeField]
	private UILabel				m_PresentBox;

	public bool	isClose		{ get; private set; }

	public static UIPayItemEventList	Open( ItemIconAtlas atlas,  ZALDENEX.Net.Tm_bonus_item_list[] itemlist, int nextItemIndex ) {
		View_NowLoading.SharedInstance.ForceVisibleOff();
		GameObject	newObj	= Instantiate( MCSceneAssets.Load( "Pay/UIPopUpCoinEventItem" ) ) as GameObject;
		var dialog = newObj.GetComponent<UIPayItemEventList>();
		dialog.Init( atlas, itemlist, nextItemIndex );
		return dialog;
	}
	
	public void	Dispose() {
		if( isClose ) {
			return;
		}
		isClose = true;
		this.m_dialogAction.DidClose += ( ) => { Destroy(); };
		m_dialogAction.Close();
	}
	
	public void Init( ItemIconAtlas atlas,  ZALDENEX.Net.Tm_bonus_item_list[] itemlist, int nextItemIndex ) {
		isClose = false;
		
		// ダイアログに渡して、表示アニメーションを開始する
		m_dialogAction.Init( transform.FindChild("Root/PopUP_CoinItem").gameObject );
		m_dialogAction.DidOpen  = () => {};
		m_dialogAction.DidClose = () => { Destroy(); };
		m_dialogAction.Open();
		
		// その他の初期化
		string	eventName	= "PAY_BONUS_EVENT_TITLE_" + GameMng.Inst.PlayerInfo.CoinBonusEvent.BonusEventItemTemplateId.ToString("x8");
		m_LabelEventTitle.SetLavelWithScaling( Localization.Localize( eventName ) );
		m_PresentBox.text = Localization.Localize( "PAY_BONUS_EVENT_13" );		// プレゼントBox
		
		// リストを作る
		CreateList( atlas, itemlist, nextItemIndex );
	}
	
	/// <summary> リストを作成, コンプしてあるか判定
	/// </summary>
	private void	CreateList( ItemIconAtlas atlas, ZALDENEX.Net.Tm_bonus_item_list[] itemlist, int nextItemIndex ) {
		
		// まずbonus_indexがあるやつ
		int bonusIndex	= 1;
		bool	isBoxDummy	= false;
		UIPayItemEventListPanel lastObj = null;
		// Each pass looks for the entry whose bonus_index equals bonusIndex, counting up from 1,
		// and stops at the first number that is missing. With indices {1, 2, 4}, panels are made
		// for 1 and 2, and the loop ends at 3.
		while( true ) {
			// 抜け番チェック
			int	i;
			for( i = 0; i < itemlist.Length; i++ ) {
				if( itemlist[ i ].bonus_index == bonusIndex ) {
					// 仮想BOXじゃない時
					if( bonusIndex < nextItemIndex || nextItemIndex == 0 ) { // アイテム貰ってない
						lastObj = UIPayItemEventListPanel.Create( this.m_ListRootObject, atlas, itemlist[ i ], bonusIndex, true );
					} else {	// アイテム貰った
						lastObj = UIPayItemEventListPanel.Create( this.m_ListRootObject, atlas, itemlist[ i ], bonusIndex, false );
					}
					bonusIndex++;
					break;
				}
			}
			
			// この番号がない場合にリストを抜ける
			if( i == itemlist.Length ) {		// 番号ナシ
				break;
			}
		}
		
		// Box
		for( int i = 0; i < itemlist.Length; i++ ) {
			// The first entry with bonus_index 0 and a nonzero present_type is added as the box
			// row. It is numbered with the next bonusIndex after the numbered rows.
			if( itemlist[ i ].bonus_index == 0 && itemlist[ i ].present_type != 0 ) {
				lastObj = UIPayItemEventListPanel.Create( this.m_ListRootObject, atlas, itemlist[ i ], bonusIndex, false );
				bonusIndex++;
				isBoxDummy	= true;
				break;
			}
		}
		
		// もし一個もいれてなかったらリストの文言を設定
		if( bonusIndex == 2 && lastObj != null ) {		// ひとつでも追加してたら2になっている。
			if( isBoxDummy ) {	// 大当たり無限
				lastObj.setNumberTextOnlyLoop();
			}
			else {				// 大当たりもない、完了
				lastObj.setNumberTextOnlyOnece();
			}
		}
	}
	
	/// <summary>
	/// オブジェクトを破棄
	/// </summary>
	private void Destroy() {
		Destroy( this.gameObject );
	}
	
	// ～～～～～～～～～～～～～～～～～～～～～～～～～～～～～～～～～ //
	// ボタンが押されたとき
	// ～～～～～～～～～～～～～～～～～～～～～～～～～～～～～～～～～ //
	///  @brief	閉じるボタンが押されたとき
	public void onClose( ) {
		if ( this.isClose ) {
			return;
		}
		this.IsEnableButton = false;
		Dispose();
	}
}
