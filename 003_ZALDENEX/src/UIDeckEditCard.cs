/*
 * Drives the single-slot card edit panel of the deck screen: SetDeckData builds a model for one
 * deck slot, then PlayTransition opens or closes a card scroll list and a status panel around it.
 * While open, scrolling refreshes the status panel and the equip view for the focused card, and
 * selecting a card writes it into the slot and reports the deck. The equip button reports a new
 * one-card deck in equip mode. m_Scroll, m_UIScroll and m_UIStatus exist only after a move-in, so
 * SetDisplay, UpdateEquip and the scroll handlers need SetDeckData and PlayTransition(eUp) to have
 * run first.
 */
using System;
using UnityEngine;

public class UIDeckEditCard : MonoBehaviour {
	/// <summary>
	/// Equip view for the focused card; its button is wired to OnEditEquip in Init.
	/// </summary>
	[SerializeField] private UIDeckEquipView _DeckEquipView;

	/// <summary>
	/// Set true only when the move-in ends and false when a move-out starts; while false, Update
	/// leaves the equip icon alone.
	/// </summary>
	private bool m_IsDisplayButton = false;
	private UIDeckEditCardModel m_Model;
	private MUIStatus m_UIStatus;
	private UICardScroll m_UIScroll;
	private AJUICardScroll m_Scroll;
	/// <summary>
	/// Stored by PlayTransition and called when the scroll's DidEnd fires, for either direction.
	/// </summary>
	private System.Action m_DidEndTransition;
	private System.Action<DeckInfo> m_DidSelectCard;
	private System.Action<int, DeckInfo, UIDeckTop.EEditMode> m_DidEquipClick;

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="didSelectCard">選択したとき.</param>
	/// <param name="didEquipClick">装備を押したとき.</param>
	public void Init(System.Action<DeckInfo> didSelectCard, System.Action<int, DeckInfo, UIDeckTop.EEditMode> didEquipClick) {
		this.m_DidSelectCard = didSelectCard;
		this.m_DidEquipClick = didEquipClick;

		// The equip view reports its button press through OnEditEquip, which needs a model and an
		// open scroll to act.
		this._DeckEquipView.Init(this.OnEditEquip);
	}

	// 廃棄
	public void Dispose() {
		// Callbacks are cleared first so nothing is reported to the owner while the parts below
		// are torn down.
		this.m_DidEndTransition = null;
		this.m_DidSelectCard = null;
		this.m_DidEquipClick = null;

		// Disposing the model also disposes the DeckInfo given to SetDeckData, so that deck is
		// handed over to this panel.
		if(this.m_Model != null) {
			this.m_Model.Dispose();
			this.m_Model = null;
		}
		if(this._DeckEquipView != null) {
			this._DeckEquipView.Dispose();
			this._DeckEquipView = null;
		}
		if(this.m_UIStatus != null) {
			this.m_UIStatus.Dispose();
			this.m_UIStatus = null;
		}
		if(this.m_UIScroll != null) {
			this.m_UIScroll.Dispose();
			this.m_UIScroll = null;
		}
		if(this.m_Scroll != null) {
			this.m_Scroll.Dispose();
			this.m_Scroll = null;
		}
	}

	/// <summary>
	/// カードNoをセット.
	/// </summary>
	/// <param name="cardNo">カードNo.</param>
	/// <param name="selectDeck">選択しているデッキ.</param>
	public void SetDeckData(int cardNo, DeckInfo selectDeck) {
		// Only stores the slot and deck; nothing is shown until PlayTransition(eUp) opens the
		// scroll from this model.
		this.m_Model = new UIDeckEditCardModel(cardNo, selectDeck);
	}

	/// <summary>
	/// トランジション開始.
	/// </summary>
	/// <param name="dir">遷移移動方向.</param>
	/// <param name="didEnd">トランジションが終わった時のコールバック.</param>
	public void PlayTransition(EMoveDir dir, Action didEnd) {
		this.m_DidEndTransition = didEnd;
		// eUp opens the scroll and status panel; any other value closes them.
		if(dir == EMoveDir.eUp) {
			this.SetMoveIn();
		} else {
			this.SetMoveOut();
		}
	}

	/// <summary>
	/// 表示.
	/// </summary>
	/// <param name="bDisplay">Enabled.</param>
	public void SetDisplay(bool bDisplay) {
		// Needs a completed SetMoveIn, since m_UIStatus and m_UIScroll are null before it.
		this.gameObject.SetActive(bDisplay);
		this.m_UIStatus.gameObject.SetActive(bDisplay);
		this.m_UIScroll.SetDisp(bDisplay);
	}

