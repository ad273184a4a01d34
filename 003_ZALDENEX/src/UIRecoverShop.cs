using System;
using UnityEngine;

/// <summary>
/// Recovery shop opened from the header: the recovery window (UIRecover: buy or use medicine and
/// ammunition) with the header's close callback.
/// </summary>
public class UIRecoverShop : MonoBehaviour
{
	/// <summary>Called when the player closes the shop.</summary>
	public Action DidClose;

	private UIRecover m_Recover;

	public static UIRecoverShop Open()
	{
		UIRecover recover = UIRecover.Open();
		UIRecoverShop shop = recover.gameObject.AddComponent<UIRecoverShop>();
		shop.m_Recover = recover;
		recover.DidClose += () =>
		{
			if( shop.DidClose != null )
			{
				Action didClose = shop.DidClose;
				shop.DidClose = null;
				didClose();
			}
		};
		return shop;
	}

	/// <summary>Close button (or the back key).</summary>
	public void onClickClose()
	{
		m_Recover.DidTapClose();
	}
}
