using System;
using System.Collections.Generic;
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// Product list of a coin shop popup (the arena ticket shop): one button per Tm_coin_shop_list row
/// that gives the configured gain type. A tap hands the row's ShopItemInfo to DidBuy; the owner
/// view confirms and buys, then calls UpdateState to redraw prices and enabled state.
/// </summary>
public class UIRecoverShopList : MonoBehaviour
{
	/// <summary>Gain type the list sells (ServerDefine PRESENT_TYPE_*; arena tickets by default).</summary>
	[SerializeField]
	private int m_GainType = (int)ServerDefine.PRESENT_TYPE_COLOSSEUM_TICKET;

	/// <summary>One button per product slot, in table order. Extra buttons are hidden.</summary>
	[SerializeField]
	private UIButton[] m_Buttons = new UIButton[0];

	/// <summary>Price label of each slot (may be shorter than m_Buttons).</summary>
	[SerializeField]
	private UILabel[] m_PriceLabels = new UILabel[0];

	/// <summary>Name/amount label of each slot (may be shorter than m_Buttons).</summary>
	[SerializeField]
	private UILabel[] m_NameLabels = new UILabel[0];

	/// <summary>Called with the tapped product.</summary>
	public Action<ShopItemInfo> DidBuy;

	private readonly List<ShopItemInfo> m_Items = new List<ShopItemInfo>();
	private bool m_IsBtnEnable = true;
	private bool m_IsLoaded;

	/// <summary>Whether the product buttons react. The owner turns it off during animations and purchases.</summary>
	public bool isBtnEnable
	{
		get { return m_IsBtnEnable; }
		set
		{
			m_IsBtnEnable = value;
			ApplyButtonState();
		}
	}

	/// <summary>Products shown, in table order.</summary>
	public IList<ShopItemInfo> Items
	{
		get
		{
			Load();
			return m_Items;
		}
	}

	private void Awake()
	{
		Load();
		UpdateState();
	}

	private void Load()
	{
		if( m_IsLoaded )
		{
			return;
		}
		m_IsLoaded = true;
		m_Items.Clear();
		Tm_coin_shop_list_list[] rows = ZALDENEXApp.SharedInstance.ParamManager.GetTmCoinShopList();
		if( rows == null )
		{
			return;
		}
		foreach( Tm_coin_shop_list_list row in rows )
		{
			if( row.gain_type == m_GainType )
			{
				m_Items.Add( new ShopItemInfo( row ) );
			}
		}
	}

	/// <summary>Redraws labels and button state (after a purchase changed coin or limits).</summary>
	public void UpdateState()
	{
		Load();
		for( int i = 0; i < m_Buttons.Length; i++ )
		{
			bool used = i < m_Items.Count;
			if( m_Buttons[i] != null )
			{
				m_Buttons[i].gameObject.SetActive( used );
			}
			if( !used )
			{
				continue;
			}
			ShopItemInfo item = m_Items[i];
			if( i < m_PriceLabels.Length && m_PriceLabels[i] != null )
			{
				m_PriceLabels[i].text = item.Price.ToString();
			}
			if( i < m_NameLabels.Length && m_NameLabels[i] != null )
			{
				m_NameLabels[i].text = item.ProductName + " x" + item.Value;
			}
		}
		ApplyButtonState();
	}

	private void ApplyButtonState()
	{
		for( int i = 0; i < m_Buttons.Length && i < m_Items.Count; i++ )
		{
			if( m_Buttons[i] != null )
			{
				UIButtonExtension.SetEnable( m_Buttons[i], m_IsBtnEnable );
			}
		}
	}

	/// <summary>Button handler: the slot index comes from which button sent it.</summary>
	public void onClickItem( GameObject sender )
	{
		int index = Array.FindIndex( m_Buttons, b => b != null && b.gameObject == sender );
		SelectIndex( index );
	}

	/// <summary>Buys the product of slot index (ignored while the buttons are off).</summary>
	public void SelectIndex( int index )
	{
		if( !m_IsBtnEnable || index < 0 || index >= m_Items.Count )
		{
			return;
		}
		if( DidBuy != null )
		{
			DidBuy( m_Items[index] );
		}
	}
}
