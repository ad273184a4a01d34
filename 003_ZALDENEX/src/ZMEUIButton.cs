using UnityEngine;

/// <summary>
/// Card buttons of the merge screen (merge, empower, rebirth): shown with the focused card, and
/// enabled for it (during the tutorial only the button the tutorial points at). IsButtonPress is
/// true while one of them is held.
/// </summary>
public class ZMEUIButton : MonoBehaviour
{
	private UIButton[] m_Buttons = new UIButton[0];
	private bool m_IsPress;

	public bool IsButtonPress
	{
		get { return m_IsPress; }
	}

	public void Init()
	{
		m_Buttons = GetComponentsInChildren<UIButton>( true );
		m_IsPress = false;
	}

	public void SetDisplay( bool isDisp )
	{
		gameObject.SetActive( isDisp );
	}

	/// <summary>Shows the card buttons; isReDeath shows the rebirth one too.</summary>
	public void SetDispCardBtn( bool isDisp, bool isReDeath )
	{
		foreach( UIButton button in m_Buttons )
		{
			bool isReDeathBtn = button.name.Contains( "ReDeath" );
			button.gameObject.SetActive( isDisp && ( !isReDeathBtn || isReDeath ) );
		}
	}

	/// <summary>The buttons work for the card; merging not when the card is at its level cap.</summary>
	public void SetEnableCardBtn( MergeCardInfo card )
	{
		foreach( UIButton button in m_Buttons )
		{
			// A card at its level cap takes no more merging, while the re-death (shown for such
			// cards) and the empower take it.
			bool isEnable = card != null && ( !button.name.Contains( "Merge" ) || !card.IsLevelMax );
			UIButtonExtension.SetEnable( button, isEnable );
		}
	}

	/// <summary>
	/// During the tutorial only the button its step points at works: the merge button, and from the cocktail steps on
	/// the empower one (the cocktail).
	/// </summary>
	public void SetEnableBtnTutorial( MergeCardInfo card )
	{
		bool isCocktail = TutorialMng.Inst.Merge.TutorialStep >= (int)TutorialDefine.ETutorialEvent.eCocktailButton;
		foreach( UIButton button in m_Buttons )
		{
			UIButtonExtension.SetEnable( button, card != null && button.name.Contains( isCocktail ? "Empower" : "Merge" ) );
		}
	}

	private void OnPress( bool isPressed )
	{
		m_IsPress = isPressed;
	}
}
