using System;
using UnityEngine;

/// <summary>
/// The card box is full: offers to expand it (button 0), to merge cards (button 1) or to sell
/// cards (button 2).
/// </summary>
public class PopupCardlimit : MCView
{
	public event Action DidButton0;
	public event Action DidButton1;
	public event Action DidButton2;

	public static PopupCardlimit Open()
	{
		PopupCardlimit view = PrefabView.Open<PopupCardlimit>( "Common/PopupCardlimit" );
		view.InitInternalLabel();
		view.InitInternalButton();
		return view;
	}

	public void Dispose()
	{
		Destroy( gameObject );
	}

	private void Btn_0() { if( DidButton0 != null ) DidButton0(); }
	private void Btn_1() { if( DidButton1 != null ) DidButton1(); }
	private void Btn_2() { if( DidButton2 != null ) DidButton2(); }
}
