using UnityEngine;

/// <summary>
/// Sell panel of the merge screen (sell mode): the sell button, and the sell window with the
/// picked cards and their price, whose OK and cancel go back to the scene.
/// </summary>
public class ZMEUISell : MonoBehaviour
{
	private SceneZombieMergeEmpower m_Scene;

	public bool IsPopUpOpen { get; private set; }

	public void Init()
	{
		m_Scene		= GameMng.Inst.ThisScene<SceneZombieMergeEmpower>();
		IsPopUpOpen	= false;
	}

	public void SetDisplay( bool isDisp )
	{
		gameObject.SetActive( isDisp );
	}

	/// <summary>Opens the sell window with the picked cards (those marked for deletion), or closes it.</summary>
	public void SetPopup( bool isOpen, MergeCardInfo[] cards )
	{
		if( !isOpen )
		{
			if( IsPopUpOpen )
			{
				ZMEUISellWnd.Close();
			}
			IsPopUpOpen = false;
			return;
		}
		IsPopUpOpen = true;
		ZMEUISellWnd.Open( System.Array.FindAll( cards, card => card.IsDelete ), () => m_Scene.BtnSellYes_OnClick(), () => m_Scene.BtnSellCancel_OnClick() );
	}
}
