/*
 * Runs only when addDp is positive: it shows a coin window, then a message with the amount, and
 * closes the sub-event once the message is entered.
 */
using UnityEngine;


public class MSubEventGetDp : IMSubEvent
{
	//メッセージテキスト
	private string m_WndMsg = string.Empty;

	public MSubEventGetDp( int addDp ) : base( addDp > 0 )
	{
		m_WndMsg = Localization.Localize("MISSION_EVENTTYPE_DEBRIS_MESSAGE_09", addDp);
	}

	protected override void Init()
	{
		MUIDeadEndCoin coin = MUIDeadEndCoin.Open();

		coin.DidClose = () =>
		{
			MUIWnd wnd = MUIWnd.Open(m_WndMsg);
			wnd.DidEnter = () => {
				wnd.Dispose();
				Close();
			};
		};
	}

	protected override void SubExec()
	{
	}
}
