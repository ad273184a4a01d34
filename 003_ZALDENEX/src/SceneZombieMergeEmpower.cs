/*
 * Runs the card screen that has a merge mode and a sell mode, taking the mode and sub-mode left in
 * GameMng.Inst.ZombieMergeInfo by the previous scene. Start builds the card scroll, the card deck
 * and the UI, then picks the first step: usually eStartMode, or eMerge/eResult when coming back
 * from the result scene. Update calls one handler per frame according to m_Step. Button, fade-end
 * and network callbacks mostly set m_Step, m_SubStep and m_SubMode, and the next Update does the
 * work. Merge, re-death and sell data go into ZombieMergeInfo before the scene moves on to the
 * result screen or back to the zombie select scene.
 */
using UnityEngine;
using System;
using System.Collections;

// とくせい強化シーン
public class SceneZombieMergeEmpower : SceneBase
{
	/// <summary>
	/// Assigned in the inspector. Every screen change goes through it: SetScene, SetInformation,
	/// the outline, status, sacrifice and cocktail parts, and the tutorial.
	/// </summary>
	[SerializeField]
	private ZMEUIMng m_UIMng = null;

	/// <summary>
	/// Moved to z -200 while the re-death tutorial is open, and moved down to y -2000 before the
	/// re-death confirm dialog and the re-death material screen.
	/// </summary>
	[SerializeField]
	private GameObject m_TutorialObject;

	/// <summary>
	/// Holds the card list, the focus index, the selection list and the merge base. The scroll
	/// reaches it through GetMergeCardDeck and the selection callbacks.
	/// </summary>
	private MergeCardDeck m_MergeCardDeck = new MergeCardDeck();
	/// <summary>
	/// Replaced in Start and, during the tutorial, in eBaseSelect. Its Card array feeds the deck
	/// and its Result length is the card count given to UIMng.Init.
	/// </summary>
	private CardSort m_Sort;
	/// <summary>
	/// Set by onCocktailSend or onCocktailAbiSend before eUseEmpower reads its RiseVal and Status,
	/// so that sub-step needs one of those calls to run first.
	/// </summary>
	private CocktailInfo m_Cocktail;

	/// <summary>
	/// Dialog helper used only when an ability item would go past the ability limit: it picks the
	/// slot to replace and shows the learn or cancel message.
	/// </summary>
	private ZMEUIAbilitySelect m_AbilitySelect = new ZMEUIAbilitySelect();


	/// <summary>
	/// Copied from ZombieMergeInfo at the end of Start. The only later write is eMerge, made when
	/// backing out of the merge result.
	/// </summary>
	private ZombieMergeDefine.EMode m_Mode;
	/// <summary>
	/// Starts at eReturn, which marks the top screen. BtnReturn_OnClick calls End only in this
	/// value, and Idle shows the card buttons only in this value in merge mode.
	/// </summary>
	private ZombieMergeDefine.ESubMode m_SubMode = ZombieMergeDefine.ESubMode.eReturn;
	/// <summary>
	/// Selects the handler that Update calls. Its default, eStartMode, is also the step when Start
	/// matches no mode branch.
	/// </summary>
	private EStep m_Step;

	/// <summary>
	/// The scroll window opened in Start. SetDisp and setNoDispGear are called on it.
	/// </summary>
	private UICardScroll m_ScrollUnite;
	/// <summary>
	/// The scroll's AJUICardScroll. It owns the focus uid, sorting, source cards and the sort
	/// button state.
	/// </summary>
	private AJUICardScroll m_AJUICardScroll;
	/// <summary>
	/// Holds an ESubStepMerge or an ESubStepSell value as an int, read according to m_Step. For
	/// example, 2 means eUseEmpower under eMerge and eExecSell under eSell.
	/// </summary>
	private int m_SubStep;
	/// <summary>
	/// Unique card id that ResetSortResult tries to put back into focus after re-sorting, unless it
	/// is called with a position reset.
	/// </summary>
	private int m_PosUniqueID;
	/// <summary>
	/// Read when a fade ends. True makes Fade call ChangeSubMode(true), false makes it call
	/// ChangeMode. The fade-in end handler clears it.
	/// </summary>
	private bool m_IsCngSubMode;
	/// <summary>
	/// When true, eBaseSelect keeps the current selection and sort. BtnMultiReSelect_OnClick sets
	/// it and BtnSacrificeMulti_OnClick clears it.
	/// </summary>
	private bool m_NoClear;
	/// <summary>
	/// Update returns at once until Start has finished its setup.
	/// </summary>
	private bool m_isInitEnd = false;

	/// <summary>
	/// Steps dispatched by Update. Each handler moves m_Step on, so its work normally runs for a
	/// single frame.
	/// </summary>
	private enum EStep
	{
		/// <summary>
		/// Builds the top screen for m_Mode through ChangeMode.
		/// </summary>
		eStartMode,
		eIdle,
		eTutorial,
		/// <summary>
		/// Waits for the fade-out to end, rebuilds the screen under it, then fades in.
		/// </summary>
		eFade,
		eMerge,
		eSell,
	}

	/// <summary>
	/// Actions that Merge runs once per request, chosen by m_SubStep when m_Step is eMerge.
	/// </summary>
	private enum ESubStepMerge
	{
		eBaseSelect,
		eEmpower,
		eUseEmpower,
		eSacrifice,
		eStartMerge,
		/// <summary>
		/// Merge does nothing for this value. It is set together with the switch to the result
		/// scene.
		/// </summary>
		eStartRedeath,
		eResult,
		eAbilityReset,
	}

	/// <summary>
	/// Actions that Sell runs when m_Step is eSell. After each one Sell returns to eIdle.
	/// </summary>
	private enum ESubStepSell
	{
		eShowTotal,
		eCancelSell,
		eExecSell,
	}

	public ZMEUIMng UIMng
	{
		get
		{
			return this.m_UIMng;
		}
	}

	/// <summary>
	/// Unity start-up. Opens the scroll, prepares the deck and UI for tutorial, merge or sell,
	/// copies the mode into fields, hooks the Android back button, then sets m_isInitEnd and starts
	/// the fade-in.
	/// </summary>
	private void Start()
	{
		// The mode comes from the shared info, so the previous scene decides whether this screen
		// opens as merge or sell.
		bool isSellMode = (GameMng.Inst.ZombieMergeInfo.Mode == ZombieMergeDefine.EMode.eSell);

		//カードスクロールを自然に
		m_ScrollUnite = UICardScroll.Open(-1, PlayerDeckInfo.EDeckType.eField, 0, false, true);	//カードスクロール表示
		m_ScrollUnite.setAllDeck(true);
		m_AJUICardScroll = m_ScrollUnite.getAJUICardScroll();
		if (isSellMode) {
			m_ScrollUnite.setNoDispGear(false);
		}
		else {
			m_ScrollUnite.setNoDispGear(true);
		}
		// Registers this scene with the scroll, which calls back into DelegateCardIndex,
		// CardSelect and the getters below.
		m_AJUICardScroll.setSceneZombieMergeEmpower(this);
		m_AJUICardScroll.DispUpdate(true);
		// Collects generations 0 and 1 after the scroll has been built.
		GC.Collect(1);

		m_MergeCardDeck.InitSelectList(isSellMode);
		m_AbilitySelect.Init();
		// Called by the scroll on a card tap. On the merge top screen (eMerge with eReturn) the
		// tap changes nothing here. Otherwise it toggles the card in the selection and refreshes
		// the selected marks.
		m_AJUICardScroll.AJUICardScrollDidSelect = () => {
			if (this.GetMode() != ZombieMergeDefine.EMode.eMerge ||
				this.GetSubMode() != ZombieMergeDefine.ESubMode.eReturn) {
					m_MergeCardDeck.SetSelect(m_AJUICardScroll.UniqueCardId);
					m_MergeCardDeck.UpdateSelectList();
					// In the two single-sacrifice sub-modes one tap is enough, so the step jumps
					// straight to eSacrifice and the next Update moves on to the confirm screen.
					bool bSingle = (((m_SubMode == ZombieMergeDefine.ESubMode.eSelectSacrifice_Single) || (m_SubMode == ZombieMergeDefine.ESubMode.eSelectSacrificeReDeath_Single)));
					if (bSingle) {
						SetStep(EStep.eMerge);
						SetSubStep((int)ESubStepMerge.eSacrifice);
						SceneZombieMergePSP2.InitCursorForMargeConfirm(m_UIMng.SacrificeList);//合成用のボタンをアクティベイト
					}
					// 単体選択の場合、そのままスパーキング確認にいく。
					m_AJUICardScroll.DispUpdate(bSingle);
				}
		};

		// チュートリアル中かどうか
		if (TutorialMng.Inst.IsEnd == false) {
			//カードスクロール生成
			m_Sort = new CardSort(CardSort.ESortOrder.eAtk_Low, CardSort.ESortAttr.eAll);
			// Tutorial path: sorts by ascending attack over all attributes, leaving tutorial cards
			// out, on both the sort and the scroll.
			m_Sort.IgnoreTutorialCard(GameMng.Inst.PlayerInfo.Card.GetCardAry());
			m_AJUICardScroll.SetSortCardIgnoreTutorial(-1);
			m_MergeCardDeck.Init(m_Sort.Card);
			TutorialMng.Inst.Merge.Init();

			// The first card is used only when the scroll has data and the deck is not empty;
			// otherwise an empty MergeCardInfo fills the UI. The same guard appears wherever
			// Card[0] or Card[idx] is shown.
			if (m_AJUICardScroll.IsExistData() && (m_MergeCardDeck.Card.Length != 0)) {
				m_UIMng.Init(m_MergeCardDeck.Card[0], m_Sort.Result.Length);
			}
			else {
				m_UIMng.Init(new MergeCardInfo(), m_Sort.Result.Length);
			}
			// The info bar stays invalid during the tutorial until eUseEmpower calls
			// SetInfobarValid.
			m_UIMng.SetInfobarInvalid();

			// The focus index is found by looking up the scroll's focused unique id in the deck.
			m_MergeCardDeck.FocusCardIndex = m_MergeCardDeck.searchCardIdxByUniqueID(m_AJUICardScroll.getFocusUid());

			SetStep(EStep.eStartMode);
		}
		else {
			// 前回選択していたモードによって分岐
			switch (GameMng.Inst.ZombieMergeInfo.Mode) {
				// Merge mode: a default CardSort, with a separate path for coming back from the
				// result scene.
				case ZombieMergeDefine.EMode.eMerge: {
						
						//カードスクロール生成
						m_Sort = new CardSort();
						m_MergeCardDeck.Init(m_Sort.Card);

						switch (GameMng.Inst.ZombieMergeInfo.SubMode) {
						// Coming back from a merge or re-death result. The base card is restored
						// by id and Update goes straight to eMerge/eResult, skipping ChangeMode,
						// so the result handling below runs first.
						case ZombieMergeDefine.ESubMode.eSelectMerge:
						case ZombieMergeDefine.ESubMode.eSelectReDeath:
							m_PosUniqueID = GameMng.Inst.ZombieMergeInfo.Card.UniqueCardID;
							m_MergeCardDeck.SetMergeBaseByUID(GameMng.Inst.ZombieMergeInfo.Card.UniqueCardID);
							m_UIMng.Init(GameMng.Inst.ZombieMergeInfo.Card, m_MergeCardDeck.CardMax + 1);
							m_Step = EStep.eMerge;
							m_SubStep = (int)ESubStepMerge.eResult;
							break;
						
						// 上記以外は通常カード取得

						default:

							if (m_AJUICardScroll.IsExistData() && (m_MergeCardDeck.Card.Length != 0)) {
								m_UIMng.Init(m_MergeCardDeck.Card[0], m_Sort.Result.Length);
							}
							else {
								m_UIMng.Init(new MergeCardInfo(), m_Sort.Result.Length);
							}

							SetStep(EStep.eStartMode);
							m_SubStep = (int)ESubStepMerge.eBaseSelect;
							break;
						}
						break;
					}
				// Sell mode: ascending attack, cards filtered through IgnoreSellCard on both the
				// sort and the scroll, and the deck filled with SetMergeCard instead of Init.
				case ZombieMergeDefine.EMode.eSell: {
						m_Sort = new CardSort(CardSort.ESortOrder.eAtk_Low, CardSort.ESortAttr.eAll);
						m_Sort.IgnoreSellCard(GameMng.Inst.PlayerInfo.Card.GetCardAry());
						m_AJUICardScroll.SetSortCardIgnoreSellCard(-1);
						m_MergeCardDeck.SetMergeCard(m_Sort.Card);
						if (m_AJUICardScroll.IsExistData() && (m_MergeCardDeck.Card.Length != 0)) {
							m_UIMng.Init(m_MergeCardDeck.Card[0], m_Sort.Result.Length);
						}
						else {
							m_UIMng.Init(new MergeCardInfo(), m_Sort.Result.Length);
						}

						SetStep(EStep.eStartMode);
						m_SubStep = (int)ESubStepMerge.eBaseSelect;
						break;
					}
				// Any other mode leaves m_Step at its default eStartMode. ChangeMode has no case
				// for such a mode and goes straight to the shared outline code.
				default:
					break;
			}
		}
		m_AJUICardScroll.setZMEUIMng(m_UIMng);	//保管庫ボタン通知用UI
		m_AJUICardScroll.DispUpdate(true);	//AJCardの表示更新
		GC.Collect(1);

		// The branches above read GameMng directly. The fields are copied only now, so nothing
		// before this point depends on them.
		m_Mode = GameMng.Inst.ZombieMergeInfo.Mode;
		m_SubMode = GameMng.Inst.ZombieMergeInfo.SubMode;
		// Cleared for the result-return sub-modes, where eResult calls ChangeSubMode itself and no
		// fade into a sub-mode is pending.
		m_IsCngSubMode = true;
		if (GameMng.Inst.ZombieMergeInfo.SubMode == ZombieMergeDefine.ESubMode.eSelectMerge
			|| GameMng.Inst.ZombieMergeInfo.SubMode == ZombieMergeDefine.ESubMode.eSelectReDeath) {
			m_IsCngSubMode = false;
		}

		// Runs after every branch above, so with a non-empty deck the reposition target becomes
		// the first card.
		if (m_MergeCardDeck.Card.Length > 0) {
			m_PosUniqueID = m_MergeCardDeck.Card[0].UniqueCardID;
		}


		//◀アンドロイド端末のバックボタン用処理
		AndroidHardButton androidHardButton = gameObject.AddComponent<AndroidHardButton>();
		// The hardware back key goes through the same handler as the on-screen back button.
		androidHardButton.DidBack += () => {
			this.BtnReturn_OnClick();
		};
		androidHardButton.Back_LinkObject = GameObject.Find("Button_Back");
		// Registers the object names of the sort and sell popups with the back-button component.
		androidHardButton.AddCancelName("UISortParamator(Clone)");
		androidHardButton.AddCancelName("UISortType(Clone)");
		androidHardButton.AddCancelName("UISellConfirm(Clone)");
		// Set before the fade-in starts, so Update begins dispatching on the next frame.
		m_isInitEnd = true;
		AppMng.Inst.ManualFadeInAndLoadingL();
		//▶アンドロイド端末のバックボタン用処理
	}

