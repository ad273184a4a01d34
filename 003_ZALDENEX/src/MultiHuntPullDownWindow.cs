/*
 * Builds a pull-down list window from a prefab, with one list entry per word, and reports which
 * entry was tapped before removing itself. Open instantiates the window and passes the callbacks
 * and words to Init. Init creates the entries and lays out the grid. A tap on an entry goes
 * through onClickChatBtn to didTap and then to Dispose, and onClose also goes to Dispose. Dispose
 * runs didClose once, clears both callbacks and destroys the window.
 */
using System;
using UnityEngine;
using ZALDENEX.Net;

//=========================
// 引き
//=========================
public class MultiHuntPullDownWindow : MonoBehaviour
{
	[SerializeField]
	private UIGrid m_UIGrid;

	[SerializeField]
	private UIDraggablePanel m_UIDraggablePanel;

	// ｺｰﾙﾊﾞｯｸ
	private Action<int> m_didTap = null;
	private Action m_didClose = null;
	private bool isClose;


	//=========================
	// 作成
	//=========================
	public static MultiHuntPullDownWindow Open(Action<int> didTap, Action didClose, string[] words)
	{
		// ﾛｰﾄﾞ明滅なし
		View_NowLoading.SharedInstance.ForceVisibleOff();

		// 生成
		GameObject prefab = MCSceneAssets.Load("MultiHunt/Dialog/PullDown") as GameObject;
		GameObject window = GameObject.Instantiate(prefab);
		MultiHuntPullDownWindow pullDownWindow = window.GetComponent<MultiHuntPullDownWindow>();
		pullDownWindow.Init(didTap, didClose, words);
		return pullDownWindow;
	}

	//=========================
	// 削除
	//=========================
	public void Dispose()
	{
		// The isClose guard makes repeated calls do nothing, so didClose fires at most once and
		// the object is not destroyed twice.
		if (this.isClose)
		{
			return;
		}
		this.isClose = true;

		if (m_didClose != null) m_didClose();

		// 参照しているﾒﾝﾊﾞｰ削除
		m_didTap = null;
		// Callbacks are cleared only after didClose has run, so the window keeps no references to
		// the caller.
		m_didClose = null;

		// 削除
		GameObject.Destroy(gameObject);
	}

	//=========================
	// 初期化
	//=========================
	public void Init(Action<int> didTap, Action didClose, string[] words)
	{
		m_didTap = didTap;
		m_didClose = didClose;

		// ﾘｽﾄ作成
		GameObject listPrefab = MCSceneAssets.Load("MultiHunt/Dialog/PullDownList") as GameObject;
		GameObject listObject = null;
		int i, l = words.Length;
		for(i = 0; i < l; i++)
		{
			listObject = GameObject.Instantiate(listPrefab) as GameObject;
			MultiHuntPullDownList listItem = listObject.GetComponent<MultiHuntPullDownList>();
			// Each entry gets its loop index i, so a tap reports the word's position in the words
			// array.
			listItem.Init(i, words[i], m_UIGrid.gameObject, onClickChatBtn);
		}
		gameObject.SetActive(true);
		m_UIDraggablePanel.ResetPosition();

		// ずれないようにするため
		m_UIGrid.maxPerLine = l;
		m_UIGrid.sorted = true;
		// Reposition runs after maxPerLine is set to the word count, so three words stay on one
		// grid line instead of wrapping.
		m_UIGrid.Reposition();
	}

	//=========================
	// ボタン
	//=========================
	// 選択
	private void onClickChatBtn(int Index)
	{
		// didTap always runs before Dispose, so a tap is followed by didClose.
		if (m_didTap != null) m_didTap(Index);

		Dispose();
	}

	// 閉じる
	public void onClose()
	{
		Dispose();
	}
}
