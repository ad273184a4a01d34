using System;
using UnityEngine;

/// <summary>
/// Equipment screen opened from the deck edit: opens the equipment of a card over the deck screen
/// (the deck screen hides its own parts with SetActive), and on the way back closes it and gives
/// the information bar's return button and text back to the deck screen.
/// </summary>
public class CEquipmentController
{
	private static CEquipmentController s_Inst;

	private UIEquipmentController m_Controller;
	private GameObject m_Root;

	public static CEquipmentController Inst
	{
		get
		{
			if( s_Inst == null )
			{
				s_Inst = new CEquipmentController();
			}
			return s_Inst;
		}
	}

	/// <summary>The equipment screen is open.</summary>
	public bool IsOpen
	{
		get { return m_Controller != null; }
	}

	/// <summary>
	/// Opens the equipment of card; didBack runs when the player leaves it (with its atlas).
	/// </summary>
	public void OpenEquipment( CardInfo card, Action<UIAtlas> didBack )
	{
		m_Controller	= UIEquipmentController.Open( card, didBack );
		m_Root			= m_Controller.gameObject;
	}

	/// <summary>
	/// Shows or hides the equipment screen while the deck screen takes over.
	/// </summary>
	public void SetActive( bool active )
	{
		if( m_Root != null )
		{
			m_Root.SetActive( active );
		}
	}

	/// <summary>
	/// Closes the equipment screen: the return button sends func to target again and the
	/// information bar shows infoKey.
	/// </summary>
	public void Dispose( GameObject target, string func, string infoKey )
	{
		if( m_Root != null )
		{
			UnityEngine.Object.Destroy( m_Root );
		}
		m_Root			= null;
		m_Controller	= null;
		if( UIInfobar.SharedInstance != null )
		{
			UIInfobar.SharedInstance.SetBntFunction( target, func );
			UIInfobar.SharedInstance.SetInformation( Localization.Localize( infoKey ) );
		}
	}
}
