/*
 * Builds a scrollable reward list for a multiplayer operation and tracks whether that list is
 * being dragged. Open loads and instantiates the window prefab and calls Init. Init waits for an
 * item icon atlas to finish its own Init. Inside that callback it fills five reward categories
 * through setItems, lays out the grid and sets m_initEnd. setItems removes duplicates and orders
 * each category through sortItem, then splits it into rows of a fixed capacity, each row a new
 * List_Reward instance. Update does nothing until m_initEnd is set, then compares the panel's
 * vertical position frame to frame. Dispose runs the close callback once and destroys the window.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using ZALDENEX.Net;

public class MultiHuntRewardWindow : MonoBehaviour
{
	[SerializeField] private UIGrid					m_UIGridRewardWindow		= null;
	[SerializeField] private UIDraggablePanel		m_UIDraggablePanelRewardWindow	= null;
	
	/// <summary>
	/// Set only at the end of the atlas callback, so Update never compares panel positions before
	/// the rows exist and the panel has been reset.
	/// </summary>
	private bool				m_initEnd					= false;
	private System.Action		m_didClose					= null;
	/// <summary>
	/// Guards Dispose so the close callback and Destroy run at most once, even if onClose is
	/// triggered again.
	/// </summary>
	private bool				isClose;
	private GameObject			m_prefab					= null;
	private ItemIconAtlas		m_Atlas						= null;
	/// <summary>
	/// Number of row objects created so far across all categories, extra rows included; each row
	/// receives it as its index, and the final count becomes the grid's maxPerLine.
	/// </summary>
	private int					m_panelcount				= 0;
	/// <summary>
	/// Passed into each row's Init and replaced by what it returns; once it reaches the grid's
	/// cellHeight, an extra row is added and one cellHeight is subtracted.
	/// </summary>
	private float				m_ShiftCount				= 0.0f;
	private const float 		SCROLLSPAN					= 4.0f;				// スクロール判定を行うまでの閾値
	private bool				m_isScroll					= false;			// スクロール判定
	public bool IsScroll{
		get{
			return m_isScroll;
		}
	}
	/// <summary>
	/// Panel y from the previous frame; first taken when Init returns, then refreshed at the end of
	/// every Update once m_initEnd is set.
	/// </summary>
	private float				m_positionYBak				= 0.0f;				// 判定用座標
	
	// ウインドウ生成
	public static MultiHuntRewardWindow Open(System.Action didClose, MultiPlayOperationInfo info)
	{
		//ロード中表示の解除
		View_NowLoading.SharedInstance.ForceVisibleOff();
		GameObject prefab	= MCSceneAssets.Load("MultiHunt/Prepare/Parts/UIRewardInfo") as GameObject;
		GameObject obj		= GameObject.Instantiate(prefab) as GameObject;
		MultiHuntRewardWindow window	= obj.GetComponent<MultiHuntRewardWindow>();
		window.Init(didClose, info);
		return window;
	}
	
	// 初期化
	public void Init(System.Action didClose, MultiPlayOperationInfo info)
	{
		m_Atlas = new ItemIconAtlas();
		// Rows are built only inside this completion callback, after the atlas is initialised, and
		// each row receives m_Atlas; the counters are reset here so a repeated Init starts again
		// from row zero.
		m_Atlas.Init(()=>
		{
				m_didClose	= didClose;
				m_prefab	= MCSceneAssets.Load("MultiHunt/Prepare/Parts/List_Reward") as GameObject;
				m_panelcount = 0;
				m_ShiftCount = 0.0f;
				
				// 報酬データの作成
				// リーダーベーシック報酬
				setItems(0		, 0	, info.LeaderBasicRewardArray	, false			, m_Atlas );
				// リーダーボーナス報酬
				setItems(-1		, 1	, info.LeaderSuccessRewardArray	, false			, m_Atlas );
				// 通常ボーナス報酬
				setItems( 1		, -1, info.NormalSuccessRewardArray	, false			, m_Atlas );
				// 初回クリア報酬
				setItems( 2		, -1, info.FirstClearRewardArray	, info.Cleared	, m_Atlas );
				// 通常ドロップ報酬
				setItems( 3		, -1, info.NormalDropRewardArray	, false			, m_Atlas );
				
			
				//設定したステージ情報を表示
				this.gameObject.SetActive(true);
				m_UIDraggablePanelRewardWindow.ResetPosition();
				// maxPerLine equals the number of rows created, so no row wraps onto a second grid
				// line.
				m_UIGridRewardWindow.maxPerLine = m_panelcount;
				m_UIGridRewardWindow.sorted = true;
				m_UIGridRewardWindow.Reposition();
				m_initEnd = true;
		});
		m_positionYBak	= m_UIDraggablePanelRewardWindow.transform.localPosition.y;
	}
	
		// 更新処理
	private void Update()
	{
		if(m_initEnd==false){
			return;
		}
		
		// A move of 4 units or more since the previous frame counts as scrolling: y going from 100
		// to 103 leaves IsScroll false, while 100 to 105 sets it true.
		if(Math.Abs(m_positionYBak-m_UIDraggablePanelRewardWindow.transform.localPosition.y)<SCROLLSPAN){
			m_isScroll = false;
		}else{
			m_isScroll = true;
		}
		m_positionYBak	= m_UIDraggablePanelRewardWindow.transform.localPosition.y;
		
	}
	
	/// <summary>
	/// Creates the rows for one reward category. The title codes go only to the first row, and
	/// later rows get -1 for both. A null or empty array still yields one row with no items,
	/// because the loop always runs once and then stops on an empty chunk.
	/// </summary>
	private void setItems(int LargeTitleCode, int LittleTitleCode, 
	                      MultiPlayResultReward[] reward, bool cleared, ItemIconAtlas Atlas)
	{
		GameObject obj = null;
		MultiHuntListReward component = null;
		
		obj = GameObject.Instantiate(m_prefab) as GameObject;
		component = obj.GetComponent<MultiHuntListReward>();
		
		List<MultiPlayResultReward> tmpRewardList = new List<MultiPlayResultReward>();
		// Duplicates are removed using the default equality of MultiPlayResultReward before
		// ordering.
		if(reward!=null){
			for(int i=0; i<reward.Length; i++) {
				tmpRewardList.Add(reward[i]);
			}
			// 重複を除外する
			tmpRewardList = tmpRewardList.Distinct().ToList();
			// ソートを行う
			tmpRewardList = sortItem(tmpRewardList);
		}
		// Each pass fills one row with up to component.ItemNum rewards taken from the front of the
		// ordered list; with ItemNum 5 and 7 rewards, the first row gets 5 and the second gets 2.
		while(true) {
			List<MultiPlayResultReward> tmpRewardList2 = new List<MultiPlayResultReward>();
			for(int j = 0; j < component.ItemNum; j++) {
				//報酬が残っていなければ抜ける
				if (tmpRewardList.Count == 0) {
					break;
				}
				MultiPlayResultReward resultReward = tmpRewardList[0];
				tmpRewardList2.Add(resultReward);
				//將已經放入下一輪panel的報酬從總體報酬列表中刪除
				tmpRewardList.Remove(resultReward);
				if (tmpRewardList.Count == 0) {
					break;
				}
			}
			// Row Init returns the updated shift value, which is stored before the extra-row check
			// below uses it.
			m_ShiftCount = component.Init(m_panelcount, m_ShiftCount, m_UIGridRewardWindow.gameObject, 
			                           LargeTitleCode, LittleTitleCode, tmpRewardList2.ToArray(), cleared, Atlas, this);
			m_panelcount++;
			
			// The extra row is built with the short Init overload, holds no rewards and is counted
			// in m_panelcount like any other row.
			if(m_ShiftCount >= m_UIGridRewardWindow.cellHeight){
				obj = GameObject.Instantiate(m_prefab) as GameObject;
				component = obj.GetComponent<MultiHuntListReward>();
				component.Init(m_panelcount, m_UIGridRewardWindow.gameObject);
				m_panelcount++;
				m_ShiftCount -= m_UIGridRewardWindow.cellHeight;
			}
			
			// Stopping on an empty chunk also ends the loop when ItemNum is 0, which would
			// otherwise repeat with no progress.
			if (tmpRewardList.Count == 0 || tmpRewardList2.Count == 0) {
				break;
			}
			
			// The next row is created before the next pass, so the top of the loop always works on
			// a fresh component.
			obj = GameObject.Instantiate(m_prefab) as GameObject;
			component = obj.GetComponent<MultiHuntListReward>();
			LargeTitleCode = -1;
			LittleTitleCode = -1;
		}
	}
	
	/// <summary>
	/// Returns a new list ordered by reward category; rewards whose Type, or whose item-list type
	/// for Type 2, matches none of the filters below are left out.
	/// </summary>
	private List<MultiPlayResultReward> sortItem(List<MultiPlayResultReward> rewardListOrigin)
	{
		// Base order for groups that are not re-sorted later is TemplateId descending, then Value
		// descending; FindAll keeps it, so TemplateIds 3, 9, 5 come out as 9, 5, 3.
		rewardListOrigin.Sort((x, y) => {
			if(x.TemplateId == y.TemplateId) {
				if(x.Value == y.Value) {
					return 0;
				} else {
					return (x.Value > y.Value) ? -1 : 1;
				}
			} else {
				return (x.TemplateId > y.TemplateId) ? -1 : 1;
			}
		});
		
		List<MultiPlayResultReward> newRewardList = new List<MultiPlayResultReward>();
		
		// タイプ１（モンスターカード）
		newRewardList.Clear();
		List<MultiPlayResultReward> tmpRewardList = new List<MultiPlayResultReward>(rewardListOrigin.FindAll(item => item.Type == 1));
		// Cards are ordered by special, rarity, rarity_plus, reward Value and TemplateId, each
		// descending, with the card data looked up on every comparison.
		tmpRewardList.Sort((x, y) => {
			Tm_card_list xCard = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardList(x.TemplateId, true);
			Tm_card_list yCard = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardList(y.TemplateId, true);
			
			if(xCard.special == yCard.special) {
				if(xCard.rarity == yCard.rarity) {
					if(xCard.rarity_plus == yCard.rarity_plus) {
						if(x.Value == y.Value) {
							if(x.TemplateId == y.TemplateId) {
								return 0;
							}
							return (x.TemplateId > y.TemplateId) ? -1 : 1;
						} else {
							return (x.Value > y.Value) ? -1 : 1;
						}
					}
					return (xCard.rarity_plus > yCard.rarity_plus) ? -1 : 1;
				}
				return (xCard.rarity > yCard.rarity) ? -1 : 1;
			}
			return (xCard.special > yCard.special) ? -1 : 1;
		});
		newRewardList.AddRange(tmpRewardList);
		// タイプ１２（モンスターキャンディ）
		newRewardList.AddRange(rewardListOrigin.FindAll(item => item.Type == 12));
		
		// タイプ２（アイテム）
		// 阿麿スキル書
		List<MultiPlayResultReward>	newRewardListTemp = new List<MultiPlayResultReward>(rewardListOrigin.FindAll(item => item.Type == 2));
		// Type 2 rewards are grouped by item-list type in the order 10, 9, 0, 11, 8, each group
		// keeping the base order.
		newRewardList.AddRange(newRewardListTemp.FindAll(item => ZALDENEXApp.SharedInstance.ParamManager.GetTmItemList(item.TemplateId).type == 10));
		// 武器スキル書
		newRewardList.AddRange(newRewardListTemp.FindAll(item => ZALDENEXApp.SharedInstance.ParamManager.GetTmItemList(item.TemplateId).type == 9));
		// 混式
		newRewardList.AddRange(newRewardListTemp.FindAll(item => ZALDENEXApp.SharedInstance.ParamManager.GetTmItemList(item.TemplateId).type == 0));
		// 宝箱
		newRewardList.AddRange(newRewardListTemp.FindAll(item => ZALDENEXApp.SharedInstance.ParamManager.GetTmItemList(item.TemplateId).type == 11));
		// 召喚券
		newRewardList.AddRange(newRewardListTemp.FindAll(item => ZALDENEXApp.SharedInstance.ParamManager.GetTmItemList(item.TemplateId).type == 8));
		
		// タイプ５（アイテム）
		newRewardList.AddRange(rewardListOrigin.FindAll(item => item.Type == 5));
		// タイプ４（ヌンチャク）
		newRewardList.AddRange(rewardListOrigin.FindAll(item => item.Type == 4));
		// タイプ６（コンプリートポイント）
		newRewardList.AddRange(rewardListOrigin.FindAll(item => item.Type == 6));
		// タイプ１１（宝箱）
		newRewardList.AddRange(rewardListOrigin.FindAll(item => item.Type == 11));
		// タイプ８（召喚券）
		newRewardList.AddRange(rewardListOrigin.FindAll(item => item.Type == 8));
		
		//タイプ２でタイプ　１，２，３，４，５，６のアイテムを数量順に並び変える
		List<MultiPlayResultReward>	newRewardListTemp2 = new List<MultiPlayResultReward>(newRewardListTemp.FindAll(
			item => ZALDENEXApp.SharedInstance.ParamManager.GetTmItemList(item.TemplateId).type >= 1
			&& ZALDENEXApp.SharedInstance.ParamManager.GetTmItemList(item.TemplateId).type <= 6
		));
		// Item-list types 1 to 6 are ordered by item value descending, then item type ascending,
		// then item_template_id and reward Value descending, and are placed just before Type 3.
		newRewardListTemp2.Sort((x, y) => {
			Tm_item_list xItem = ZALDENEXApp.SharedInstance.ParamManager.GetTmItemList(x.TemplateId);
			Tm_item_list yItem = ZALDENEXApp.SharedInstance.ParamManager.GetTmItemList(y.TemplateId);
			
			if(xItem.value == yItem.value) {
				if(xItem.type == yItem.type) {
					if(xItem.item_template_id == yItem.item_template_id) {
						if(x.Value == y.Value) {
							return 0;
						}
						return (x.Value > y.Value) ? -1 : 1;
					}
					return (xItem.item_template_id > yItem.item_template_id) ? -1 : 1;
				}
				else
				{
					return (xItem.type < yItem.type) ? -1 : 1;
				}
			}
			return (xItem.value > yItem.value) ? -1 : 1;
		});
		
		newRewardList.AddRange(newRewardListTemp2);
		
		// タイプ３（バトルポイント）
		newRewardList.AddRange(rewardListOrigin.FindAll(item => item.Type == 3));
		
		return newRewardList;
	}
	
	// ウインドウを消す
	public void Dispose()
	{
		// Only the first call proceeds; the callback field is cleared after it runs so it cannot
		// fire again.
		if (isClose)
		{
			return;
		}
		isClose	= true;
		if (m_didClose!=null) {
			m_didClose();
		}
		m_didClose	= null;
		GameObject.Destroy(this.gameObject);
	}
	
	public void onClose(){
		Dispose();
	}
	
	private void OnDestroy()
	{
	}
}
