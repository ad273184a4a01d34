using UnityEngine;

/// <summary>
/// State icons of a fighter in the card battle: the buff icon and the debuff icon are shown
/// while the card has such a state.
/// </summary>
public class CBUIIconRoot : MonoBehaviour
{
	[SerializeField] private GameObject m_BufIcon;
	[SerializeField] private GameObject m_DebufIcon;

	public void SetIcon( BattleCardInfo card )
	{
		bool isBuf		= card != null && card.GetStateFlag( true ) != 0;
		bool isDebuf	= card != null && card.GetStateFlag( false ) != 0;
		if( m_BufIcon != null )
		{
			m_BufIcon.SetActive( isBuf );
		}
		if( m_DebufIcon != null )
		{
			m_DebufIcon.SetActive( isDebuf );
		}
	}
}