	/// <summary>
	/// One handler per frame. Handlers and callbacks change m_Step, and the change takes effect
	/// from the next frame.
	/// </summary>
	private void Update()
	{
		if (m_isInitEnd == false) {
			return;
		}
		switch (this.m_Step)
		{
			case EStep.eStartMode:
				this.ChangeMode();
				break;
			case EStep.eTutorial:
				this.Tutorial();
				break;
			case EStep.eFade:
				this.Fade();
				break;
			case EStep.eIdle:
				this.Idle();
				break;
			case EStep.eMerge:
				this.Merge();
				break;
			case EStep.eSell:
				this.Sell();
				break;
		}
	}

	/// <summary>
	/// Runs every idle frame. It keeps the focus index, outlines and status panel in line with the
	/// scroll's focused card, then shows or hides the card buttons on the merge top screen.
	/// </summary>
	private void Idle()
	{
		m_MergeCardDeck.FocusCardIndex = m_MergeCardDeck.searchCardIdxByUniqueID(m_AJUICardScroll.getFocusUid());
		int idx = m_MergeCardDeck.FocusCardIndex;
		// With no data or no cards, both outlines show 0 of 0 and the status panel shows an empty
		// card.
		if (m_AJUICardScroll.IsExistData() && (m_MergeCardDeck.Card.Length != 0)) {
			int num = m_MergeCardDeck.CardMax;
			m_UIMng.OutlineMng.Outline_All.SetCard(idx, num);
			m_UIMng.OutlineMng.Outline_Select.SetCard(idx, num);
			m_UIMng.StatusMng.SetData(m_MergeCardDeck.Card[idx]);
		}
		else {
			m_UIMng.OutlineMng.Outline_All.SetCard(0, 0);
			m_UIMng.OutlineMng.Outline_Select.SetCard(0, 0);
			m_UIMng.StatusMng.SetData(new MergeCardInfo());
		}

		// The card buttons exist only on the merge top screen, so every sub-screen and the sell
		// mode stop here.
		if ((this.m_Mode != ZombieMergeDefine.EMode.eMerge) ||
			(this.m_SubMode != ZombieMergeDefine.ESubMode.eReturn)) {
			return;
		}

		// While the scroll is moving or past its limits, the buttons and the tutorial rank icon
		// are hidden so no action targets a card that is still in motion.
		if (!m_AJUICardScroll.IsIdlingScroll || !m_AJUICardScroll.isScrollInLimitRange()) {
			m_UIMng.Button.SetDispCardBtn(false,false);
			m_UIMng.Tutorial.SetDispIcon(false, CardDefine.ERank.eRank1);
			return;
		}

		// During the tutorial the tutorial button rules and the focused card's rank icon are used
		// instead of the normal button rules.
		if (TutorialMng.Inst.IsEnd == false) {
			m_UIMng.Button.SetDispCardBtn(true,false);
			m_UIMng.Button.SetEnableBtnTutorial(m_MergeCardDeck.Card[idx]);
			m_UIMng.Tutorial.SetDispIcon(true, m_MergeCardDeck.Card[idx].Rank);
		}
		else {
			if (m_AJUICardScroll.IsExistData() && (m_MergeCardDeck.Card.Length != 0)) {
				// The card's IsAddReDeathPoint flag is passed on as the second display flag of the
				// card buttons.
				bool IsAddReDeathPoint = m_MergeCardDeck.Card[idx].IsAddReDeathPoint;
				m_UIMng.Button.SetDispCardBtn(true, IsAddReDeathPoint);
				m_UIMng.Button.SetEnableCardBtn(m_MergeCardDeck.Card[idx]);
			}
			else {
				m_UIMng.Button.SetDispCardBtn(false, false);
			}
		}
	}

	/// <summary>
	/// Waits until the UI tutorial reports its end, then marks the merge tutorial done and gives
	/// control back: grid valid, input enabled, and the exec button on the merge confirm screen.
	/// </summary>
	private void Tutorial()
	{
		if (m_UIMng.Tutorial.IsEnd()) {
			//カードスクロール、スカウト、フィルターボタンを有効、各チュートリアルの終了宣言
			TutorialMng.Inst.Merge.Done();
			m_UIMng.Tutorial.Display(false);
			SetGridValid(true);
			if( m_SubMode == ZombieMergeDefine.ESubMode.eMergeConfirm ){
				m_UIMng.Mergecost.SetEnableExecBtn(true);
			}
			InputMng.IsButtonEnable = true;
			m_Step = EStep.eIdle;
		}
	}

	/// <summary>
	/// Polled each frame until the fade-out has ended. The screen is rebuilt while it is hidden,
	/// then a 0.3 second fade-in starts.
	/// </summary>
	private void Fade()
	{
		if (GraphicsMng.Inst.Fade.End)
		{
			if (m_IsCngSubMode)
			{
				this.ChangeSubMode(true);
			}
			else
			{
				this.ChangeMode();
			}

			if (TutorialMng.Inst.IsEnd == false) {
				SetGridValid(false);
				m_UIMng.Tutorial.Display(true);
			}

			GraphicsMng.Inst.Fade.In(0.3f);
			// The handler is added with +=. Until the fade-in ends the step is already eIdle; at
			// the end, during the tutorial, it switches to eTutorial.
			GraphicsMng.Inst.Fade.DidEnd += () =>
					{
						m_IsCngSubMode = false;
						if (TutorialMng.Inst.IsEnd == false) {
							SetStep(EStep.eTutorial);
						}
					};

			// Set right away, so Fade does not rebuild the screen again on the next frame.
			this.SetStep(EStep.eIdle);
		}
	}

