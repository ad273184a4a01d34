using System;
using UnityEngine;

/// <summary>
/// Equipment screen opened from the deck edit: opens the equipment of a card over the deck screen
/// (the deck screen hides its own parts with SetActive), and on the way back closes it and gives
/// the information bar's return button and text back to the deck screen. While the equipment is
/// open the information bar's return button (and the back key) calls BtnReturn, which hands the
/// loaded atlas to the deck screen's didBack.
/// </summary>
public class CEquipmentController : MonoBehaviour
{
	private static CEquipmentController s_Inst;

	private UIEquipmentController m_Controller;
	private GameObject m_Root;
	private Action<UIAtlas> m_DidBack;
	private UIAtlas m_LoadedAtlas;

	public static CEquipmentController Inst
	{
		get
		{
			if( s_Inst == null )
			{
				s_Inst = new GameObject( "CEquipmentController" ).AddComponent<CEquipmentController>();
			}
			return s_Inst;
		}
	}

	private void OnDestroy()
	{
		if( s_Inst == this )
		{
			s_Inst = null;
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
		m_DidBack		= didBack;
		m_LoadedAtlas	= null;
		m_Controller	= UIEquipmentController.Open( card, atlas => m_LoadedAtlas = atlas );
		m_Root			= m_Controller.gameObject;
		if( UIInfobar.SharedInstance != null )
		{
			UIInfobar.SharedInstance.SetBntFunction( gameObject, "BtnReturn" );
		}
	}

	/// <summary>
	/// Return button of the equipment screen: the deck screen gets the loaded atlas and closes the
	/// equipment with Dispose.
	/// </summary>
	public void BtnReturn()
	{
		Action<UIAtlas> didBack = m_DidBack;
		m_DidBack = null;
		if( didBack != null )
		{
			didBack( m_LoadedAtlas );
		}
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
		m_DidBack		= null;
		if( UIInfobar.SharedInstance != null )
		{
			UIInfobar.SharedInstance.SetBntFunction( target, func );
			UIInfobar.SharedInstance.SetInformation( Localization.Localize( infoKey ) );
		}
	}
}
