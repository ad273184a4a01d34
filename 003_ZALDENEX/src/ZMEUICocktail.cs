/*
 * Opens a window that picks how many of one cocktail to use and reports it. Open builds the window
 * from its prefab, sets its limits and wires two callbacks; plus and minus move the count within
 * the limits, and OK or cancel closes the window and then calls its callback.
 */
using System;
using UnityEngine;

/// <summary>
/// Window of the empower: how many of a cocktail to give the card (1 to the number held), then
/// OK or cancel.
/// </summary>
public class ZMEUICocktail : MonoBehaviour
{
	private Action<int> m_DidDecide;
	private Action m_DidCancel;
	private UILabel m_NumLabel;

	public CocktailInfo Info { get; private set; }
	public int UseNum { get; private set; }
	public int MaxNum { get; private set; }

	public static ZMEUICocktail Open( CocktailInfo info, Action<int> didDecide, Action didCancel )
	{
		ZMEUICocktail wnd = PrefabView.Open<ZMEUICocktail>( "Merge/UI/UICocktail" );
		wnd.Info		= info;
		wnd.MaxNum		= Mathf.Clamp( info.Item_Count, CocktailDefine.COCKTAIL_NUMBER_MIN, CocktailDefine.COCKTAIL_NUMBER_MAX );
		// Starts at one, or at MaxNum when that is below one, so an empty stock shows no usable
		// count.
		wnd.UseNum		= Mathf.Min( 1, wnd.MaxNum );
		wnd.m_DidDecide	= didDecide;
		wnd.m_DidCancel	= didCancel;
		wnd.m_NumLabel	= wnd.GetComponentInChildren<UILabel>();
		wnd.UpdateNum();
		return wnd;
	}

	public void SetUseNum( int num )
	{
		// With MaxNum 5, 6 becomes 5 and 0 becomes 1.
		UseNum = Mathf.Clamp( num, Mathf.Min( 1, MaxNum ), MaxNum );
		UpdateNum();
	}

	private void UpdateNum()
	{
		if( m_NumLabel != null )
		{
			m_NumLabel.text = UseNum.ToString();
		}
	}

	private void Btn_Plus()		{ SetUseNum( UseNum + 1 ); }
	private void Btn_Minus()	{ SetUseNum( UseNum - 1 ); }

	private void Btn_OK()
	{
		// A count of zero or less cannot be sent, so OK does nothing.
		if( UseNum <= 0 )
		{
			return;
		}
		// Close clears the callbacks, so they are copied first.
		Action<int> didDecide = m_DidDecide;
		Close();
		if( didDecide != null )
		{
			didDecide( UseNum );
		}
	}

	private void Btn_Cancel()
	{
		Action didCancel = m_DidCancel;
		Close();
		if( didCancel != null )
		{
			didCancel();
		}
	}

	public void Close()
	{
		m_DidDecide = null;
		m_DidCancel = null;
		Destroy( gameObject );
	}
}
