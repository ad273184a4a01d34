/*
 * Writes the header counters into their labels and turns the card count red when it is within ten
 * of the limit.
 */
using UnityEngine;

public class UIHuntFieldHeaderView: MonoBehaviour
{
	[SerializeField] private UILabel _CardNum;
	[SerializeField] private UILabel _CardLimit;
	[SerializeField] private UILabel _CoinNum;
	[SerializeField] private UIButtonMessage _BtnPay;

	public void Init( int cardNum, int cardLimit, int coinNum, bool canPay )
	{
		_CardNum.text = cardNum.ToString();
		_CardLimit.text = cardLimit.ToString();
		_CoinNum.text = coinNum.ToString();
		if( IsAlertCardLimit( cardNum, cardLimit) )
		{
			_CardNum.text = ColorLabel.GetColorText( ColorLabel.EColor.eRed, _CardNum.text );
		}
		_BtnPay.SetEnable( canPay );
	}
	private bool IsAlertCardLimit( int cardNum, int cardLimit )
	{
		// With a limit of 100, a count of 90 or more is flagged and 89 is not.
		return ( cardLimit - 10 ) <= cardNum;
	}

	private void Start ()
	{
	}
	
	private void Update ()
	{
	}
}
