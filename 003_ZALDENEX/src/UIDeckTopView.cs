/*
 * Shows the deck top as a horizontally draggable row of deck panels built from a prefab. There are
 * three panels (left, center, right) after the tutorial and two during it. Init sets the page
 * range and callbacks, then builds the panels with a forced page update. Drag-driven updates are
 * ignored until PlayTweenFirstPosition sets m_IsInitEnd. When a drag settles, the center-on-child
 * component calls UpdatePageDisplay, which steps the page with wraparound, repositions the grid
 * and reports the page through the scroll-end callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// デッキトップビュー.
/// </summary>
public class UIDeckTopView : MonoBehaviour
{

	/// <summary>
	/// Panels are named with this prefix plus a zero-padded page number, such as DeckPanel001, so
	/// name order matches creation order.
	/// </summary>
	private const string NAME_PANEL_LIST = "DeckPanel";

	[SerializeField] private UIDraggablePanel 		m_ListBase;
	[SerializeField] private UIGrid					m_Grid;
	[SerializeField] private UICenterOnChild		m_CenterOnChild;
	[SerializeField] private UIDeckScrollArrow		_ScrollArrow;

	private bool					m_IsInitEnd;
	private Action<int>				m_DidScrollEnd;
	private Action<int>				m_DidPressCard;
	/// <summary>
	/// Raised once the player moves past the first page during the tutorial.
	/// </summary>
	public Action					_DidTutorialEnd;
	private List<UIDeckTopCardPanel>	m_ListArray = new List<UIDeckTopCardPanel>();
	private PageInfo				m_Page = new PageInfo();


	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init(DeckInfo[] deckInfoList, int focusIndex, int maxDeckCount, Action<int> didScrollEnd, Action<int> didPressCard, Action<int,int> didSwapCard, Action<int> didRemoveCard,  Action<int,UIDeckTop.EEditMode> didButtonClick)
	{
		m_IsInitEnd = false;
		// During the tutorial the view starts on LEFT with two pages. Otherwise the page is the
		// focused deck and the range is the deck count.
		m_Page.Current = TutorialMng.Inst.IsEnd ? focusIndex : (int)UIScrollPos.LEFT;
		m_Page.Max = TutorialMng.Inst.IsEnd ? maxDeckCount : 2;
		m_DidScrollEnd = didScrollEnd;
		m_DidPressCard = didPressCard;
		_ScrollArrow.Init();

		// OnPressCard wraps the press callback so that presses made during a drag are dropped.
		CreatePanel(deckInfoList, OnPressCard, didSwapCard, didRemoveCard, didButtonClick);
	}

	/// <summary>
	/// 破棄.
	/// </summary>
	public void Dispose()
	{
		m_ListBase = null;
		m_Grid = null;
		m_DidScrollEnd = null;
		m_DidPressCard = null;
		_DidTutorialEnd = null;
		// Unhooks the callback before the reference is dropped, so a late onFinished cannot reach
		// this view.
		m_CenterOnChild.onFinished = null;
		m_CenterOnChild = null;

		if(m_ListArray != null)
		{
			m_ListArray.Clear();
			m_ListArray = null;
		}

		if(_ScrollArrow != null)
		{
			_ScrollArrow.Dispose();
			_ScrollArrow = null;
		}
	}

	/// <summary>
	/// 最初の演出.
	/// </summary>
	public void PlayTweenFirstPosition()
	{
		_ScrollArrow.ShowArrow(true);
		m_IsInitEnd = true;
	}

	/// <summary>
	/// スイッチボタンのイベントセット.
	/// </summary>
	public void SetButtonEnabled(bool bEnabled)
	{
		UIDeckTopCardPanel centerPanel = m_ListArray[(int)UIScrollPos.CENTER];
		centerPanel.SetButtonEnabled(bEnabled);
		UIDeckTopCardPanel leftPanel = m_ListArray[(int)UIScrollPos.LEFT];
		leftPanel.SetButtonEnabled(bEnabled);
		UIDeckTopCardPanel rightPanel = m_ListArray[(int)UIScrollPos.RIGHT];
		rightPanel.SetButtonEnabled(bEnabled);
	}

	/// <summary>
	/// 横スクロールのドラッグイベントのセット.
	/// </summary>
	public void SetEnabledDrag(bool bEnabled)
	{
		m_ListBase.enabled = bEnabled;
	}

	/// <summary>
	/// デッキパネルの状態のリフレッシュ.
	/// </summary>
	public void UpdateDeckInfo(DeckInfo[] deckInfoList, UIAtlas icon = null)
	{
		// After the tutorial only the center panel receives the icon atlas. During the tutorial
		// only the two existing panels are refreshed.
		if(TutorialMng.Inst.IsEnd){
			m_ListArray[(int)UIScrollPos.CENTER].UpdateDeckInfo(deckInfoList[(int)UIScrollPos.CENTER], icon);
			m_ListArray[(int)UIScrollPos.LEFT].UpdateDeckInfo(deckInfoList[(int)UIScrollPos.LEFT]);
			m_ListArray[(int)UIScrollPos.RIGHT].UpdateDeckInfo(deckInfoList[(int)UIScrollPos.RIGHT]);
		}else{
			m_ListArray[(int)UIScrollPos.LEFT].UpdateDeckInfo(deckInfoList[(int)UIScrollPos.LEFT]);
			m_ListArray[(int)UIScrollPos.CENTER].UpdateDeckInfo(deckInfoList[(int)UIScrollPos.CENTER]);
		}
	}

	/// <summary>
	/// カードの表示切替.
	/// チュートリアル用.
	/// </summary>
	public void DisplayTutorialCard(bool bDisplay, int exclusionIndex)
	{
		for(int i=0 ; i<m_ListArray.Count ; i++)
		{
			// Passing -1 or an out-of-range index changes every panel.
			if(i == exclusionIndex){
				continue;
			}
			m_ListArray[i].DisplayCard(bDisplay);
		}
	}

	/// <summary>
	/// パラメータの表示切替.
	/// </summary>
	public void DisplayCardParameter(bool bDisplay)
	{
		m_ListArray[(int)UIScrollPos.CENTER].DisplayCardParameter(bDisplay);
		m_ListArray[(int)UIScrollPos.LEFT].DisplayCardParameter(bDisplay);
		m_ListArray[(int)UIScrollPos.RIGHT].DisplayCardParameter(bDisplay);
	}

	/// <summary>
	/// 切替バグの為にあってるはずのメソッド.
	/// </summary>
	public void ChangeEditMode()
	{
		m_ListArray[(int)UIScrollPos.CENTER].ChangeEditMode(true);
		m_ListArray[(int)UIScrollPos.LEFT].ChangeEditMode(false);
		m_ListArray[(int)UIScrollPos.RIGHT].ChangeEditMode(false);
	}

	/// <summary>
	/// 選択解除.
	/// </summary>
	public void ResetSelected()
	{
		foreach(UIDeckTopCardPanel panel in m_ListArray){
			panel.ResetSelected();
		}
	}

////////////////
// private.
////////////////

	/// <summary>
	/// パネル生成.
	/// </summary>
	private void CreatePanel(DeckInfo[] deckInfoList, Action<int> didPressCard, Action<int,int> didSwapCard, Action<int> didRemoveCard, Action<int, UIDeckTop.EEditMode> didButtonClick)
	{
		GameObject prefabs = MCSceneAssets.Load("DeckOrganize/Item/DeckListItem") as GameObject;

		// Must match the array length that the model's GetDisplayDeckList returns.
		int createAmount		= TutorialMng.Inst.IsEnd ? 3 : 2;
		for(int i=0 ; i<createAmount ; i++){
			AddItemPanel(i, prefabs, deckInfoList[i], didPressCard, didSwapCard, didRemoveCard, didButtonClick);
		}
		m_Grid.sorted = true;

		m_CenterOnChild.SetLastPage(TutorialMng.Inst.IsEnd ? (int)UIScrollPos.CENTER : (int)UIScrollPos.LEFT);
		// A forced update goes straight to the starting page and bypasses the m_IsInitEnd check.
		UpdatePageDisplay(true, m_Page.Current);
	}

	/// <summary>
	/// 縦リストパネル生成.
	/// </summary>
	private void AddItemPanel(int page, GameObject prefabs, DeckInfo deckinfo, Action<int> didPressCard, Action<int,int> didSwapCard, Action<int> didRemoveCard, Action<int, UIDeckTop.EEditMode> didButtonClick)
	{
		GameObject panelObj	= UnityEngine.Object.Instantiate(prefabs) as GameObject;
		ParentChild.MakeParentChild(m_Grid.gameObject, panelObj);
		panelObj.name = NAME_PANEL_LIST + page.ToString("000");
		UIDeckTopCardPanel panel = panelObj.GetComponent<UIDeckTopCardPanel>();
		panel.Init(deckinfo, m_ListBase, didPressCard, didSwapCard, didRemoveCard, didButtonClick);
		m_ListArray.Add(panel);
	}

	/// <summary>
	/// ドラッグイベント中.
	/// </summary>
	private void UpdatePageDisplay()
	{
		UpdatePageDisplay(false, 0);
	}

	/// <summary>
	/// ドラッグ終了イベント:SpringPanel.
	/// </summary>
	private void UpdatePageDisplay(bool force, int page = 0)
	{
		if(!force)
		{
			// スプリングパネル起動前に初期化が終わっていない場合は何もしない.
			if(!m_IsInitEnd){
				return;
			}
		}

		// Kept so that LateUpdateDisplay can tell whether the page actually changed.
		int prePage = m_Page.Current;

		if(!force)
		{
			int pageNo = GetScrollDirection();
			m_Page.Current += pageNo;
		}

		// 0~最大ページ数の中にページを収める.
		if(m_Page.Current < 0){
			m_Page.Current = m_Page.Max-1;
		}else if(m_Page.Current > m_Page.Max-1){
			m_Page.Current = 0;
		}

		// A forced page is applied after the wrap, so it is not range-checked.
		if(force){
			m_Page.Current = page;
		}
		// Cleared here and reattached in LateUpdateDisplay, so no settle event reaches
		// UpdatePageDisplay in between.
		m_CenterOnChild.onFinished = null;
		StartCoroutine( RepositionClip(() => {LateUpdateDisplay((prePage != m_Page.Current));}) );
	}

	private IEnumerator RepositionClip(Action didEnd = null)
	{
		// ボタン表示位置整列.
		m_Grid.Reposition();

 		// After the tutorial the view jumps back to the middle panel after each move.
 		// m_Page.Current, not the panel position, tracks the deck.
 		if(TutorialMng.Inst.IsEnd){
			m_CenterOnChild.JumpPage((int)UIScrollPos.CENTER, m_Grid, m_ListBase.panel);
		}

		// didEnd runs synchronously, before the coroutine's single yield.
		if(didEnd != null){
			didEnd();
		}
		yield return 0;
	}

	/// <summary>
	/// 表示変更.
	/// </summary>
	private void LateUpdateDisplay(bool isUpdatePage)
	{
		m_CenterOnChild.onFinished = UpdatePageDisplay;

		// Selections are cleared only when the page number changed.
		if(isUpdatePage){
			ResetSelected();
		}

		// During the tutorial, the first move past LEFT locks dragging and ends the tutorial step.
		if(!TutorialMng.Inst.IsEnd && m_Page.Current > (int)UIScrollPos.LEFT){
			// チュートリアル時、一度でも中心に移動した場合はドラッグの禁止.
			SetEnabledDrag(false);
			if(_DidTutorialEnd != null){
				_DidTutorialEnd();
			}
		}

		if(m_DidScrollEnd != null){
			m_DidScrollEnd(m_Page.Current);
		}
	}

	/// <summary>
	/// スクロール方向.
	/// </summary>
	private int GetScrollDirection()
	{
		// In the tutorial the direction is never negative, so the page can only move forward from
		// LEFT.
		if(!TutorialMng.Inst.IsEnd){
			return Mathf.Abs(m_CenterOnChild.LastViewPage);
		}
		return m_CenterOnChild.LastViewPage - 1;
	}

	/// <summary>
	/// カードを押したときの挙動.
	/// </summary>
	/// <param name="cardNo">カードNO.</param>
	private void OnPressCard(int cardNo)
	{
		// Ignores presses while the panel is being dragged, so a drag that starts on a card does
		// not select it.
		if(m_ListBase.isDragging()){return;}
		if(m_DidPressCard != null){
			m_DidPressCard(cardNo);
		}
	}

	private struct PageInfo
	{
		public int Current;
		public int Max;
	}
}