	public void UpdateEquip(UIAtlas loadedAtlas) {
		// The focused card is looked up by the scroll's focus ID, so this works only while the
		// scroll is open; m_Scroll is nulled at move-out.
		CardInfo card = this.m_Model.GetCardInfo(this.m_Scroll.getFocusUid());
		this._DeckEquipView.UpdateIconInfo(card, loadedAtlas);
	}

	/// <summary>
	/// 編集カードインデックス取得.
	/// 00～）.
	/// </summary>
	/// <returns>The card no.</returns>
	public int GetCardNo() {
		// Turns the zero-based slot into a one-based number, e.g. CardNo 0 gives 1; without a
		// model the result is -1.
		return this.m_Model != null ? this.m_Model.CardNo + 1 : -1;
	}

	/// <summary>
	/// 更新.
	/// </summary>
	private void Update() {
        if(this.m_IsDisplayButton == false || this.m_Scroll == null) {
            return;
        }

		// The equip icon shows only while the scroll reports it is idle, so it hides during
		// scrolling.
		this._DeckEquipView.SetIconActive(this.m_Scroll.IsIdlingScrollwithCheckScall);
	}

	private void SetMoveIn() {
        // 編集カードが認識できない場合
        if(this.m_Model == null) {
            return;
        }
        
		// The scroll opens focused on the unique ID of the card now in the slot, or -1 when the
		// slot is empty or the card is not found.
		this.m_UIScroll = UICardScroll.Open(this.m_Model.GetForusCardIndex(), PlayerDeckInfo.EDeckType.eField);
		this.m_UIScroll.In();
		this.m_UIScroll.DidSelect = this.OnSelectCard;
		// m_Scroll must be taken from the opened scroll before getFocusUid feeds the status panel
		// below.
		this.m_Scroll = this.m_UIScroll.getAJUICardScroll();
		this.m_Scroll.DidUpdate += this.OnUpdateScroll;
		this.m_Scroll.resetScrollBar();
		this.m_UIStatus = MUIStatus.OpenL(false, true);
		this.m_UIStatus.SetDataL(new MergeCardInfo(this.m_Model.GetCardInfo(this.m_Scroll.getFocusUid())));
		this.m_UIScroll.DidEnd = this.OnEndMoveIn;
	}

	private void SetMoveOut() {
        // Needs a prior move-in. The scroll reference is dropped at once so Update stops driving
        // the equip icon during the close animation.
        this.m_Scroll.cardScrollSkip = true;
        this.m_Scroll = null;

        this._DeckEquipView.SetIconActive(false);
        this._DeckEquipView.SetEquippedTextActive(false);

        // Transition終了までボタン押下不可
        this.m_IsDisplayButton = false;

		this.m_UIScroll.Out();
        this.m_UIScroll.DidEnd = this.OnEndMoveOut;
	}

	/// <summary>
	/// Called by the scroll's DidUpdate with the card now in focus, keeping the status panel and
	/// equip icon in step with scrolling.
	/// </summary>
	private void OnUpdateScroll(CardInfo focusCardInfo) {
		this.m_UIStatus.SetDataL(new MergeCardInfo(focusCardInfo));
		this._DeckEquipView.UpdateIconInfo(focusCardInfo);
	}

	private void OnEndMoveIn() {
		CardInfo card = this.m_Model.GetCardInfo(this.m_Scroll.getFocusUid());
		this._DeckEquipView.UpdateIconInfo(card);

        // Transition終了後にボタンの表示
        this._DeckEquipView.SetEquippedTextActive(true);
        // DidEnd is cleared so this runs once per opening; m_IsDisplayButton then lets Update
        // manage the equip icon.
        this.m_UIScroll.DidEnd = null;
        this.m_IsDisplayButton = true;

        // Transition終了をEdit画面に通知
        if(this.m_DidEndTransition != null) {
            this.m_DidEndTransition();
        }
	}

	private void OnEndMoveOut() {
        this.m_UIScroll.DidEnd = null;
        // Closes the scroll list and the status panel before telling the owner the transition is
        // over.
        UICardScroll.Close();

        this.m_UIStatus.Dispose();

        // Transition終了をEdit画面に通知
        if(this.m_DidEndTransition != null) {
            this.m_DidEndTransition();
        }
	}

