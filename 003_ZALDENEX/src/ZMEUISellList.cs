using UnityEngine;

/// <summary>
/// One row of the sell window: the card's name and the money it sells for.
/// </summary>
public class ZMEUISellList : MonoBehaviour
{
	public MergeCardInfo Card { get; private set; }

	public void Init( MergeCardInfo card, ItemIconAtlas atlas )
	{
		Card = card;
		Transform name = transform.Find( "Name" );
		Transform money = transform.Find( "Money" );
		if( name != null && name.GetComponent<UILabel>() != null )
		{
			name.GetComponent<UILabel>().text = card.Name;
		}
		if( money != null && money.GetComponent<UILabel>() != null )
		{
			money.GetComponent<UILabel>().text = card.SellRankMoney.ToString();
		}
	}
}