	/// <summary>
	/// Builds the top screen for m_Mode with input disabled. The sort defaults, outlines and status
	/// follow the focused card, then the step becomes eTutorial or eIdle.
	/// </summary>
	private void ChangeMode()
	{
		InputMng.IsButtonEnable = false;
		int num;
		// The focus index is read before the sort is reset and is used for the outline and status
		// afterwards.
		int idx = m_MergeCardDeck.FocusCardIndex;
		switch (this.m_Mode)
		{
			case ZombieMergeDefine.EMode.eMerge:
				this.m_UIMng.SetScene(ZombieMergeDefine.EMode.eMerge);

				//選定カードリストをクリア
				m_UIMng.SacrificeList.DeleteList();
				this.m_UIMng.SetInformation("RECENT_FIX_MESSAGE_006");
				// Tutorial: both sort buttons off and ascending rarity. Normal use: descending
				// rarity, with the rarity button enabled only when the scroll has data.
				if (TutorialMng.Inst.IsEnd == false) {
					EnableSortBtnRare(false);
					EnableSortBtnAttribute(false);
					// チュートリアル中の場合はソート／フィルターボタンをすべて無効
					m_UIMng.Button.SetEnableBtnTutorial(m_MergeCardDeck.Card[idx]);
					SetSortRare(CardSort.ESortOrder.eRare_Low,true);
					SetSortAttr(CardSort.ESortAttr.eAll,true);
				}
				else {
					EnableSortBtnRare(m_AJUICardScroll.IsExistData());
					EnableSortBtnAttribute(true);
					m_UIMng.Button.SetEnableCardBtn(m_MergeCardDeck.Card[idx]);
					SetSortRare(CardSort.ESortOrder.eRare_Hi,true);
					SetSortAttr(CardSort.ESortAttr.eAll,true);
					SceneZombieMergePSP2.InitCursorForTop(m_AJUICardScroll, m_UIMng.SacrificeList);
				}
				m_AJUICardScroll.DispOutlineTextAllCards();
				m_AJUICardScroll.InitPSP2CursorForScroll();//カーソルリセット
				break;
			case ZombieMergeDefine.EMode.eSell:
				this.m_UIMng.SetScene(ZombieMergeDefine.EMode.eSell);
				this.m_UIMng.SetInformation("RECENT_FIX_MESSAGE_012");
				this.m_UIMng.Sell.SetDisplay(true);

				EnableSortBtnRare(m_AJUICardScroll.IsExistData());
				EnableSortBtnAttribute(true);
				SetSortRare(CardSort.ESortOrder.eRare_Low, true);
				SetSortAttr(CardSort.ESortAttr.eAll, true);
				// Resets the sort with the position reset, so the sell list opens with focus at
				// index 0.
				ResetSortResult(true);

				m_AJUICardScroll.DispOutlineTextSelected();
				m_AJUICardScroll.InitPSP2CursorForScroll();//カーソルリセット
				// The no-cards dialog appears only on the first build from eStartMode, not when
				// Fade calls ChangeMode again.
				if ((m_Step == EStep.eStartMode) && (m_AJUICardScroll.getCardNum() <= 0)) {
					Dialog_SystemOk dialog = Dialog_SystemOk.Open("SYSTEMPOP_DEDMAN_BUY_01", true, true, true);
					dialog.DidOk += () => {
						dialog.Dispose();
					};
				}
				break;
		}

		num = m_MergeCardDeck.CardMax;
		m_UIMng.OutlineMng.Outline_All.SetCard(idx, num);
		m_UIMng.OutlineMng.Outline_Select.SetCard(idx, num);
		// The status panel is filled only when the deck array exists and the scroll has data.
		if ((m_MergeCardDeck.Card != null) && m_AJUICardScroll.IsExistData()) {
			m_UIMng.StatusMng.SetData(m_MergeCardDeck.Card[idx]);
		}
		SetGridValid(true);
		m_ScrollUnite.SetDisp(true);

		// During the tutorial the grid is disabled again right after being enabled above, and
		// control goes to the tutorial step.
		if (TutorialMng.Inst.IsEnd == false) {
			SetGridValid(false);
			m_UIMng.Tutorial.Display(true);
			this.SetStep(EStep.eTutorial);
		}
		else {
			this.SetStep(EStep.eIdle);
		}
		InputMng.IsButtonEnable = true;
	}

	/// <summary>
	/// Builds the screen for m_SubMode with input disabled, then updates the outline and status and
	/// goes idle. isFade is true when called from Fade, which handles the tutorial display itself,
	/// so the tutorial tail below is skipped.
	/// </summary>
	private void ChangeSubMode(bool isFade = false)
	{
		InputMng.IsButtonEnable = false;
		m_AJUICardScroll.resetScrollBar();
		switch (this.m_SubMode)
		{
			// Base card level and exp ratio go to the base outline. SetButton gets IsLevelMax, and
			// the scroll and grid are hidden.
			case ZombieMergeDefine.ESubMode.eSelectMerge:
				this.m_UIMng.SetScene(this.m_SubMode);
				this.m_UIMng.OutlineMng.Outline_Base.OutlineSetCard(m_MergeCardDeck.MergeBase.Level, m_MergeCardDeck.MergeBase.ExpRatio);
				this.m_UIMng.SacrificeList.SetButton(m_MergeCardDeck.MergeBase.IsLevelMax);
				this.m_UIMng.SacrificeList.SetSacrificeCardTexture(m_MergeCardDeck.MergeBase, true);
				this.m_UIMng.SetInformation("RECENT_FIX_MESSAGE_007");
				SetGridValid(false);	//カードスクロール、スカウト、フィルターボタンを無効
				m_ScrollUnite.SetDisp(false);	//カードスクロール、スカウト、フィルターボタンを無効
				break;
			// The re-death screen shows the base's reincarnate point ratio and always passes false
			// to SetButton.
			case ZombieMergeDefine.ESubMode.eSelectReDeath:
				this.m_UIMng.SetScene(this.m_SubMode);
				this.m_UIMng.OutlineMng.Outline_ReDeath.OutlineSetCard(m_MergeCardDeck.MergeBase.ReincarnatePointRatio);
				this.m_UIMng.SacrificeList.SetButton(false);
				this.m_UIMng.SacrificeList.SetSacrificeCardTexture(m_MergeCardDeck.MergeBase, true);
				this.m_UIMng.SetInformation("RECENT_FIX_MESSAGE_008");
				SetGridValid(false);	//カードスクロール、スカウト、フィルターボタンを無効
				m_ScrollUnite.SetDisp(false);	//カードスクロール、スカウト、フィルターボタンを無効
				break;

			// The cocktail list is built from the focused card, which the empower button made the
			// merge base just before.
			case ZombieMergeDefine.ESubMode.eSelectEmpower:
				this.m_UIMng.SetScene(this.m_SubMode);
				this.m_UIMng.CocktailList.CreateList(m_MergeCardDeck.Card[m_MergeCardDeck.FocusCardIndex].Card, true);
				this.m_UIMng.SetInformation("RECENT_FIX_MESSAGE_009");
				SetGridValid(false);	//カードスクロール、スカウト、フィルターボタンを無効
				m_ScrollUnite.SetDisp(false);	//カードスクロール、スカウト、フィルターボタンを無効

				break;
			// Single pick shows the scroll again. Merge sorts by ascending rarity, re-death by
			// descending rarity, and focus resets to index 0.
			case ZombieMergeDefine.ESubMode.eSelectSacrifice_Single:
			case ZombieMergeDefine.ESubMode.eSelectSacrificeReDeath_Single:
				this.m_UIMng.SetScene(this.m_SubMode);
				SetGridValid(true);	//カードスクロール、スカウト、フィルターボタンを有効
				m_ScrollUnite.SetDisp(true);	//カードスクロール、スカウト、フィルターボタンを有効
				if (m_SubMode == ZombieMergeDefine.ESubMode.eSelectSacrifice_Single) {
					this.m_UIMng.SetInformation("RECENT_FIX_MESSAGE_007");
				}
				else {
					this.m_UIMng.SetInformation("RECENT_FIX_MESSAGE_008");
				}
				EnableSortBtnRare(m_AJUICardScroll.IsExistData());
				EnableSortBtnAttribute(true);
				if (m_SubMode == ZombieMergeDefine.ESubMode.eSelectSacrifice_Single) {
					SetSortRare(CardSort.ESortOrder.eRare_Low,true);
				}
				else {
					SetSortRare(CardSort.ESortOrder.eRare_Hi,true);
				}
				SetSortAttr(CardSort.ESortAttr.eAll,true);
				ResetSortResult(true);
				m_AJUICardScroll.DispOutlineTextSelected();
				m_MergeCardDeck.FocusCardIndex = m_MergeCardDeck.searchCardIdxByUniqueID(m_AJUICardScroll.getFocusUid());
				break;
			// Multi pick always sorts by ascending rarity. During the tutorial the sort buttons
			// stay off and the merge icon is shown.
			case ZombieMergeDefine.ESubMode.eSelectSacrifice_Multi:
			case ZombieMergeDefine.ESubMode.eSelectSacrificeReDeath_Multi:
				this.m_UIMng.SetScene(this.m_SubMode);
				SetGridValid(true);	//カードスクロール、スカウト、フィルターボタンを有効
				m_ScrollUnite.SetDisp(true);	//カードスクロール、スカウト、フィルターボタンを有効
				if (m_SubMode == ZombieMergeDefine.ESubMode.eSelectSacrifice_Multi) {
					this.m_UIMng.SetInformation("RECENT_FIX_MESSAGE_007");
				}
				else {
					this.m_UIMng.SetInformation("RECENT_FIX_MESSAGE_008");
				}
				SetSortRare(CardSort.ESortOrder.eRare_Low,true);
				SetSortAttr(CardSort.ESortAttr.eAll,true);
				ResetSortResult(true);
				m_AJUICardScroll.DispUpdate(true);
				GC.Collect(1);
				if (TutorialMng.Inst.IsEnd == false) {
					EnableSortBtnRare(false);
					EnableSortBtnAttribute(false);
					m_UIMng.Tutorial.SetIsDispIconMerge(true);
				}
				else {
					EnableSortBtnRare(m_AJUICardScroll.IsExistData());
					EnableSortBtnAttribute(true);
				}
				m_AJUICardScroll.DispOutlineTextSelected();
				m_MergeCardDeck.FocusCardIndex = m_MergeCardDeck.searchCardIdxByUniqueID(m_AJUICardScroll.getFocusUid());
				break;
			case ZombieMergeDefine.ESubMode.eMergeConfirm:
				this.m_UIMng.SetScene(this.m_SubMode);
				if (TutorialMng.Inst.IsEnd == false) {
					m_UIMng.Tutorial.SetIsDispIconMerge(false);
				}
				this.m_UIMng.SetInformation("RECENT_FIX_MESSAGE_007");
				SetGridValid(false);	//カードスクロール、スカウト、フィルターボタンを無効
				m_ScrollUnite.SetDisp(false);	//カードスクロール、スカウト、フィルターボタンを無効
				break;
			case ZombieMergeDefine.ESubMode.eReDeathConfirm:
				this.m_UIMng.SetScene(this.m_SubMode);
				this.m_UIMng.SetInformation("RECENT_FIX_MESSAGE_008");
				this.m_UIMng.OutlineMng.Outline_ReDeath.OutlineSetCard(m_MergeCardDeck.MergeBase.ReincarnatePointRatio);
				SetGridValid(false);	//カードスクロール、スカウト、フィルターボタンを無効
				m_ScrollUnite.SetDisp(false);	//カードスクロール、スカウト、フィルターボタンを無効
				break;
			// The ability reset panel is filled from the focused card.
			case ZombieMergeDefine.ESubMode.eAbirityReset:
				this.m_UIMng.SetScene(this.m_SubMode);
				this.m_UIMng.AbilityReset.SetCard(m_MergeCardDeck.Card[m_MergeCardDeck.FocusCardIndex]);
				this.m_UIMng.AbilityReset.SetData();
				this.m_UIMng.SetInformation("RECENT_FIX_MESSAGE_040");
				SetGridValid(false);	//カードスクロール、スカウト、フィルターボタンを無効
				m_ScrollUnite.SetDisp(false);	//カードスクロール、スカウト、フィルターボタンを無効
				break;
			// Asks for confirmation through the rare and equip checks, then loads the result
			// scene. If the rare dialog is declined, m_SubMode goes back to eMergeConfirm. The
			// dialogs are asynchronous, so the code after the switch runs first.
			case ZombieMergeDefine.ESubMode.eMergeResult:
				this.m_UIMng.SetInformation("RECENT_FIX_MESSAGE_007");
				CheckSuperRareCard((bool isResponceOK)=>{
					if(isResponceOK){
						CheckFirstEquipCard(false, () => {
							AppMng.Inst.SetNextScene(Define.EScene.eZombieMergeResult, 0.3f, 0.1f, 0.3f);
						});
					}
					else{
						m_SubMode = ZombieMergeDefine.ESubMode.eMergeConfirm;
					}
				});
				break;
		}

		// Shared tail for every sub-mode: the outlines use the current focus index and card count.
		int num = m_MergeCardDeck.CardMax;
		int idx = m_MergeCardDeck.FocusCardIndex;
		m_UIMng.OutlineMng.Outline_All.SetCard(idx, num);
		m_UIMng.OutlineMng.Outline_Select.SetCard(idx, num);

		if ((m_MergeCardDeck.Card != null) && m_AJUICardScroll.IsExistData()) {
			m_UIMng.StatusMng.SetData(m_MergeCardDeck.Card[idx]);
		}
		// Also ends an eMerge step that called this method, so Merge does not run again next
		// frame.
		SetStep(EStep.eIdle);

		// Tutorial tail, skipped when called from Fade. Multi pick only shows the sacrifice text
		// and keeps input on; every other sub-mode hands control to the tutorial step.
		if (isFade == false) {
			if (TutorialMng.Inst.IsEnd == false) {
				if (m_SubMode == ZombieMergeDefine.ESubMode.eSelectSacrifice_Multi) {
					m_UIMng.Tutorial.DispSacrificeText(true);
					InputMng.IsButtonEnable = true;
				}
				else {
					SetGridValid(false);
					m_UIMng.Tutorial.Display(true);
					SetStep(EStep.eTutorial);
				}
			}
		}
		InputMng.IsButtonEnable = true;
	}

