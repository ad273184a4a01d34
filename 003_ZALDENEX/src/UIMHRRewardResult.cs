/*
 * Builds and reveals the multiplayer reward cards. setRewardImageLoad creates items in four grids
 * (leader basic, leader clear, all-survive and drop) from the result info, keeping one list of
 * data-bearing items per grid in m_arrAllRewardItem in that order. The drop grid is padded to at
 * least 20 slots with empty items, which are never stored. setRewardView starts the slide-in and
 * styles the frames for leader or member. Each cardOpen call then opens the next card in every
 * list at once, and setCardOpenSkip or rewardCardOpenScheduleUpdate repeat it until nothing is
 * left, then set the drop scroll bar.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMHRRewardResult : UIMHRBase {
	
	/// <summary>
	/// Values index m_arrAllRewardItem in grid order, so eFirstClear (3) picks the list built for
	/// m_GridDrop.
	/// </summary>
	private enum EMultiResultRewardType {
		eLeaderMain = 0,
		eLeaderComplete,
		eAllComplete,
		eFirstClear,
		eAllDrop,
		eEnd,
	}
	#region Fields
	
	//カードオープン用コンテンツ(必ずこれ経由で追加していくこと。単独のAddChildはしない)
	[SerializeField]
	private UIGrid m_GridHostBasic = null;//基本報酬player
	[SerializeField]
	private UIGrid m_GridHostSuccess = null;//討伐成功報酬player
	[SerializeField]
	private UIGrid m_GridAllSuccess = null;//全員生存報酬
	[SerializeField]
	private UIGrid m_GridDrop = null;//ドロップ報酬
	
	//フレームスプライト用孫コンテンツ
	[SerializeField]
	private GameObject m_SpriteBaseRewardLeader;
	[SerializeField]
	private GameObject m_SpriteBaseClearRewardLeader;
	[SerializeField]
	private GameObject m_SpriteBaseRewardMember;
	[SerializeField]
	private GameObject m_SpriteBaseClearRewardMember;
	[SerializeField]
	private GameObject m_SpriteLeaderOnly;
	[SerializeField]
	private UISprite[] m_ArrSpriteBaseRewardTint;		//色が変わるフレームスプライトの配列
	
	[SerializeField]
	private UIScrollBar m_ScrollDrop = null;

	[SerializeField]
	TweenPosition m_TwnRewardView = null;
	
	private List<List<UIMHRRewardItemParts>> m_arrAllRewardItem = new List<List<UIMHRRewardItemParts>>();
	/// <summary>
	/// Column index for the next cardOpen call, shared by all four lists and advanced only when a
	/// card opened.
	/// </summary>
	private int m_CardOpenCount;
	#endregion
	
	#region Methods

	
	#region MonoBehaviour functions
	private void Start() {
		m_TwnRewardView.enabled = false;
	}
	#endregion
	
	public void setRewardImageLoad() {
		var resultInfo = GameMng.Inst.MultiPlayInfo.ResultInfo;
		
		m_ScrollDrop.enabled = false;
		
		UIGrid[] pUiGorups = {m_GridHostBasic, m_GridHostSuccess, m_GridAllSuccess, m_GridDrop};
		
		// The drop entry is the larger of the drop count and 20: 12 drops give 20 slots, 27 drops
		// give 27.
		int[] nMaxCreateContents = {
			resultInfo.Reward[(int)MultiPlayInfo.EMultiPacketRewardType.Prev].Count,
			resultInfo.Reward[(int)MultiPlayInfo.EMultiPacketRewardType.Complete].Count,
			resultInfo.Reward[(int)MultiPlayInfo.EMultiPacketRewardType.Mutual].Count,
			(resultInfo.Reward[(int)MultiPlayInfo.EMultiPacketRewardType.Drop].Count > 20) ? resultInfo.Reward[(int)MultiPlayInfo.EMultiPacketRewardType.Drop].Count : 20,
		};
		
		int[] nMultiPacketRewardType = {(int)MultiPlayInfo.EMultiPacketRewardType.Prev, (int)MultiPlayInfo.EMultiPacketRewardType.Complete, (int)MultiPlayInfo.EMultiPacketRewardType.Mutual, (int)MultiPlayInfo.EMultiPacketRewardType.Drop};
		
		//item生成ループ
		for (int i = 0; i < pUiGorups.Length; ++i) {
			bool bScroll = false;
			UIDraggablePanel uiDr = null;
			
			//生成したitemのステータスを参照で保持する
			List<UIMHRRewardItemParts> RewardItemParts = new List<UIMHRRewardItemParts>();
			
			//親にドラッグパネルがあるかどうかの判定
			if((uiDr = pUiGorups[i].GetComponentInParent<UIDraggablePanel>()) != null)
			{
				bScroll = true;
			}
			
			for (int j = 0; j < nMaxCreateContents[i]; ++j) {
				UIMHRRewardItemParts item;
				bool bDataSet = false;
				
				//データが無いもしくは、最後の欄
				if (i == pUiGorups.Length - 1 && j >= resultInfo.Reward[(int)MultiPlayInfo.EMultiPacketRewardType.Drop].Count) {
					item = UIMHRRewardItemParts.Open(UIMHRRewardItemParts.ERewardItemPtn.None, 0,0,0, (MultiPlayInfo.EMultiPacketRewardType)nMultiPacketRewardType[i],j);
				}
				else if (i == pUiGorups.Length - 1) {//ドロップ報酬parts専門の生成クラス(枠を二色に分ける)
					// Drop items take their frame pattern from the reward's Rarity and get the
					// slot j % 5, its position within a row of five.
					item = UIMHRRewardItemParts.Open((UIMHRRewardItemParts.ERewardItemPtn)resultInfo.Reward[nMultiPacketRewardType[i]][j].Rarity,
						resultInfo.Reward[nMultiPacketRewardType[i]][j].Type,
						resultInfo.Reward[nMultiPacketRewardType[i]][j].TemplateId,
						resultInfo.Reward[nMultiPacketRewardType[i]][j].Value, (MultiPlayInfo.EMultiPacketRewardType)nMultiPacketRewardType[i], (j % 5));
					bDataSet = true;
				}
				else {//それ以外の報酬
					item = UIMHRRewardItemParts.Open(UIMHRRewardItemParts.ERewardItemPtn.Item,
						resultInfo.Reward[nMultiPacketRewardType[i]][j].Type,
						resultInfo.Reward[nMultiPacketRewardType[i]][j].TemplateId,
						resultInfo.Reward[nMultiPacketRewardType[i]][j].Value, (MultiPlayInfo.EMultiPacketRewardType)nMultiPacketRewardType[i], j);
					bDataSet = true;
				}
				
				
				item.transform.parent = pUiGorups[i].transform;
				item.transform.localPosition = Vector3.zero;
				// Every item is scaled to 73, whatever grid it goes into.
				item.transform.localScale = new Vector3(73.0f, 73.0f, 1);
				item.name = "Item_Dummy"+ j;
				
				if(bScroll == true)
				{
					//スクロール機能を保つためにドラッグパネルに追加されるコンポーネント
					item.transform.gameObject.AddComponent<UIDragPanelContents>();
				}
				
				if(bDataSet == true)
				{//ステータス保持
					RewardItemParts.Add (item);
				}
			}
			
			if(bScroll == true)
			{
				//生成直後にリポジションすると聞かないので
				uiDr.repositionClipping = true;
			}
			
			// Each grid is repositioned once, after all of its items are added.
			pUiGorups[i].Reposition();
			
			//ステータス保持用の配列に格納
			m_arrAllRewardItem.Add(RewardItemParts);
		}
		
		if(resultInfo.Reward[(int)MultiPlayInfo.EMultiPacketRewardType.Drop].Count < 20)
		{
			// With fewer than 20 drops, the drop panel's dragging is switched off, found through
			// the first stored drop item; an empty drop list leaves it unchanged.
			if(m_arrAllRewardItem[(int)EMultiResultRewardType.eFirstClear].Count != 0)
			{
				m_arrAllRewardItem[ (int)EMultiResultRewardType.eFirstClear].ToArray()[0].GetComponentInParent<UIDraggablePanel>().enabled = false;
			}
		}
	}
	
	//報酬獲得画面に飛ばすアニメーションを行う
	public void setRewardView() {
		m_TwnRewardView.enabled = true;
		
		var myplayerid = GameMng.Inst.PlayerInfo.PlayerID;
		var leaderplayerid = GameMng.Inst.MultiPlayInfo.PlayData.LeaderPlayerID;
		
		// The leader hides the leader-only marker and the member frames; a member hides the leader
		// frames and greys the tint sprites to half brightness.
		if(myplayerid == leaderplayerid)
		{
			m_SpriteLeaderOnly.SetActive (false);
			
			//フレームスプライト
			m_SpriteBaseRewardMember.SetActive (false);
			m_SpriteBaseClearRewardMember.SetActive (false);
		}
		else
		{
			//フレームスプライト
			m_SpriteBaseRewardLeader.SetActive (false);
			m_SpriteBaseClearRewardLeader.SetActive (false);
			
			//同じ配列に入っているスプライトを灰色化させる
			foreach(UISprite Sprites in m_ArrSpriteBaseRewardTint)
			{
				Sprites.color = new Color(0.5f, 0.5f, 0.5f);
			}
		}
	}
	
	//スキップする場合は一気にアニメーション完了
	public void skipMoveRewardViewAnimation ()
	{
		// A zero-length tween to the target position jumps the view straight to the end of its
		// slide.
		TweenPosition.Begin (m_TwnRewardView.gameObject, 0, m_TwnRewardView.to);
	}
	//カードオープン(現在開けられるアイテムを開き、開けるアイテムが残っているかはboolで返す)
	public bool cardOpen(bool bSkipAnimation) {
		bool bOpenSucceed = false;
		
		//item配列は勝利報酬、クリア報酬、全員生存報酬、ドロップ報酬
		foreach(List<UIMHRRewardItemParts> item in m_arrAllRewardItem) {
			//現在のアイテム数よりステータスが保持している数の方が大きかったら
			if(item.Count > m_CardOpenCount) {
				//現在必要なカードを開かせる
				item[m_CardOpenCount].ItemOpen(bSkipAnimation);
				bOpenSucceed = true;

				//20捲るまでスクロールパネルが有効になっていないので、
				//そのままスクロールのvalueを動かすと止まったままになる(ドラッグパネルが設置されている場合のみ)
				if(item[m_CardOpenCount].GetComponentInParent<UIDraggablePanel>() != null) {

					//21枚目以降からドロップ報酬が出る場合
					if(m_CardOpenCount + 1 >= 20 && (item.Count - 20) != 0) {
						if(m_CardOpenCount % 5 == 4) {

							int fMovePoint;

							//現在の配備状態で21枚目を開けたら
							if(m_CardOpenCount == 20){
								fMovePoint = 1;
							} else {
								fMovePoint = (((m_CardOpenCount + 1) - 20) / 5) + 1;
							}
							m_ScrollDrop.scrollValue = ( (1.0f / ((item.Count - 20) / 5.0f)) * fMovePoint );
						}
					}
				}
			}
		}
		
		//開けるカードが無かった場合はfalse
		if(bOpenSucceed == true) {
			//開くアイテムを更新する
			++m_CardOpenCount;
			SoundMng.Inst.SE.Play(SoundDefine.SE.SND5003);
		}
		return bOpenSucceed;
	}
	
	public void setCardOpenSkip() {
		while(true) {
			// Opening with bSkipAnimation true in a loop reveals every remaining card in one
			// frame.
			if(cardOpen(true) == false) {
				break;
			}
		}
		
		//スクロールパネルを有効にさせるか無効にさせるかの判定
		checkScrollBarEnableChange();
	}
	
	public void checkScrollBarEnableChange() {
		// The bar turns on only when there are 20 or more drops, and then resets to the top.
		if(GameMng.Inst.MultiPlayInfo.ResultInfo.Reward[(int)MultiPlayInfo.EMultiPacketRewardType.Drop].Count < 20) {
			m_ScrollDrop.enabled = false;
		}
		else {
			m_ScrollDrop.enabled = true;
			m_ScrollDrop.scrollValue = 0.0f;
		}
	}
	
	public bool rewardCardOpenScheduleUpdate() {
		// One column opens per call; the scroll bar is updated only on the call that finds nothing
		// left to open.
		if(cardOpen(false)) {
			return true;
		}
		else {
			//スクロールパネルを有効にさせるか無効にさせるかの判定
			checkScrollBarEnableChange();
			return false;
		}
	}
	
	#endregion
}
