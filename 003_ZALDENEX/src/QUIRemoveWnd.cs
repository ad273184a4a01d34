/*
 * Confirms giving up a quest. Open shows a yes/no dialog and moves the window to x 0, while Close
 * moves it to x 1200. Once the server accepts the request, didEnter runs, and the next Update
 * closes the window and sends RemoveQuest to the detail view.
 */
using UnityEngine;

public class QUIRemoveWnd : MonoBehaviour
{
	public bool isDirection{ get; private set; }
	private QUIDetail m_Detail = null;
	private bool m_bAnim = false;

	public void Init(QUIDetail detail)
	{
		m_Detail = detail;
		Close();
	}
	public void Open(System.Action didEnter)
	{

		// この依頼を破棄したら、二度と受けることは出来ません。破棄しますか？
		Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open("SYSTEMPOP_QUEST_02", true, true);
		dialog.DidYes += delegate()
		{
			dialog.Dispose();
			// A failed request only closes the window, so isDirection stays false and Update does
			// nothing.
			ZALDENEXNetManager.SharedInstance.NetAPI.Quest.RequestQuestGiveUp(m_Detail.QstInfo.ID, (success) => 
			{
				if(success == false)
				{
					Close();
					return;
				}

				isDirection = true;
				// m_bAnim keeps Update from acting while didEnter runs.
				m_bAnim = true;
				if(didEnter != null)
				{
					didEnter();
				}
				m_bAnim = false;
			});
		};
		dialog.DidNo += delegate()
		{
			dialog.Dispose();
			Close();
		};

		this.transform.localPosition = new Vector3(0f, 0f, this.transform.localPosition.z);
	}
	public void Close()
	{
		isDirection = false;
		m_bAnim = false;
		this.transform.localPosition = new Vector3(1200f, 0f, this.transform.localPosition.z);
	}

	void Start()
	{
	}

	void Update()
	{
		if(isDirection == false){return;}
		if(m_bAnim == true){return;}

		Close();

		m_Detail.SendMessage("RemoveQuest");
	}
}