	/// <summary>
	/// Runs the action chosen by m_SubStep. Every case except eStartRedeath moves m_Step away from
	/// eMerge, directly or through ChangeSubMode.
	/// </summary>
	private void Merge()
	{
		switch ((ESubStepMerge)m_SubStep)
		{
			// ベースのカードを選択
			case ESubStepMerge.eBaseSelect:

				int num;
				int idx;
				num = m_MergeCardDeck.CardMax;
				// With 0 cards idx is forced to 0; otherwise it is the deck's focus index. For
				// example, num 12 with focus 4 gives idx 4.
				idx = (num == 0) ? (num) : m_MergeCardDeck.FocusCardIndex;

				if (TutorialMng.Inst.IsEnd == false)
				{
					//カードスクロール生成
					m_Sort = new CardSort();
					// During the tutorial the deck is rebuilt from a fresh default sort with an
					// empty selection before the counts are read again.
					m_MergeCardDeck.ClearSelectList();
					m_MergeCardDeck.SetMergeCard(m_Sort.Card);

					num = m_MergeCardDeck.CardMax;
					idx = (num == 0) ? (num) : m_MergeCardDeck.FocusCardIndex;
				}

				m_AJUICardScroll.SetBaseCard(m_MergeCardDeck.MergeBase);

				// Unless a multi reselect asked to keep it, the base card is marked deleted, the
				// selection is cleared, and the sort and status reset to index 0.
				if (!m_NoClear) {
					m_MergeCardDeck.SetDelete(idx, true);
					m_MergeCardDeck.ClearSelectList();
					// Ascending rarity only for a single merge pick. ChangeSubMode below sets the
					// rarity again for the new sub-mode, so multi picks end with ascending rarity.
					if (m_SubMode == ZombieMergeDefine.ESubMode.eSelectSacrifice_Single) {
						SetSortRare(CardSort.ESortOrder.eRare_Low,true);
					}
					else {
						SetSortRare(CardSort.ESortOrder.eRare_Hi,true);
					}
					SetSortAttr(CardSort.ESortAttr.eAll,true);
					ResetSortResult(true);
					m_UIMng.OutlineMng.Outline_All.SetCard(0, num);
					m_UIMng.OutlineMng.Outline_Select.SetCard(0, num);
					if (m_AJUICardScroll.IsExistData() && (m_MergeCardDeck.Card.Length != 0)) {
						m_UIMng.StatusMng.SetData(m_MergeCardDeck.Card[0]);
					}
					else {
						m_UIMng.StatusMng.SetData(new MergeCardInfo());
					}
				}
				this.ChangeSubMode();
				m_AJUICardScroll.InitPSP2CursorForScroll();//カーソルリセット
				break;

			// The sub-mode is set before eFade. Fade waits for the fade-out that
			// BtnEmpower_OnClick started, then builds the empower screen through
			// ChangeSubMode(true).
			case ESubStepMerge.eEmpower:
				m_MergeCardDeck.SetMergeBaseBySelectCard();
				m_AJUICardScroll.SetBaseCard(m_MergeCardDeck.MergeBase);
				this.SetStep(EStep.eFade);
				m_SubMode = ZombieMergeDefine.ESubMode.eSelectEmpower;
				m_IsCngSubMode = true;
				break;
			case ESubStepMerge.eUseEmpower:
				// Total rise is RiseVal times the number used. For example, RiseVal 2 with 3 used
				// gives 6. EmPowerExec returns the success level that is shown next.
				int addLevel = this.m_Cocktail.RiseVal * m_UIMng.CocktailList.GetUseNum();
				int successLevel = m_MergeCardDeck.EmPowerExec(addLevel, this.m_Cocktail.Status);

				m_UIMng.StatusMng.SetData(m_MergeCardDeck.MergeBase);
				m_UIMng.SetInfobarValid();

				// The cocktail inventory is refreshed before the list is redrawn with the used
				// cocktail.
				GameMng.Inst.PlayerInfo.Value.Item.Cocktail.UpdateCocktail();
				this.m_UIMng.CocktailList.UpdateList(this.m_Cocktail);

				//成功失敗表示
				if (TutorialMng.Inst.IsEnd == false) {
					m_UIMng.Tutorial.SetColiPanel(true);
				}
				// The callback runs after the success display. During the tutorial it moves to the
				// tutorial step, replacing the eIdle set below.
				this.m_UIMng.CocktailList.SetDispEmPowerNum(this.m_Cocktail.Status, successLevel, () => {
					if (TutorialMng.Inst.IsEnd == false) {
						m_UIMng.Tutorial.Display(true);
						this.SetStep(EStep.eTutorial);
					}
				});


				this.SetStep(EStep.eIdle);
				this.m_SubMode = ZombieMergeDefine.ESubMode.eSelectEmpower;
				break;
			// The selection is refreshed first. Each selection sub-mode then fills the sacrifice
			// display and moves to the merge or re-death confirm screen.
			case ESubStepMerge.eSacrifice:
				m_MergeCardDeck.UpdateSelectList();
				switch (this.m_SubMode)
				{
					case ZombieMergeDefine.ESubMode.eSelectSacrifice_Single:
						this.m_UIMng.SacrificeList.SetDispSacrificeCard(true);
						this.m_UIMng.SacrificeList.SetSacrificeCardTextureS(m_MergeCardDeck.Card);
						this.m_SubMode = ZombieMergeDefine.ESubMode.eMergeConfirm;
						break;
					case ZombieMergeDefine.ESubMode.eSelectSacrifice_Multi:
						this.m_UIMng.SacrificeList.CreateList(m_MergeCardDeck.Card);
						this.m_SubMode = ZombieMergeDefine.ESubMode.eMergeConfirm;
						break;
					case ZombieMergeDefine.ESubMode.eSelectSacrificeReDeath_Single:
						this.m_UIMng.SacrificeList.SetDispSacrificeCard(true);
						this.m_UIMng.SacrificeList.SetSacrificeCardTextureS(m_MergeCardDeck.Card);
						this.m_SubMode = ZombieMergeDefine.ESubMode.eReDeathConfirm;
						break;
					case ZombieMergeDefine.ESubMode.eSelectSacrificeReDeath_Multi:
						this.m_UIMng.SacrificeList.CreateList(m_MergeCardDeck.Card);
						this.m_SubMode = ZombieMergeDefine.ESubMode.eReDeathConfirm;
						break;
				}

				ChangeSubMode();
				break;
			// The base card goes into the shared info for the result scene. eMergeResult then
			// makes ChangeSubMode run the confirm dialogs and the scene change.
			case ESubStepMerge.eStartMerge:
				GameMng.Inst.ZombieMergeInfo.Card = m_MergeCardDeck.MergeBase;
				m_SubMode = ZombieMergeDefine.ESubMode.eMergeResult;
					this.ChangeSubMode();
				break;

			// No work here. Merge lands in this case each frame until the result scene takes over.
			case ESubStepMerge.eStartRedeath:
				break;

			case ESubStepMerge.eAbilityReset:
				m_MergeCardDeck.SetMergeBaseBySelectCard();
				m_AJUICardScroll.SetBaseCard(m_MergeCardDeck.MergeBase);
				this.SetStep(EStep.eFade);
				m_SubMode = ZombieMergeDefine.ESubMode.eAbirityReset;
				m_IsCngSubMode = true;
				break;

			// The sacrificed cards from the last result are removed from the scroll's source
			// before the screen is rebuilt.
			case ESubStepMerge.eResult:
				int[] sacrificeDeleteCards = GameMng.Inst.ZombieMergeInfo.SacrificeList;
				for (int i = 0; i < sacrificeDeleteCards.Length; ++i) {
					m_AJUICardScroll.DeleteSourceCard(sacrificeDeleteCards[i]);
				}
				switch( GameMng.Inst.ZombieMergeInfo.SubMode )
				{
				// Merge success: ChangeSubMode rebuilds the base screen from eSelectMerge, set in
				// Start. m_SubMode stays at eMax while the ability window is open, and on close
				// the deck and base are restored by the card's id.
				case ZombieMergeDefine.ESubMode.eSelectMerge:
					//とくせい合成成功時：スカウトに戻する
					ChangeSubMode();
					m_UIMng.OutlineMng.Outline_Base.OutlineSetCard(GameMng.Inst.ZombieMergeInfo.Card.Level, GameMng.Inst.ZombieMergeInfo.Card.ExpRatio);			//ベース表示更新
					m_UIMng.SacrificeList.SetButton(GameMng.Inst.ZombieMergeInfo.Card.IsLevelMax);
					m_SubMode = ZombieMergeDefine.ESubMode.eMax;

					// This callback repositions on the merged card and refills the deck. It then
					// needs MergeBase to be set again by id before Insert reads it.
					MSubExeAbilitySelectFromResult.Open(() => {
						m_PosUniqueID = GameMng.Inst.ZombieMergeInfo.Card.UniqueCardID;
						m_MergeCardDeck.SetMergeCard(m_Sort.Card);
						m_MergeCardDeck.SetMergeBaseByUID(GameMng.Inst.ZombieMergeInfo.Card.UniqueCardID);
						Insert();
						m_SubMode = ZombieMergeDefine.ESubMode.eSelectMerge;
						SceneZombieMergePSP2.InitCursorForSelectMode(m_UIMng.SacrificeList, false);//カーソルリセット
					});

					break;
				// Re-death success returns to the re-death base screen with the cursor reset.
				case ZombieMergeDefine.ESubMode.eSelectReDeath:
					//カード旅立ち成功時：だいこんに戻る
					ChangeSubMode();
					m_SubMode = ZombieMergeDefine.ESubMode.eSelectReDeath;
					SceneZombieMergePSP2.InitCursorForSelectMode(m_UIMng.SacrificeList, false);//カーソルリセット
					break;
				// Any other result sub-mode refocuses the base, rebuilds the screen, then sets
				// eSelectMerge.
				default:
					//通常のちからと引き換えの場合
					Insert();
					ChangeSubMode();
					m_SubMode = ZombieMergeDefine.ESubMode.eSelectMerge;
					SceneZombieMergePSP2.InitCursorForSelectMode(m_UIMng.SacrificeList, false);//カーソルリセット

					break;
				}
				break;
		}
	}

