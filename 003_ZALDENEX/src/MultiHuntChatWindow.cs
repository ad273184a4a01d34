/*
 * A scrollable picker of preset chat phrases. Open hides the loading indicator, instantiates the
 * prefab and calls Init. Init reads the phrase list from localization and builds one list entry
 * per phrase under the grid. The owner calls ChatWindowUpdate to refresh the scroll arrows and to
 * enable or disable the phrase buttons. Picking a phrase passes its index to the chat callback and
 * closes the window. Closing by any route runs the close callback once and destroys the window.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MultiHuntChatWindow : MonoBehaviour
{
	[SerializeField] private UIAnchor m_Anchor;
	[SerializeField] private UIGrid m_UIGridChatWindow;
	[SerializeField] private UIDraggablePanel m_UIDraggablePanelChatWindow;
	[SerializeField] private UIPanel m_UIPanelWithDraggablePanel;
	[SerializeField] private GameObject m_ObjeArrowUp;
	[SerializeField] private GameObject m_ObjeArrowDown;
	[SerializeField] private GameObject m_PositioningRoot;
	[SerializeField] private GameObject m_MutcingRoomPosition;
	[SerializeField] private GameObject m_HuntPositionForRight;
	[SerializeField] private GameObject m_HuntPositionForLeft;

	private bool m_initEnd = false;
	private Action<int> m_didChat;
	private Action m_didClose;
	private bool isClose = false;
	private string m_wordHeader;
	private string m_wordParam;

	public static float CHAT_CLEAR_TIME = 3.0f;
	public static float CHAT_WAIT_TIME = 1.0f;
	
	//--------------------------------------------------------------------------------
	public static MultiHuntChatWindow Open( Action<int> didChat, Action didClose, string wordHeader, string wordParam )
	{
		View_NowLoading.SharedInstance.ForceVisibleOff();

		GameObject chatWindow = MCSceneAssets.Load( "MultiHunt/Dialog/ChatWindow" ) as GameObject;
		GameObject chatWindowObj = GameObject.Instantiate(chatWindow) as GameObject;
		MultiHuntChatWindow obj = chatWindowObj.GetComponent<MultiHuntChatWindow>();
		obj.Init( didChat, didClose, wordHeader, wordParam );
		return obj;
	}

	//--------------------------------------------------------------------------------
	public void Init( Action<int> didChat, Action didClose, string wordHeader, string wordParam )
	{
		m_didChat = didChat;
		m_didClose = didClose;
		m_wordHeader = wordHeader;
		m_wordParam = wordParam;

		GameObject listChatWord = MCSceneAssets.Load( "MultiHunt/Dialog/List_ChatWord" ) as GameObject;

		GameObject listChatWordObj = null;

		List<string> wordList = new List<string>();
		int num = 0;
		while(true){
			// Each key is wordHeader plus the index formatted with wordParam; with wordParam "00",
			// index 3 gives the suffix "03". When Localize returns the key unchanged, the key is
			// missing and the list ends. Phrases must therefore be numbered from 0 without gaps,
			// and if index 0 is missing the list is empty.
			string temp = Localization.Localize( m_wordHeader + num.ToString(m_wordParam) );
			if( temp.CompareTo( m_wordHeader + num.ToString(m_wordParam) ) == 0 ){
				break;
			}
			wordList.Add(temp);
			num ++;
		}
		int loopNum = wordList.Count;

		for( int i=0; i<loopNum; i++ ){
			listChatWordObj = GameObject.Instantiate(listChatWord) as GameObject;
			MultiHuntListChatWord chatWord = listChatWordObj.GetComponent<MultiHuntListChatWord>();
			// Each entry gets its position in wordList, the grid as its parent and onClickChatBtn.
			// A click therefore reports the same index that was used to build its key.
			chatWord.Init( i, wordList[i], m_UIGridChatWindow.gameObject, onClickChatBtn );
		}

		this.gameObject.SetActive(true);

		m_UIDraggablePanelChatWindow.ResetPosition();
		// maxPerLine is set to the phrase count, and ChatWindowUpdate reads it back as the item
		// count when working out the list height.
		m_UIGridChatWindow.maxPerLine = loopNum;
		m_UIGridChatWindow.sorted = true;
		m_UIGridChatWindow.Reposition();

		m_initEnd = true;
	}

	//--------------------------------------------------------------------------------
	public void SetPositionForMatchingRoom()
	{
		m_PositioningRoot.transform.localPosition = m_MutcingRoomPosition.transform.localPosition;				
	}

	//--------------------------------------------------------------------------------
	public void SetPositionForMultiHuntMain( bool isRight)
	{
		if( isRight ){
			m_Anchor.side = UIAnchor.Side.BottomLeft;
			m_PositioningRoot.transform.localPosition = m_HuntPositionForRight.transform.localPosition;				
		}else{
			m_Anchor.side = UIAnchor.Side.BottomRight;
			m_PositioningRoot.transform.localPosition = m_HuntPositionForLeft.transform.localPosition;
		}
	}
	
	//--------------------------------------------------------------------------------
	public void ChatWindowUpdate( bool bChatWaitNow )
	{
		if( m_initEnd == false ){ return; }

	 	// 矢印の描画
		float currentPosition = m_UIDraggablePanelChatWindow.transform.localPosition.y - 150.0f;
		// The list counts as scrolled to its end when the panel's y minus 150 exceeds item count
		// times cell height, minus the clip height (clipRange.w), minus 4. With 10 items, a
		// cellHeight of 40 and a clip height of 200, the limit is 196. The down arrow then hides
		// once y passes 346, and the up arrow shows once y passes 150.
		float draggingLimit = ((float)m_UIGridChatWindow.maxPerLine * m_UIGridChatWindow.cellHeight)
							   - m_UIPanelWithDraggablePanel.clipRange.w - 4.0f;

		if( currentPosition > draggingLimit ) 
		{
			m_ObjeArrowDown.SetActive( false );
		} else {
			m_ObjeArrowDown.SetActive( true );
		}
		if( currentPosition > 0.0f ) 
		{
			m_ObjeArrowUp.SetActive( true );
		} else {
			m_ObjeArrowUp.SetActive( false );
		}


		// ボタン有効、無効化
		MultiHuntListChatWord[] obj = m_UIGridChatWindow.gameObject.GetComponentsInChildren<MultiHuntListChatWord>();
		foreach(MultiHuntListChatWord chatWord in obj){
			// Phrase buttons are disabled while the caller reports that a chat wait is in
			// progress.
			chatWord.setButtonEnable( bChatWaitNow? false: true );
		}
	}
	
	//--------------------------------------------------------------------------------
	public void Dispose()
	{
		// isClose makes the body run only once, although a phrase click and onClose both end here.
		// The close callback runs before both callbacks are cleared.
		if( isClose ){ return; }
		isClose = true;
		if( m_didClose != null ){ m_didClose(); }

		m_didChat = null;
		m_didClose = null;
		GameObject.Destroy( this.gameObject );
	}

	void onClickChatBtn( int Index )
	{
		// The chat callback runs before Dispose, so the close callback follows it.
		if( m_didChat != null ){ m_didChat(Index); }
		Dispose();
	}

	public void onClose(){
		Dispose();
	}
}
