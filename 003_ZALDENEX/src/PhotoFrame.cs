using UnityEngine;

/// <summary>
/// Full-size view of a card's picture: copies the card sprite into its frame and shows it until
/// DispOffCard.
/// </summary>
public class PhotoFrame : MonoBehaviour
{
	[SerializeField] private UISprite m_Sprite;

	private bool m_IsDisp;

	public bool isDisp()
	{
		return m_IsDisp;
	}

	public void DispCard( UISprite card )
	{
		if( m_Sprite == null )
		{
			m_Sprite = GetComponentInChildren<UISprite>();
		}
		if( m_Sprite != null && card != null )
		{
			m_Sprite.atlas		= card.atlas;
			m_Sprite.spriteName	= card.spriteName;
		}
		m_IsDisp = true;
		gameObject.SetActive( true );
	}

	public void DispOffCard()
	{
		m_IsDisp = false;
		gameObject.SetActive( false );
	}
}