	/// <summary>
	/// Focuses the base card and clears the selection, then re-sorts with MergeBase set to null.
	/// MergeBase must be non-null on entry, since its id is read afterwards to restore it.
	/// </summary>
	private void Insert()
	{ // とくせい合成に戻るときに選択カードリストを削除
		InsertCard();
		MergeCardInfo tmpMergeBase = m_MergeCardDeck.MergeBase;
		m_MergeCardDeck.MergeBase = null;
		m_MergeCardDeck.ClearSelectList();
		ResetSortResult();
		m_MergeCardDeck.SetMergeBaseByUID(tmpMergeBase.UniqueCardID);
	}

	/// <summary>
	/// Runs one sell action, then always returns to eIdle.
	/// </summary>
	private void Sell()
	{
		switch ((ESubStepSell)m_SubStep)
		{
			// Shows the total popup for the current selection and locks the grid and both sort
			// buttons while it is open.
			case ESubStepSell.eShowTotal:
				m_MergeCardDeck.UpdateSelectList();
				m_UIMng.Sell.SetPopup(true, m_MergeCardDeck.Card);
				SetGridValid(false);
				EnableSortBtnRare(false);
				EnableSortBtnAttribute(false);
				break;
			case ESubStepSell.eCancelSell:
				m_UIMng.Sell.SetPopup(false, null);
				SetGridValid(true);
				EnableSortBtnRare(true);
				EnableSortBtnAttribute(true);
				break;
			// Reached only after the server sell and the card list refresh both succeed. The
			// selected ids become the sacrifice list before the cards are deleted.
			case ESubStepSell.eExecSell:
				GameMng.Inst.ZombieMergeInfo.SetSacrificeList(this.GetSelectCardIdxAry());
				GameMng.Inst.ZombieMergeInfo.ForcePurgeEquipInSacrificeList();
				// The selection is read before ClearSelectList below empties it.
				int[] deleteCards = m_MergeCardDeck.GetSelectList();
				for (int i = 0; i < deleteCards.Length; ++i) {
					m_AJUICardScroll.DeleteSourceCard(deleteCards[i]);
				}
				m_MergeCardDeck.ClearSelectList();

				m_MergeCardDeck.UpdateSelectList();
				ResetSortResult(true);

				m_UIMng.Sell.SetPopup(false, null);
				SetGridValid(true);
				EnableSortBtnRare(m_AJUICardScroll.IsExistData());
				EnableSortBtnAttribute(true);

				// force gc.
				base.StartCoroutine(GCCollect());
				break;
		}
		this.SetStep(EStep.eIdle);
	}

