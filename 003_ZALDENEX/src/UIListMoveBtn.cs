/*
 * A list page button. Init hides the button for the opposite direction, and pressing the button
 * calls DidEnter if a handler is set.
 */
using System;
using UnityEngine;

/// <summary>
/// リストページ移動ボタン
/// </summary>
public class UIListMoveBtn : MCView
{
 	//================================================================================
	// データ
	//================================================================================

	public Action	DidEnter;

	//================================================================================
	// 関数
	//================================================================================

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init( bool bNext, bool bCountFourth = false )
	{
		InitInternalButton( false );
		InitInternalPSP2Cursor();

		// bCountFourth picks the 40-suffixed buttons instead of the 50-suffixed ones. bNext true
		// hides Back, so only Next remains. bNext false hides Next instead.
		if( bCountFourth ) {
			if( bNext ) {
				Buttons[ "Button_Back40" ].gameObject.SetActive( false );
			} else {
				Buttons[ "Button_Next40" ].gameObject.SetActive( false );
			}
		} else {
			if( bNext ) {
				Buttons[ "Button_Back50" ].gameObject.SetActive( false );
			} else {
				Buttons[ "Button_Next50" ].gameObject.SetActive( false );
			}
		}
	}

	/// <summary>
	/// 決定
	/// </summary>
	private void onEnter()
	{
		if( DidEnter != null ) {
			DidEnter();
		}
	}
}