	/// <summary>
	/// スクロールで選択した時.
	/// パネル自体の切り替えはボタン発動.
	/// </summary>
	/// <param name="cardIndex">Card index.</param>
	private void OnSelectCard(int cardIndex) {
		// The scroll passes an ID, which GetCardIdxById turns into an inventory index before it is
		// written into slot CardNo.
		if(this.m_Model != null && this.m_DidSelectCard != null) {
			this.m_Model.UpdateDeck(GameMng.Inst.PlayerInfo.Card.GetCardIdxById(cardIndex));
			this.m_DidSelectCard(this.m_Model.Deck);
		}
	}

	/// <summary>
	/// 装備を押したとき.
	/// </summary>
	private void OnEditEquip() {
		if(this.m_Model == null || this.m_Model.CardNo < 0) {
			return;
		}

		if(this.m_DidEquipClick != null) {
			// The focused card is wrapped in a new one-card deck, so the listener gets slot 0 of
			// that deck, not the slot being edited.
			DeckInfo svTempDeck = DeckInfo.NewData(new int[] { GameMng.Inst.PlayerInfo.Card.GetCardIdxById(this.m_Scroll.getFocusUid()) });
			this.m_DidEquipClick(0, svTempDeck, UIDeckTop.EEditMode.eEquip);
		}
	}

	/// <summary>
	/// 上下移動.
	/// 上移動をすると消える、下移動をすると出現(上下なのはアニメーションで上下に動くから).
	/// </summary>
	public enum EMoveDir {
		eUp,
		eDown
	}

	// Model
	private class UIDeckEditCardModel {
		public UIDeckEditCardModel(int cardNo, DeckInfo selectDeck) {
			this.CardNo = cardNo;
			this.Deck = selectDeck;
		}

		//===============================================
		// プロパティ.
		//===============================================
		/// <summary>
		/// カード番号.
		/// 0～9.
		/// </summary>
		public int CardNo { get; private set; }

		/// <summary>
		/// デッキ№.
		/// 00～）.
		/// </summary>
		public int DeckIndex { get { return this.Deck.Index; } }

		/// <summary>
		/// デッキ.
		/// </summary>
		public DeckInfo Deck { get; private set; }
	
        /// <summary>
        /// 廃棄.
        /// </summary>
        public void Dispose() {
            this.Deck.Dispose();
            this.Deck = null;
        }

        // Property Method ==========================

		/// <summary>
		/// デッキの更新.
		/// </summary>
		/// <param name="cardIndex">Card index.</param>
		public void UpdateDeck(int cardIndex) {
			// Overwrites slot CardNo of the deck in place, so the change is seen through Deck.
			this.Deck.SetCard(this.CardNo, cardIndex);
		}

		/// <summary>
		/// カードの選択ポジションを取得.
		/// </summary>
		/// <returns>The forus card index.</returns>
		public int GetForusCardIndex() {
            // A negative entry marks an empty slot.
            if(this.Deck.CardIdx[this.CardNo] < 0) {
                return -1;
            }
			CardInfo selectCard = GameMng.Inst.PlayerInfo.Card.GetCardByIdx(this.Deck.CardIdx[this.CardNo]);
			return selectCard == null ? -1 : selectCard.UniqueCardID;
		}

		/// <summary>
		/// カードの情報取得.
		/// </summary>
		/// <returns>The card info.</returns>
		/// <param name="focusCardIndex">Focus card index.</param>
		public CardInfo GetCardInfo(int focusCardIndex) {
			// The argument is used as a card ID, since it goes to GetCardByID; callers pass the
			// scroll's focus ID.
			return GameMng.Inst.PlayerInfo.Card.GetCardByID(focusCardIndex);
		}

        /// <summary>
        /// Dump.
        /// </summary>
        private void Dump() {
            var result = "[" + this.GetType() + "]\n";
            result += "[Deck Index] => [" + this.Deck.Index + "]\n";
            result += "[Is Field] => [" + this.Deck.IsField + "]\n";
            result += "[Is Arena] => [" + this.Deck.IsArena + "]\n";
            result += "[Deck Name] => [" + this.Deck.DeckName + "]\n";

            for(int i = 0; i < this.Deck.DeckNum; ++i) {
                var card = this.Deck.GetCardByIdx(i);
                result += "[" + i.ToString("00") + "] => [Id : " + card.UniqueCardID + "], " + card.BaseCard.Name + "\n";
            }
        }
	}
}