	/// <summary>
	/// GC.Collect with no argument collects all generations. Yielding on the unload operation keeps
	/// the coroutine alive until the unload finishes.
	/// </summary>
	private static IEnumerator GCCollect()
	{
		GC.Collect();
		yield return Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Clears the shared card and sets the sub-mode back to eReturn, so the next visit starts on
	/// the top screen, then moves to the zombie select scene.
	/// </summary>
	private void End()
	{
		GameMng.Inst.PlayerInfo.Deck.UpdateDeckIndex();
		GameMng.Inst.ZombieMergeInfo.Card = null;
		GameMng.Inst.ZombieMergeInfo.SubMode = ZombieMergeDefine.ESubMode.eReturn;
		AppMng.Inst.SetNextScene(Define.EScene.eZombieSelect, 0.3f, 0.1f, 0.3f);
	}

	private void SetStep(EStep step)
	{
		this.m_Step = step;
	}

	private void SetSubStep(int step)
	{
		this.m_SubStep = step;
	}

	//カード情報だけセットしてフィルタリングをやり直す。
	private void ResetSortResult(bool isResetCardPos = false) {
		// Holds -1 or the reposition uid for SortCardArray. Afterwards the same variable is reused
		// as an index into the sorted list.
		int posUniqueID = isResetCardPos ? -1 : m_PosUniqueID;
		m_AJUICardScroll.SortCardArray(posUniqueID);
		m_AJUICardScroll.DispUpdate(true);
		GC.Collect(1);

		// Scans the sorted list for m_PosUniqueID. If found, the value becomes its index; if not,
		// the uid is left and clamped to Length - 1. For example, uid 5123 missing with 40 results
		// gives 39, and 0 results gives 0. The loop reads the deck's Card array by the scroll's
		// result length.
		if (!isResetCardPos) {
			for(int i=0; i < m_AJUICardScroll.Sort.Result.Length; i++){
				if (this.m_PosUniqueID != m_MergeCardDeck.Card[i].UniqueCardID) {
					continue;
				}
				posUniqueID = i;
			}
			if (posUniqueID >= m_AJUICardScroll.Sort.Result.Length) {
				posUniqueID = m_AJUICardScroll.Sort.Result.Length - 1;
			}
			if (posUniqueID < 0) {
				posUniqueID = 0;
			}
		}
		else {
			posUniqueID = 0;
		}
		m_MergeCardDeck.FocusCardIndex = posUniqueID;
		
		// The status panel is left alone on the merge top screen and when the shared sub-mode is
		// eSelectMerge.
		if( GameMng.Inst.ZombieMergeInfo.SubMode == ZombieMergeDefine.ESubMode.eSelectMerge ||
			this.m_SubMode == ZombieMergeDefine.ESubMode.eReturn)
		{
		}else{
			if (m_AJUICardScroll.IsExistData() && (m_MergeCardDeck.Card.Length != 0)) {
				m_UIMng.StatusMng.SetData(m_MergeCardDeck.Card[posUniqueID]);
			}
			else {
				m_UIMng.StatusMng.SetData(new MergeCardInfo());
			}


		}
		// The rarity button follows the data only while the attribute button is enabled, so a
		// locked sort stays locked.
		if (m_AJUICardScroll.GetEnableSortBtnAttribute()) {
			EnableSortBtnRare(m_AJUICardScroll.IsExistData());
		}

	}

	/// <summary>
	/// Focuses the merge base's position in the deck, or index 0 if it is not found. With no base
	/// the focus is left unchanged. The selection is always cleared.
	/// </summary>
	private void InsertCard()
	{
		int posUniqueID = -1;
		if (m_MergeCardDeck.MergeBase != null) {
			posUniqueID = m_MergeCardDeck.MergeBase.UniqueCardID;
		}
		if (posUniqueID != -1) {
			m_MergeCardDeck.FocusCardIndex = 0;
			for (int i = 0; i < m_MergeCardDeck.Card.Length; ++i) {
				if (m_MergeCardDeck.Card[i].UniqueCardID != posUniqueID) {
					continue;
				}
				m_MergeCardDeck.FocusCardIndex = i;
				break;
			}
		}

		m_MergeCardDeck.ClearSelectList();
	}

	/// <summary>
	/// Returns the unique card ids of selected cards in deck order, not indexes. With nothing
	/// selected the array is empty.
	/// </summary>
	private int[] GetSelectCardIdxAry()
	{
		System.Collections.ArrayList idxArray = new System.Collections.ArrayList();
		for (int i = 0; i < m_MergeCardDeck.CardMax; ++i) {
			if (m_MergeCardDeck.isSelectedCardUID(m_MergeCardDeck.Card[i].Card.UniqueCardID)) {
				idxArray.Add(m_MergeCardDeck.Card[i].Card.UniqueCardID);
			}
		}
		return (int[])idxArray.ToArray(typeof(int));
	}

	// リストを展開するボタンが押されたので表示を切り替える
	private void SetSortRare(CardSort.ESortOrder sortRare, bool reset)
	{
		// Writes the order and its name to the sort list. The scroll gets the selected text, or an
		// empty string, then the new order, and the selected marks are refreshed.
		ZMESendSortMessage SortRareMsg = new ZMESendSortMessage((int)sortRare, ZombieMergeDefine.SortParamName(sortRare));
		m_UIMng.SortList.SetSortListIdx(ZMEUISortList.ESortType.eStatus, SortRareMsg);	//ソートリストフィルター初期化
		string rareText = string.Empty;
		if (m_UIMng.SortList.isSelected(ZMEUISortList.ESortType.eStatus)) {
			rareText = m_UIMng.SortList.GetSelectedSortText(ZMEUISortList.ESortType.eStatus);
		}
		m_AJUICardScroll.sortDispUpdateRare(rareText);
		m_AJUICardScroll.setSortOrder(sortRare);
		m_MergeCardDeck.UpdateSelectList();
	}

	private void SetSortAttr(CardSort.ESortAttr sortAttr, bool reset)
	{
		// Same sequence as SetSortRare, for the attribute filter.
		ZMESendSortMessage SortAttrMsg = new ZMESendSortMessage((int)sortAttr, ZombieMergeDefine.SortAttrName(sortAttr));
		m_UIMng.SortList.SetSortListIdx(ZMEUISortList.ESortType.eAttribute, SortAttrMsg);	//ソートリストフィルター初期化
		string attrText = string.Empty;
		if (m_UIMng.SortList.isSelected(ZMEUISortList.ESortType.eAttribute)) {
			attrText = m_UIMng.SortList.GetSelectedSortText(ZMEUISortList.ESortType.eAttribute);
		}
		m_AJUICardScroll.sortDispUpdateAttr(attrText);
		m_AJUICardScroll.setSortAttribute(sortAttr);
		m_MergeCardDeck.UpdateSelectList();
	}

	/// <summary>The card grid's slot index was tapped: its card is put into or taken out of the selection.</summary>
	public void DelegateCardIndex(int index)
	{
		// Indexes outside the deck's card count are ignored.
		if (index < 0 || index >= m_MergeCardDeck.CardMax) return;
		m_MergeCardDeck.SetSelect(m_MergeCardDeck.Card[index].UniqueCardID);
	}

	/// <summary>The selection changed: the cards' selected marks follow it.</summary>
	public void CardSelect()
	{
		m_MergeCardDeck.UpdateSelectList();
	}

	public MergeCardDeck GetMergeCardDeck()
	{
		return m_MergeCardDeck;
	}

	public ZombieMergeDefine.EMode GetMode()
	{
		return m_Mode;
	}

	public ZombieMergeDefine.ESubMode GetSubMode()
	{
		return m_SubMode;
	}

	public bool isCardUIDSelected(int UID)
	{
		return m_MergeCardDeck.isSelectedCardUID(UID);
	}

	// スクロールバーでのドラッグ中フラグ設定
	private void SetGridValid(bool flag)
	{
		// Callers pass false whenever a sub-screen or popup covers the scroll, and true when it is
		// back.
		m_AJUICardScroll.cardScrollVailed = flag;
	}
	public int GetSelectCount()
	{
		return m_MergeCardDeck.GetSelectListLength();
	}

	public void DispIconMergeOK(bool disp)
	{
		m_UIMng.Tutorial.DispIconMergeOK(disp);
	}

	/// <summary>
	/// 戻るボタン
	/// </summary>
	private void BtnReturn_OnClick()
	{
		// チュートリアル中は戻らない
		if (TutorialMng.Inst.IsEnd == false) {
			// Back during the tutorial leaves for the home scene instead of unwinding sub-screens.
			AppMng.Inst.SetNextScene(Define.EScene.eHome, 0.3f, 0.1f, 0.3f);
			return;
		}

		// eReturn means the top screen, so back ends the scene. Every other sub-mode steps back
		// one screen.
		if (m_SubMode == ZombieMergeDefine.ESubMode.eReturn) {
			// もどる（ホーム画面へ）
			End();
		}
		else
		{
			// 押されたボタンによって分岐
			switch (m_SubMode) {
				// 素材 or ベースカードへ戻るボタンが押された場合
				case ZombieMergeDefine.ESubMode.eSelectMerge:
				case ZombieMergeDefine.ESubMode.eSelectReDeath:
				case ZombieMergeDefine.ESubMode.eSelectEmpower:
				case ZombieMergeDefine.ESubMode.eAbirityReset:
					// Base-pick screens fade out. The handler is assigned with =, so it replaces
					// any earlier fade handler. It clears the base, sorts by descending rarity,
					// repositions on m_PosUniqueID, and lets Fade rebuild the screen.
					m_ScrollUnite.setNoDispGear(true);
					GraphicsMng.Inst.Fade.Out(0.3f);
					GraphicsMng.Inst.Fade.DidEnd = () => {
						//フェードアウトしたらスカウトに戻る
						m_MergeCardDeck.MergeBase = null;
						m_SubMode = ZombieMergeDefine.ESubMode.eReturn;
						SetGridValid(true);	//カードスクロール、スカウト、フィルターボタンを有効
						m_ScrollUnite.SetDisp(true);	//カードスクロール、スカウト、フィルターボタンを有効
						SetSortRare(CardSort.ESortOrder.eRare_Hi,false);
						SetSortAttr(CardSort.ESortAttr.eAll,false);
						ResetSortResult();
						SetStep(EStep.eFade);
					};
					break;

				// 合成素材選択カード画面から戻るボタンが押された場合
				case ZombieMergeDefine.ESubMode.eSelectSacrifice_Single:
				case ZombieMergeDefine.ESubMode.eSelectSacrifice_Multi:
				case ZombieMergeDefine.ESubMode.eSelectSacrificeReDeath_Single:
				case ZombieMergeDefine.ESubMode.eSelectSacrificeReDeath_Multi:
					// Back from material picking needs no fade: it returns to the merge or
					// re-death base screen, refocuses the base and clears the selection.
					if (m_SubMode == ZombieMergeDefine.ESubMode.eSelectSacrificeReDeath_Single ||
						m_SubMode == ZombieMergeDefine.ESubMode.eSelectSacrificeReDeath_Multi) {
						m_SubMode = ZombieMergeDefine.ESubMode.eSelectReDeath;
					}
					else {
						m_SubMode = ZombieMergeDefine.ESubMode.eSelectMerge;
					}
					SceneZombieMergePSP2.InitCursorForSelectMode(m_UIMng.SacrificeList, false);//カーソルリセット
					InsertCard();
					m_MergeCardDeck.UpdateSelectList();
					ChangeSubMode();

					break;

				// 成功・失敗結果のキャンセルボタンが押された場合
				case ZombieMergeDefine.ESubMode.eMergeConfirm:
				case ZombieMergeDefine.ESubMode.eReDeathConfirm:
					// Back from a confirm screen fades out, then refocuses the base, clears the
					// selection and base, re-sorts and returns to the top screen.
					GraphicsMng.Inst.Fade.Out(0.3f);
					GraphicsMng.Inst.Fade.DidEnd += () => {
						//フェードアウトしたらスカウトに戻る
						InsertCard();
						m_MergeCardDeck.UpdateSelectList();
						SetStep(EStep.eFade);
						m_ScrollUnite.setNoDispGear(true);
						m_MergeCardDeck.MergeBase = null;
						SetSortRare(CardSort.ESortOrder.eRare_Hi,false);
						SetSortAttr(CardSort.ESortAttr.eAll,false);
						ResetSortResult();
						m_SubMode = ZombieMergeDefine.ESubMode.eReturn;
					};
					
					break;

				// 成功・失敗結果でOKボタンを押した時の戻る
				case ZombieMergeDefine.ESubMode.eMergeResult:
					// The base card's id is taken as the reposition target before MergeBase is
					// cleared in the same handler.
					GraphicsMng.Inst.Fade.Out(0.3f);
					GraphicsMng.Inst.Fade.DidEnd += () => {
						//フェードアウトしたらスカウトに戻る
						m_PosUniqueID = m_MergeCardDeck.MergeBase.UniqueCardID;
						InsertCard();
						m_MergeCardDeck.UpdateSelectList();
						ResetSortResult();
						SetStep(EStep.eFade);
						m_ScrollUnite.setNoDispGear(true);
						m_MergeCardDeck.MergeBase = null;
						m_SubMode = ZombieMergeDefine.ESubMode.eReturn;
						m_Mode = ZombieMergeDefine.EMode.eMerge;
					};

					break;
			}
		}
	}

	//--------------------------------------------------------------
	// これ以下、ボタン押されたときのコールバック
	// ここがUIを使用する人がこのクラスを操作するときに使う初期化処理になる。
	//--------------------------------------------------------------

	// とくせい合成画面で ベースのカードを選択 ボタンが押された時
	public void BtnMerge_OnClick()
	{
		//スクロール止める
		if (m_AJUICardScroll.IsIdlingScroll) {
			// The scroll is stopped only when IsIdlingScroll is true.
			m_AJUICardScroll.StopCardScroll();
		}

		// Makes the focused card the merge base and keeps its id. After the fade-out, Fade builds
		// the eSelectMerge screen through ChangeSubMode(true).
		m_MergeCardDeck.FocusCardIndex = m_MergeCardDeck.searchCardIdxByUniqueID(m_AJUICardScroll.getFocusUid());
		m_MergeCardDeck.SetMergeBaseBySelectCard();
		m_AJUICardScroll.SetBaseCard(m_MergeCardDeck.MergeBase);

		m_PosUniqueID = m_MergeCardDeck.Card[m_MergeCardDeck.FocusCardIndex].UniqueCardID;
		GraphicsMng.Inst.Fade.Out(0.3f);
		GraphicsMng.Inst.Fade.DidEnd += () => {
			this.SetStep(EStep.eFade);
			m_SubMode = ZombieMergeDefine.ESubMode.eSelectMerge;
			m_IsCngSubMode = true;
			SceneZombieMergePSP2.InitCursorForSelectMode(m_UIMng.SacrificeList, false);//カーソルリセット
		};
	}

	// とくせい合成画面で カード旅立ち ボタンが押された時
	public void BtnTransfer_OnClick()
	{
		// スクロール止める
		if (m_AJUICardScroll.IsIdlingScroll) {
			m_AJUICardScroll.StopCardScroll();
		}

		//バトル未経験の場合は説明ダイアログ
		if (!ZALDENEXApp.SharedInstance.LocalData.Tutorial.GetFlag(ZALDENEX.ETutorial.eRedeath)) {
			// First use of re-death: the scroll is disabled while the tutorial shows. On its end
			// the flag is saved and the normal transfer action runs.
			m_AJUICardScroll.enabled = false;
			m_TutorialObject.transform.localPosition = new Vector3(0.0f, 0.0f, -200.0f);
			RedeathTutorial tutorial = RedeathTutorial.Open();
			tutorial.DidEnd += () => {
				m_AJUICardScroll.enabled = true;
				tutorial.Dispose();
				RedeathTutorial.SaveRedeathTutorialFlag();
				BtnTransferAction();
			};
		}
		else {
			BtnTransferAction();
		}

	}
	
	/// <summary>
	/// Cards with IsEnableRedeath go straight to the result scene after a yes/no dialog, with no
	/// sacrifices and their own reincarnate data. Other cards open the re-death material screen
	/// after a fade.
	/// </summary>
	private void BtnTransferAction(){
		MergeCardInfo cardInfo = m_MergeCardDeck.Card[m_MergeCardDeck.FocusCardIndex];
		if (cardInfo.IsEnableRedeath) {
			m_TutorialObject.transform.localPosition = new Vector3(0.0f, -2000.0f, 0.0f);
			Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open("SYSTEMPOP_DEDMAN_REDEATH_01", true, true, false);
			dialog.DidYes += () => {
				dialog.Dispose();
				GameMng.Inst.ZombieMergeInfo.Card = cardInfo;
				GameMng.Inst.ZombieMergeInfo.Type = ZombieMergeDefine.EType.eReDeath;
				GameMng.Inst.ZombieMergeInfo.SetSacrificeList(new int[0]);

				GameMng.Inst.ZombieMergeInfo.SetReDeathData(cardInfo.ReincarnatePoint, cardInfo.ReincarnatePointRatio);
				SetStep(EStep.eMerge);
				SetSubStep((int)ESubStepMerge.eStartRedeath);
				AppMng.Inst.SetNextScene(Define.EScene.eZombieMergeResult, 0.3f, 0.1f, 0.3f);
			};
			dialog.DidNo += () => {
				dialog.Dispose();
			};
		}
		else {

			m_MergeCardDeck.FocusCardIndex = m_MergeCardDeck.searchCardIdxByUniqueID(m_AJUICardScroll.getFocusUid());
			m_MergeCardDeck.SetMergeBaseBySelectCard();
			m_AJUICardScroll.SetBaseCard(m_MergeCardDeck.MergeBase);


			m_PosUniqueID = m_MergeCardDeck.Card[m_MergeCardDeck.FocusCardIndex].UniqueCardID;
			GraphicsMng.Inst.Fade.Out(0.3f);
			GraphicsMng.Inst.Fade.DidEnd += () => {
				this.SetStep(EStep.eFade);
				m_SubMode = ZombieMergeDefine.ESubMode.eSelectReDeath;
				m_IsCngSubMode = true;
				m_TutorialObject.transform.localPosition = new Vector3(0.0f, -2000.0f, 0.0f);
				SceneZombieMergePSP2.InitCursorForSelectMode(m_UIMng.SacrificeList, true);//カーソルリセット
			};
		}
	}

	// とくせい合成画面で とくせい強化 ボタンが押された時
	public void BtnEmpower_OnClick()
	{
		// スクロール止める
		if (!m_AJUICardScroll.IsIdlingScroll) {
			// Here the scroll is stopped only when IsIdlingScroll is false.
			m_AJUICardScroll.StopCardScroll();
		}
		// The skip flag stays set during the fade-out and is cleared when it ends.
		m_AJUICardScroll.cardScrollSkip = true;
		
		m_MergeCardDeck.FocusCardIndex = m_MergeCardDeck.searchCardIdxByUniqueID(m_AJUICardScroll.getFocusUid());
		m_MergeCardDeck.SetMergeBaseBySelectCard();
		m_AJUICardScroll.SetBaseCard(m_MergeCardDeck.MergeBase);


		m_PosUniqueID = m_MergeCardDeck.Card[m_MergeCardDeck.FocusCardIndex].UniqueCardID;

		GraphicsMng.Inst.Fade.Out(0.3f);
		// After the fade, eEmpower sets the base again and starts eFade to build the empower
		// screen.
		GraphicsMng.Inst.Fade.DidEnd += () => {
			
			m_AJUICardScroll.cardScrollSkip = false;

			this.SetStep(EStep.eMerge);
			this.SetSubStep((int)ESubStepMerge.eEmpower);
		};
	}

	// とくせい合成画面で カード回復 ボタンが押された時
	public void BtnAbilityReset_OnClick()
	{
		// スクロール止める
		if (!m_AJUICardScroll.IsIdlingScroll) {
			m_AJUICardScroll.StopCardScroll();
		}
		m_AJUICardScroll.cardScrollSkip = true;

		m_MergeCardDeck.FocusCardIndex = m_MergeCardDeck.searchCardIdxByUniqueID(m_AJUICardScroll.getFocusUid());
		m_MergeCardDeck.SetMergeBaseBySelectCard();
		m_AJUICardScroll.SetBaseCard(m_MergeCardDeck.MergeBase);


		m_PosUniqueID = m_MergeCardDeck.Card[m_MergeCardDeck.FocusCardIndex].UniqueCardID;

		GraphicsMng.Inst.Fade.Out(0.3f);
		// After the fade, eAbilityReset sets the base and fades into the ability reset screen.
		GraphicsMng.Inst.Fade.DidEnd += () => {

			m_AJUICardScroll.cardScrollSkip = false;

			this.SetStep(EStep.eMerge);
			this.SetSubStep((int)ESubStepMerge.eAbilityReset);
		};
	}

	/// <summary>
	/// Closes the cocktail popup, stores the cocktail and idles while the gem request runs. Success
	/// triggers eUseEmpower; didEnd is called whether or not the request succeeds.
	/// </summary>
	public void onCocktailSend(int useNum, CocktailInfo info, System.Action didEnd)
	{
		this.m_UIMng.CocktailList.SetPopup(false, null, null);
		this.m_Cocktail = info;
		int itemIdx = this.m_Cocktail.ItemIndex;
		CocktailDefine.EStatus status = this.m_Cocktail.Status;
		// Passed as the fifth request argument, the slot that onCocktailAbiSend fills with the
		// ability slot to drop.
		int placeholder0 = 0;
		SetStep(EStep.eIdle);
		GameMng.Inst.ZombieMergeInfo.RequestItemConsumeGem(status, itemIdx, useNum, m_MergeCardDeck.MergeBase.UniqueCardID, placeholder0, (bool success) => {
			if (success) {
				SetStep(EStep.eMerge);
				SetSubStep((int)ESubStepMerge.eUseEmpower);
				ZALDENEXApp.SharedInstance.LocalData.Achievement.Update_Cocktail_();
			}
			didEnd();
		});
	}

	/// <summary>
	/// Ability items send a use count of 0. On success the learn dialog runs before eUseEmpower. On
	/// failure, or when the swap is cancelled, the step stays eIdle.
	/// </summary>
	public void onCocktailAbiSend(bool isAbilityMax, CocktailInfo info)
	{
		this.m_Cocktail = info;
		int itemIdx = this.m_Cocktail.ItemIndex;
		CocktailDefine.EStatus status = this.m_Cocktail.Status;
		SetStep(EStep.eIdle);

		if (isAbilityMax) {
			// At the ability limit, the player chooses which current ability the new one replaces,
			// and that slot number goes into the request.
			var addAbility = new CardAbilityInfo(this.m_Cocktail.RiseVal);
			var currentAbility = m_MergeCardDeck.MergeBase.Card.CardAbility;
			// アビリティ入れ替え画面
			m_AbilitySelect.OpenDialog(addAbility, currentAbility, (bool isSelect, int deleteAbilitySlot) => {
				if (isSelect) {
					// 選択されている
					GameMng.Inst.ZombieMergeInfo.RequestItemConsumeGem(status, itemIdx, 0, m_MergeCardDeck.MergeBase.UniqueCardID, deleteAbilitySlot, (bool success) => {
						if (success) {
							m_AbilitySelect.DispLearnDialog(() => {
								SetStep(EStep.eMerge);
								SetSubStep((int)ESubStepMerge.eUseEmpower);
								ZALDENEXApp.SharedInstance.LocalData.Achievement.Update_Cocktail_();
							});
						}
					});
				}
				else {
					// キャンセルされた
					m_AbilitySelect.CloseDialog();
					// Cancel closes the choice dialog and shows a cancel message. No request is
					// sent.
					m_AbilitySelect.DispCancelDialog();

				}
			});
		}
		else {
			// ちから増加量でとくせいレベルMAX超えない場合はそのまま使用
			GameMng.Inst.ZombieMergeInfo.RequestItemConsumeGem(status, itemIdx, 0, m_MergeCardDeck.MergeBase.UniqueCardID, 0, (bool success) => {
				// Below the limit the request goes out directly with slot 0.
				if (success) {
					m_AbilitySelect.DispLearnDialog(() => {
						SetStep(EStep.eMerge);
						SetSubStep((int)ESubStepMerge.eUseEmpower);
						ZALDENEXApp.SharedInstance.LocalData.Achievement.Update_Cocktail_();
					});
				}
			});
		}
	}


	/// <summary>
	/// ソートのレア度ボタンのボタンタイプの更新
	/// </summary>
	/// <param name="bEnable">コマンドは有効？</param>
	private void EnableSortBtnRare(bool bEnable)
	{
		m_AJUICardScroll.SetEnableSortBtnRare(bEnable);
	}

	/// <summary>
	/// ソートの属性ボタンのボタンタイプの更新
	/// </summary>
	/// <param name="bEnable">コマンドは有効？</param>
	private void EnableSortBtnAttribute(bool bEnable)
	{
		m_AJUICardScroll.SetEnableSortBtnAttribute(bEnable);
	}

	// ぢから変換画面で OK ボタンが押された時
	public void BtnSellOK_OnClick()
	{
		// Opens the sell total popup on the next Update.
		SetStep(EStep.eSell);
		SetSubStep((int)ESubStepSell.eShowTotal);
	}

	// ぢから変換確認画面で OK ボタンが押された時
	public void BtnSellYes_OnClick()
	{
		// Sends the selected unique ids. A failed sell is handled like the cancel button.
		ZALDENEXNetManager.SharedInstance.NetAPI.Card.RequestCardSell(GetSelectCardIdxAry(), (bool success) => {
			if (success) {
				RequestCardGetAfterSell();
			} else {
				// キャンセル相当
				BtnSellCancel_OnClick();
			}
		});
	}

	private void RequestCardGetAfterSell() {
		ZALDENEXNetManager.SharedInstance.NetAPI.Card.RequestCardGetList((bool success) => {
			// Refreshes the card list after a sale. Success plays the confirm sound and queues
			// eExecSell. Failure asks to retry and calls itself again while the retry is accepted.
			if (success) {
				//確認の音のみ鳴らし、売却ディアログから抜ける
				SoundMng.Inst.SE.Play(SoundDefine.SE.SND3010, false, false);
				SetStep(SceneZombieMergeEmpower.EStep.eSell);
				SetSubStep((int)SceneZombieMergeEmpower.ESubStepSell.eExecSell);
			} else {
				ZALDENEXApp.SharedInstance.ConnectRetryCheck((bool success2) => {
					if (success2) {
						RequestCardGetAfterSell();
					}
				});
			}
		});
	}

	// ぢから変換確認画面で キャンセル ボタンが押された時
	public void BtnSellCancel_OnClick()
	{
		// Closes the sell popup and unlocks the grid on the next Update.
		SetStep(EStep.eSell);
		SetSubStep((int)ESubStepSell.eCancelSell);
	}

	// とくせい合成画面で 素材を１枚選ぶ ボタンが押された時
	public void BtnSacrificeSingle_OnClick()
	{
		// Goes through eBaseSelect into single pick. From eSelectMerge it picks merge materials;
		// from any other sub-mode it picks re-death materials.
		SetStep(EStep.eMerge);
		SetSubStep((int)ESubStepMerge.eBaseSelect);
		m_ScrollUnite.setNoDispGear(false);
		if (m_SubMode == ZombieMergeDefine.ESubMode.eSelectMerge) {
			m_SubMode = ZombieMergeDefine.ESubMode.eSelectSacrifice_Single;
		}
		else {
			m_SubMode = ZombieMergeDefine.ESubMode.eSelectSacrificeReDeath_Single;
		}
		SceneZombieMergePSP2.InitCursorForCardSelect(m_AJUICardScroll, m_UIMng.SacrificeList, false);//カーソルリセット
	}

	// とくせい合成画面で 素材を複数選ぶ ボタンが押された時
	public void BtnSacrificeMulti_OnClick()
	{
		SetStep(EStep.eMerge);
		SetSubStep((int)ESubStepMerge.eBaseSelect);
		m_ScrollUnite.setNoDispGear(false);
		if (m_SubMode == ZombieMergeDefine.ESubMode.eSelectMerge) {
			m_SubMode = ZombieMergeDefine.ESubMode.eSelectSacrifice_Multi;
		}
		else {
			m_SubMode = ZombieMergeDefine.ESubMode.eSelectSacrificeReDeath_Multi;
		}
		// Cleared so eBaseSelect starts the multi pick with an empty selection.
		m_NoClear = false;
		SceneZombieMergePSP2.InitCursorForCardSelect(m_AJUICardScroll, m_UIMng.SacrificeList, true);//カーソルリセット
	}

	// とくせい合成画面で カードの選択ボタンを押した後の戻るボタンが押された時
	public void BtnMergeSelectOK_OnClick()
	{
		// Moves on to confirmation only when idle with at least one card selected. Otherwise it
		// returns to the merge base screen with the selection cleared.
		if (m_Step == EStep.eIdle && (m_MergeCardDeck.GetSelectListLength() > 0)) {
			SetStep(EStep.eMerge);
			SetSubStep((int)ESubStepMerge.eSacrifice);
			SceneZombieMergePSP2.InitCursorForMargeConfirm(m_UIMng.SacrificeList);//合成用のボタンをアクティベイト
		}
		else {
			InsertCard();
			m_SubMode = ZombieMergeDefine.ESubMode.eSelectMerge;
			ChangeSubMode();
			SceneZombieMergePSP2.InitCursorForSelectMode(m_UIMng.SacrificeList, false);//カーソルリセット
		}
	}

	// とくせい合成画面で OKボタンが押された時
	public void BtnMergeOK_OnClick()
	{
		// Records the merge type and the selected ids, then eStartMerge runs on the next Update.
		GameMng.Inst.ZombieMergeInfo.Type = ZombieMergeDefine.EType.eMerge;
		GameMng.Inst.ZombieMergeInfo.SetSacrificeList(GetSelectCardIdxAry());
		SetStep(EStep.eMerge);
		SetSubStep((int)ESubStepMerge.eStartMerge);
	}

	// とくせい移動画面で カードの選択ボタンを押した後の戻るボタンが押された時
	public void BtnReDeathSelectOK_OnClick()
	{
		// Same rule as BtnMergeSelectOK_OnClick, returning to the re-death base screen instead.
		if (m_Step == EStep.eIdle && (m_MergeCardDeck.GetSelectListLength() > 0)) {
			SetStep(EStep.eMerge);
			SetSubStep((int)ESubStepMerge.eSacrifice);
			SceneZombieMergePSP2.InitCursorForMargeConfirm(m_UIMng.SacrificeList);//合成用のボタンをアクティベイト
		}
		else {
			InsertCard();
			m_SubMode = ZombieMergeDefine.ESubMode.eSelectReDeath;
			ChangeSubMode();
			SceneZombieMergePSP2.InitCursorForSelectMode(m_UIMng.SacrificeList, false);//カーソルリセット
		}
	}

	// とくせい移動画面で OKボタンが押された時
	public void BtnReDeathOK_OnClick()
	{

		// Runs the rare check, then the equip check. When IsReDeath holds, a yes/no dialog and a
		// prepare request come first, and on success the mode and sub-mode are stored so Start
		// resumes in eResult after the result scene.
		CheckSuperRareCard((bool isResponceOK)=>{
			if(isResponceOK){
				CheckFirstEquipCard(true, () => {
					if (m_MergeCardDeck.IsReDeath()) {
						Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open("SYSTEMPOP_DEDMAN_REDEATH_01", true, true, false);
						dialog.DidYes += () => {
							dialog.Dispose();

							GameMng.Inst.ZombieMergeInfo.RequestCardReincarnatPrepare(m_MergeCardDeck.MergeBase.UniqueCardID, GetSelectCardIdxAry(), (bool success) => {
								if (success) {
									// 素材選択からリクエスト送信とその結果受付が終わっている状態でリザルトを呼び出す
									GameMng.Inst.ZombieMergeInfo.Mode = ZombieMergeDefine.EMode.eMerge;
									GameMng.Inst.ZombieMergeInfo.SubMode = ZombieMergeDefine.ESubMode.eSelectReDeath;
									GameMng.Inst.ZombieMergeInfo.Card = m_MergeCardDeck.MergeBase;
									GameMng.Inst.ZombieMergeInfo.Type = ZombieMergeDefine.EType.eReDeath;
									GameMng.Inst.ZombieMergeInfo.SetSacrificeList(GetSelectCardIdxAry());
									GameMng.Inst.ZombieMergeInfo.SetReDeathData(m_MergeCardDeck.GetTotalReDeathPoint(), m_MergeCardDeck.GetTotalReDeathPointRatio());
									AppMng.Inst.SetNextScene(Define.EScene.eZombieMergeResult, 0.3f, 0.1f, 0.3f);

									SetStep(EStep.eMerge);
									SetSubStep((int)ESubStepMerge.eStartRedeath);
								}
							});
						};
						dialog.DidNo += () => {
							dialog.Dispose();
						};
					}
					else {
						// 素材選択からリクエスト送信とその結果受付が終わっている状態でリザルトを呼び出す
						GameMng.Inst.ZombieMergeInfo.Card = m_MergeCardDeck.MergeBase;
						GameMng.Inst.ZombieMergeInfo.Type = ZombieMergeDefine.EType.eReDeath;
						GameMng.Inst.ZombieMergeInfo.SetSacrificeList(GetSelectCardIdxAry());
						GameMng.Inst.ZombieMergeInfo.SetReDeathData(m_MergeCardDeck.GetTotalReDeathPoint(), m_MergeCardDeck.GetTotalReDeathPointRatio());

						SetStep(EStep.eMerge);
						SetSubStep((int)ESubStepMerge.eStartRedeath);
						AppMng.Inst.SetNextScene(Define.EScene.eZombieMergeResult, 0.3f, 0.1f, 0.3f);
					}
				});
			}
		});
	}
	
	// フォーカス一枚を選択させるよ ゾンビカプセル旅立ちの時
	public void BtnSingleReSelect_OnClick()
	{
		// Restarts a single pick with an empty selection, of the same kind as the current confirm
		// screen.
		m_MergeCardDeck.ClearSelectList();
		SetStep(EStep.eMerge);
		SetSubStep((int)ESubStepMerge.eBaseSelect);
		if (m_SubMode == ZombieMergeDefine.ESubMode.eReDeathConfirm) {
			m_SubMode = ZombieMergeDefine.ESubMode.eSelectSacrificeReDeath_Single;
		}
		else {
			m_SubMode = ZombieMergeDefine.ESubMode.eSelectSacrifice_Single;
		}
		SceneZombieMergePSP2.InitCursorForCardSelect(m_AJUICardScroll, m_UIMng.SacrificeList, false);//カーソルリセット
	}
	
	// 複数枚選択させるよ ゾンビカプセル旅立ちの時
	public void BtnMultiReSelect_OnClick()
	{
		// Not available during the tutorial. m_NoClear keeps the current selection through
		// eBaseSelect.
		if (!TutorialMng.Inst.IsEnd) {
			return;
		}
		m_UIMng.SacrificeList.DeleteList();	//選定カードリストをクリア
		m_NoClear = true;
		SetStep(EStep.eMerge);
		SetSubStep((int)ESubStepMerge.eBaseSelect);
		bool isRedeath = (m_SubMode == ZombieMergeDefine.ESubMode.eReDeathConfirm);
		if (isRedeath) {
			m_SubMode = ZombieMergeDefine.ESubMode.eSelectSacrificeReDeath_Multi;
		}
		else {
			m_SubMode = ZombieMergeDefine.ESubMode.eSelectSacrifice_Multi;
		}
		SceneZombieMergePSP2.InitCursorForCardSelect(m_AJUICardScroll, m_UIMng.SacrificeList, true);//カーソルリセット
	}

	/// <summary>
	/// Asks for confirmation only when the deck reports a rare card. didEnd gets true for yes or no
	/// dialog, and false for no.
	/// </summary>
	private void CheckSuperRareCard(System.Action<bool> didEnd){
		if(m_MergeCardDeck.IsRareCard()){
			Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open("SYSTEMPOP_DEDMAN_MIX_00", true, true, false);
			dialog.DidYes += () => {
				dialog.Dispose();

				didEnd(true);
			};
			dialog.DidNo += () => {
				dialog.Dispose();
				didEnd(false);
			};
		}
		else{
			didEnd(true);
		}
	}

	/// <summary>
	/// Shows a one-time notice when an equipped card is among the materials and that kind's flag is
	/// not yet set. On OK it sets the deck flag and the tutorial flag, writes the local data, then
	/// continues. didEnd runs only after OK or when no notice is needed.
	/// </summary>
	private void CheckFirstEquipCard(bool isRedeath, System.Action didEnd){

		string template = isRedeath ? "SYSTEMPOP_DEDMAN_REDEATH_03" : "SYSTEMPOP_DEDMAN_MIX_18" ;
		bool isFirstFlag = isRedeath ? m_MergeCardDeck.IsReDeathFirstEquip : m_MergeCardDeck.IsMergeFirstEquip;

		if (m_MergeCardDeck.IsEquipCard() && !isFirstFlag) {

			Dialog_SystemOk dialog = Dialog_SystemOk.Open(template, true, true, true);
			dialog.DidOk += () => {
				//チュートリアルを終わる
				if (isRedeath) {
					m_MergeCardDeck.IsReDeathFirstEquip = true;
					ZALDENEXApp.SharedInstance.LocalData.Tutorial.SetFlag(ZALDENEX.ETutorial.eCardReDeathWithEquip);
				}else{
					m_MergeCardDeck.IsMergeFirstEquip = true;
					ZALDENEXApp.SharedInstance.LocalData.Tutorial.SetFlag(ZALDENEX.ETutorial.eCardMergeWithEquip);

				}
				ZALDENEXApp.SharedInstance.LocalData.WriteToTutorialData();


				dialog.Dispose();
				didEnd();
			};
		}
		else{
			didEnd();
		}

	}
}
