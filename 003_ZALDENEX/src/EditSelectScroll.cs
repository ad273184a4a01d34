/*
 * Drives a horizontal card carousel. Cards sit 351 units apart in m_fPosX, and drag input or
 * momentum shifts them all by m_fMoveX each frame. UpdateTransform then turns those logical
 * positions into compressed display positions and scales, so the card nearest x=0 is full size and
 * the others shrink. Update runs input, transform, focus, head index and focus texture in that
 * order once per frame. The Set methods read the state Update leaves and map slot numbers through
 * m_iHeadIdx. When input stops, momentum decays and m_AutoScr eases the focused card back to x=0
 * over ten frames.
 */
using UnityEngine;

/// <summary>
/// 編集画面用スクロールクラス
/// </summary>
class EditSelectScroll {
  /// <summary>
  /// Slot count for the debug constructor, which leaves m_CardAry null, so isUpdate stays false and
  /// Update returns false for that instance.
  /// </summary>
  public static int DEBUG_CARD_NUM = 10;
	enum EScrDir {
		eIdle		= 0,
    eRight	= 1,
    eLeft		= 2,
  }
  private const float SCROLL_SCALE    = 3f;	// スクロールスケール
	private const float SLOW_RATIO      = 0.2f;	// スクロール限界時の移動減退割合
	/// <summary>
	/// Each frame without input, momentum keeps 80% of itself (20% past an end), so a move of 100
	/// falls to 80, 64, and so on until it drops below 9.6 and is zeroed.
	/// </summary>
	private const float ATTE_RATIO      = 0.8f;	// スクロール移動減退割合
	private CardInfo    m_Disp          = null;
	private CardInfo[]  m_CardAry       = null;
	/// <summary>
	/// Shift added to every m_fPosX this frame; it is the negated drag, the decaying momentum, or
	/// the ease step.
	/// </summary>
	private float       m_fMoveX        = 0;
	/// <summary>
	/// Card index shown in slot 0; it is always the focus index minus one, floored at 0.
	/// </summary>
	private int         m_iHeadIdx      = 0;
	/// <summary>
	/// Logical x of each card relative to the center; the focus is whichever card gets the largest
	/// scale from these.
	/// </summary>
	private float[]     m_fPosX         = new float[0];
  /// <summary>
  /// Display x after UpdateTransform compresses the shrunken cards together; this is what colliders
  /// and the range check use.
  /// </summary>
  private float[]     m_fObjPosX      = new float[0];
  private float[]     m_fScale        = new float[0];
  private bool        m_bUpdate       = false;
  private bool        m_bScrLimit     = false;
  /// <summary>
  /// Drag distance summed since input started moving; moves stay suppressed until it reaches 60.
  /// </summary>
  private float       m_Backlash      = 0;
  private int         m_iFocusIdx     = 0;
  private EScrDir     m_ScrDir        = EScrDir.eIdle;
  private UISprite    m_FocusTexSprite = null;
  private string      m_FocusTexFileName = string.Empty;
	private AJUICardScroll m_AJUICardScroll = null;
  /// <summary>
  /// Ten-frame linear ease that returns the focused card to x=0 once scrolling stops.
  /// </summary>
  private CAutoScroll m_AutoScr       = new CAutoScroll(10);

  /// <summary>
  /// DEBUG用コンストラクタ
  /// </summary>
  public EditSelectScroll(AJUICardScroll CardScroll)
  {
		m_AJUICardScroll = CardScroll;
    int cardNum = DEBUG_CARD_NUM;
    m_fPosX       = new float[cardNum];
    m_fObjPosX    = new float[cardNum];
    m_fScale      = new float[cardNum];
    for(int no=0; no<cardNum; no++)
    {
      // Card no starts at 351*no, e.g. card 2 at 702, and every card begins at minimum scale until
      // the first UpdateTransform.
      m_fPosX[no]     = (int)maxSize.x * no;
      m_fObjPosX[no]  = m_fPosX[no];
      m_fScale[no]    = minScale;
    }
  }

  /// <summary>
  /// コンストラクタ
  /// </summary>
  public EditSelectScroll(CardInfo[] cards)
  {
    m_CardAry = cards;
    // A null array leaves the three arrays empty, so CardNum is 0 and Update returns false.
    if (cards == null)
    {
      return;
    }
    m_fPosX       = new float[m_CardAry.Length];
    m_fObjPosX    = new float[m_CardAry.Length];
    m_fScale      = new float[m_CardAry.Length];
    for(int no=0; no<m_CardAry.Length; no++)
    {
      m_fPosX[no]     = (int)maxSize.x * no;
      m_fObjPosX[no]  = m_fPosX[no];
      m_fScale[no]    = minScale;
    }
  }

  /// <summary>
  /// コンストラクタ
  /// </summary>
	/// <param name="CardScroll">カードスクロールガワークラス</param>
  /// <param name="cards">表示カードリスト</param>
  /// <param name="startIndex">初期フォーカスインデックス</param>
  public EditSelectScroll(AJUICardScroll CardScroll, CardInfo[] cards, int startIndex) : this(cards)
  {
		m_AJUICardScroll = CardScroll;
    // Out-of-range start indices are clamped into 0..CardNum-1; with no cards the focus stays 0.
    if (startIndex < 0)
    {
      m_iFocusIdx   = 0;
    }
    else if (startIndex < CardNum)
    {
      m_iFocusIdx   = startIndex;
    }
    else
    {
      m_iFocusIdx   = CardNum - 1;
      if (m_iFocusIdx < 0)
      {
        m_iFocusIdx = 0;
      }
    }
    // Head sits one before the focus, so the focus lands in slot 1 of the Base/Focus/Dest order;
    // with focus 0 it lands in slot 0.
    if (m_iFocusIdx > 0)
    {
      m_iHeadIdx    = m_iFocusIdx - 1;
    }
    // A null array returns here and leaves m_Disp null.
    if (m_CardAry == null)
    {
      return;
    }
    if (m_iFocusIdx < m_CardAry.Length)
    {
      m_Disp      = m_CardAry[m_iFocusIdx];
    }
    else
    {
      m_Disp      = null;
    }
  }

  /// <summary>
	/// UIカードスクロールグリッドが更新されたか
  /// </summary>
  /// <value>true: 更新された</value>
  public bool isUpdateDisp
  {
    get { return m_bUpdate;          }
    set {}
  }

  /// <summary>
  /// 表示するカード情報
  /// </summary>
  /// <value>カード情報</value>
  public CardInfo dispCard
  {
    get { return m_Disp;          }
    set {}
  }

  /// <summary>
  /// 処理するカードの数
  /// </summary>
  /// <value>カードの数</value>
  public int CardNum
  {
    // Zero whenever there are no cards, so distance and range return 0 instead of indexing empty
    // arrays.
    get { return (isUpdate)?m_fPosX.Length:0; }
    set {}
  }

  /// <summary>
  /// 表示するカードの番号(1から始まります)
  /// </summary>
  /// <value>カードの番号</value>
  public int FocusIdex
  {
    get { return m_iFocusIdx + 1; }
    set {}
  }

  /// <summary>
  /// スクロールが止まっているか
  /// </summary>
  /// <value>true: 止まっている</value>
  public bool isIdle
  {
    // Idle only once no drag direction is set and the ease has run all ten frames.
    get { return (m_ScrDir == EScrDir.eIdle && m_AutoScr.isLimit); }
  }

  /// <summary>
  /// カードの表示開始位置x座標
  /// </summary>
  /// <value>カードの表示開始位置x座標</value>
  public float distance
  {
    get 
    {
      if (CardNum == 0)
      {
        return 0;
      }
      // Once settled, card 0's logical x is -351 times the focused index, so centering card 2
      // gives 702; the value runs from 0 at the first card up to range at the last.
      return -m_fPosX[0];
    }
  }

  /// <summary>
  /// カードの表示範囲x座標
  /// </summary>
  /// <value>カードの表示範囲x座標</value>
  public float range
  {
    get 
    {
      if (CardNum == 0)
      {
        return 0;
      }
      // Logical distance from the first card to the last, e.g. 1404 for five cards.
      return maxSize.x * (m_CardAry.Length - 1);
    }
  }

  /// <summary>
  /// 処理するデータがあるか
  /// </summary>
  /// <value>処理するデータがあるか</value>
	public bool isUpdate
  {
		get
    {
			return (m_CardAry != null && m_CardAry.Length > 0);
    }
  }

  /// <summary>
  /// カードの最大サイズ
  /// </summary>
  /// <value>カードの最大サイズ</value>
	private Vector3 maxSize
	{
		get
		{
			return new Vector3(351, 527, 1);
		}
	}
		
  /// <summary>
  /// カードの最小サイズ
  /// </summary>
  /// <value>カードの最小サイズ</value>
	private Vector3 minSize
	{
		get
		{
			return new Vector3(120, 180, 1);
		}
	}

  /// <summary>
  /// カード（最小）移動割合
  /// </summary>
  /// <value>カードの移動割合</value>
	private float moveRate
	{
		get
		{
			// Truncated to an integer: 351/120 is 2.925, so drag input is multiplied by 2.
			return (int)(maxSize.x / minSize.x);
		}
	}

  /// <summary>
  /// カードの最大スケール
  /// </summary>
  /// <value>カードの最大スケール</value>
	private float maxScale
	{
		get
		{
			return 1f;
		}
	}

  /// <summary>
  /// カードの最小スケール
  /// </summary>
  /// <value>カードの最小スケール</value>
	private float minScale
	{
		get
		{
			return 0.345f;
		}
	}

  /// <summary>
  /// スクロールが画面制限にかかっているか
  /// </summary>
  /// <value>true: 制限にかかっている</value>
	private bool isScrLimit
	{
		get
		{
			// Set by UpdateFocus when no card scales above minScale. Since cards are 351 apart,
			// that only happens when the center lies past an end of the list.
			return m_bScrLimit;
		}
	}

	/// <summary>
	/// Returns false when there are no cards, or when input was absent or refused by isInput, and
	/// true otherwise.
	/// </summary>
	public bool Update(bool isInput = true)
	{	
    bool bEnable = false;
		// While the grid reports it is not valid, or scrolling is skipped, input and momentum
		// handling are bypassed and the previous m_fMoveX is applied again.
		if (m_AJUICardScroll.m_UICardGrid != null && m_AJUICardScroll.m_UICardGrid.GetGridValid() == false){ bEnable = true; }
		if (m_AJUICardScroll.cardScrollSkip){bEnable = true;} 
		if (isUpdate == false){ return false; }
    bool isChange = true;
    // 入力禁止
		if( !bEnable )
		{
			
	    // With no touch, or input refused by the caller, the cards coast and settle instead of
	    // following a drag.
	    if (InputMng.Inst.IsInput() == false || isInput == false)
	    {
	      isChange = false;
	      if (isScrLimit)
	      {
	        m_fMoveX *= SLOW_RATIO;
	      }
	      else
	      {
	        m_fMoveX *= ATTE_RATIO;
	      }
	      // Momentum below 9.6 (8% of the 120 minimum width) ends the drag. If a direction was
	      // active, the ease restarts from the focused card's current x toward 0.
	      if (Mathf.Abs(m_fMoveX) < (minSize.x * 0.08f))
	      {
	        m_fMoveX = 0;
	        if (m_ScrDir != EScrDir.eIdle)
	        {
	          m_AutoScr.Reset();
	          m_AutoScr.Set(m_fPosX[m_iFocusIdx], 0);
	        }
	        m_ScrDir = EScrDir.eIdle;
	      }
	      // A fresh instance also lands here: its ease has both ends at 0, so the first idle frame
	      // moves the focused card straight to x=0, e.g. by -702 when starting on index 2.
	      if (m_ScrDir == EScrDir.eIdle)
        {
          // Once the ease finishes, its ends are set to 0, so GetValue returns 0 and the focused
          // card is pinned at x=0 on every idle frame.
          if (m_AutoScr.isLimit)
          {
	          m_AutoScr.Set(0, 0);
          }
          m_AutoScr.Update();
          // Moves by the gap between the eased value and the focus position. Starting at 100,
          // frame 1 gives 90-100 = -10 and frame 2 gives 80-90 = -10, reaching 0 after ten frames.
          m_fMoveX = m_AutoScr.GetValue() - m_fPosX[m_iFocusIdx];
        }
	      // Backlash restarts, so the next drag must again pass the 60-unit dead zone.
	      m_Backlash = 0;
	    }
	    else
	    if (isUpdate)
	    {
	      // Direction follows the sign of the raw scroll x; a zero reading keeps the previous
	      // direction.
	      if (InputMng.Inst.Scroll.Real.x > 0)
	      {
	        m_ScrDir = EScrDir.eRight;
	      }
	      else
	      if (InputMng.Inst.Scroll.Real.x < 0)
	      {
	        m_ScrDir = EScrDir.eLeft;
	      }
	      // Past either end the drag is damped to 3*0.2 = 0.6 times the input; otherwise it is 2*3
	      // = 6 times the input.
	      if (isScrLimit)
	      {
	        m_fMoveX = InputMng.Inst.Scroll.Value.x * SCROLL_SCALE * SLOW_RATIO;
	      }
	      else
	      {
	        m_fMoveX = InputMng.Inst.Scroll.Value.x * moveRate * SCROLL_SCALE;
	      }
	      m_fMoveX *= -1;
	      if (m_fMoveX == 0)
	      {
	        m_Backlash = 0;
	      }
	      else
	      {
	        m_Backlash += Mathf.Abs(m_fMoveX);
	        // Until 60 units accumulate, the drag neither moves the cards nor sets a direction.
	        if (m_Backlash < 60)
	        {
	          m_fMoveX = 0;
	          m_ScrDir = EScrDir.eIdle;
	        }
	      }
	    }
    
		}
    UpdateTransform();
    UpdateFocus();
    UpdateHeadIndex();
    UpdateFocusTex();
    return isChange;
  }

  /// <summary>
  /// 現在の座標計算
  /// </summary>
  private void UpdateTransform()
  {
    // All logical positions shift together, so their 351 spacing is kept, and display positions
    // are rebuilt from them each frame.
    for(int no=0; no<m_fPosX.Length; no++)
    {
      m_fPosX[no]     += m_fMoveX;
      m_fObjPosX[no]  =  m_fPosX[no];
    }
    // 231 is the width lost when a card shrinks from 351 to 120; posSide carries how far cards
    // right of center must be pulled left.
    int modMinMaxSize = (int)(maxSize.x - minSize.x);
    int posSide   = 0;
    int afterSide = 0;
    float posScale  = 0;
    float posX      = 0;
    for(int no=0; no<m_fPosX.Length; no++)
    {
      posX  = m_fPosX[no];
      if (posX > 0)
      {
        m_fObjPosX[no]  -= posSide;
      }
      else
      {
        m_fObjPosX[no]  += posSide;
      }
      posScale  = Mathf.Abs(posX);
      // Cards a full width or more away sit at minScale, and each far-right card adds 231 to the
      // pull. With focus at 0, cards at 351, 702 and 1053 display at 351, 471 and 591, which is
      // 120 apart. Each far-left card shifts 231 toward center and leaves posSide unchanged.
      if (posScale >= maxSize.x)
      {
        if (posX < 0)
        {
          m_fObjPosX[no]  += modMinMaxSize;
          posSide         -= modMinMaxSize;
        }
        m_fScale[no]  = minScale;
        posSide += modMinMaxSize;
        afterSide = 0;
      }
      else
      {
        // Cards within one width scale linearly: scale 1 at x=0, 0.6725 at 175.5, approaching
        // 0.345 near 351.
        float kaiten = posScale / maxSize.x;
        m_fScale[no]  = maxScale * (1 - kaiten) + minScale * kaiten;
        // afterSide is how much wider this card is than a minimum card, and diffSide is the rest
        // of the 231; the full-size card gives 231 and 0.
        afterSide = (int)(maxSize.x * m_fScale[no] - minSize.x);
        float diffSide = maxSize.x - minSize.x - afterSide;
        // A near card right of center adds its shortfall to the pull on later cards; one left of
        // center instead pushes itself and the card before it toward center.
        if (posX > 0)
        {
          posSide += (int)diffSide;
        }
        else
        {
          m_fObjPosX[no]      += diffSide;
          if (no > 0)
          {
            m_fObjPosX[no-1]  += diffSide;
          }
        }
      }
    }
  }

  /// <summary>
  /// 最も大きいスケール値からフォーカス位置を算出
  /// </summary>
  private void UpdateFocus()
  {
    // Starting at minScale means a card wins the focus only when it is strictly larger. If every
    // card is at minimum, the old focus stays and m_bScrLimit is set. Ties keep the lower index.
    float scale = minScale;
    int   index = m_iFocusIdx;
    m_bScrLimit  = true;
    for(int no=0; no<m_fScale.Length; no++)
    {
      if (scale < m_fScale[no])
      {
        scale       = m_fScale[no];
        m_iFocusIdx = no;
        m_bScrLimit  = false;
      }
    }
    // True only on a frame where the focus index changed; read through isUpdateDisp.
    m_bUpdate = (index != m_iFocusIdx);
    if (isUpdate == false)
    {
      return;
    }
    m_Disp    = m_CardAry[m_iFocusIdx];
  }

  /// <summary>
  /// 表示するサムネイルの上限・下限となるインデックスを算出
  /// </summary>
  private void UpdateHeadIndex()
  {
    if (m_iFocusIdx == 0)
    {
      m_iHeadIdx = m_iFocusIdx;
    }
    else
    {
      m_iHeadIdx = m_iFocusIdx - 1;
    }
  }

  /// <summary>
  /// フォーカス位置のサムネイルのテクスチャーを更新
  /// </summary>
  private void UpdateFocusTex()
  {
    if (m_FocusTexSprite == null)
    {
      return;
    }
    // Runs only after scrolling has fully settled, and only while the sprite name contains the
    // focus file name without equaling it. It then reloads the focused thumbnail from the eCard
    // atlas in place of the eSmall load made by SetCardTexture.
    if (isIdle && m_FocusTexSprite.spriteName.Contains(m_FocusTexFileName) && !m_FocusTexSprite.spriteName.Equals(m_FocusTexFileName))
    {
      ZALDENEXApp.SharedInstance.CardAssets.LoadCardAtlas(CardResourceDefine.ESpriteType.eCard, m_FocusTexFileName, m_FocusTexSprite, null, ResourceManagerBase.LoadType.Coroutin, false);
    }
  }

  /// <summary>
  /// スプライトの表示・非表示
  /// </summary>
  /// <param name="obj">Unityゲームオブジェクト</param>
  /// <param name="isEnable">true: 表示</param>
  private void SetEnableSprite(GameObject obj, bool isEnable)
  {
    // Sprites under a MarkScaing parent are multiplied, so hiding zeroes them but showing keeps
    // the alpha they already have; other sprites are set straight to 1 or 0.
    UISprite[] sprites  = obj.transform.GetComponentsInChildren<UISprite>();
    MarkScaing mark     = null;
    foreach(UISprite sprite in sprites)
    {
      mark  = sprite.transform.parent.GetComponent<MarkScaing>();
      if (mark == null)
      {
        sprite.alpha  = isEnable?1:0;
      }
      else
      {
        sprite.alpha  *= isEnable?1:0;
      }
    }
  }

  /// <summary>
  /// デバッグ用表示
  /// </summary>
  public void DebugDisp()
  {
  }

  /// <summary>
  /// カード表示位置インデックスに該当するカードの一意識別ID取得
  /// </summary>
  /// <returns>一意識別ID</returns>
  /// <param name="cardNo">設定されているカードのインデックス</param>
  public int GetUniqueCardId(int cardNo)
  {
    // Slot numbers are offsets from m_iHeadIdx, e.g. focus 4 gives head 3, so slot 1 maps to card
    // 4; a slot past the last card gives -1.
    int index = m_iHeadIdx + cardNo;
    if (index >= m_CardAry.Length)
    {
      return -1;
    }
    return m_CardAry[index].UniqueCardID;
  }

  /// <summary>
  /// カードインデックスから一意識別ID取得
  /// </summary>
  /// <returns>一意識別ID</returns>
  /// <param name="cardNo">元となるカード配列のインデックス</param>
  public int GetUniqueCardIdbyIdx(int cardNo)
  {
    if (cardNo >= m_CardAry.Length)
    {
      return -1;
    }
    return m_CardAry[cardNo].UniqueCardID;
  }

  /// <summary>
  /// Cardのタッチセットの位置
  /// </summary>
	public void SetTransform(int scrNo, BoxCollider col)
	{
    // With no cards, or for a slot past the last card, the collider is disabled so the slot cannot
    // be touched.
    if (!isUpdate || (m_iHeadIdx + scrNo) >= m_fPosX.Length)
    {
      col.enabled = false;
      return;
    }
    col.enabled = true;
    // y lifts a card by up to 8*(1-0.345) = 5.24 as it grows to full size, and its scale matches
    // the display scale.
    col.transform.localPosition = new Vector3(m_fObjPosX[m_iHeadIdx + scrNo], 8f * (m_fScale[m_iHeadIdx + scrNo] - minScale), 0);
    col.transform.localScale    = new Vector3(m_fScale[m_iHeadIdx + scrNo], m_fScale[m_iHeadIdx + scrNo], 1);
	}

  /// <summary>
  /// カードのテクスチャアトラスを設定
  /// </summary>
  /// <param name="scrNo">0: Base 1: Focus 2: Dest</param>
  /// <param name="tex">カードUI</param>
  public void SetCardTexture(int scrNo, EditCardTex tex)
  {
    if (!isUpdate || (m_iHeadIdx + scrNo) >= m_fPosX.Length)
    {
      return;
    }
    int cardId  = m_CardAry[m_iHeadIdx + scrNo].BaseCardID;
    string str  = CardResources.GetFileName(cardId);
    UISprite spr = tex.transform.FindChild("Background").GetComponent<UISprite>();
    // サムネイル表示
    spr.alpha     = 1;
    // The focused slot's sprite and file name are kept so UpdateFocusTex can upgrade them once
    // scrolling settles.
    if (m_iHeadIdx + scrNo == m_iFocusIdx)
    {
      m_FocusTexSprite  = spr;
      m_FocusTexFileName = str;
    }
    ZALDENEXApp.SharedInstance.CardAssets.LoadCardAtlas(CardResourceDefine.ESpriteType.eSmall, str, spr, delegate{}, ResourceManagerBase.LoadType.Coroutin, false);
  }

  /// <summary>
  /// デッキ番号を設定
  /// </summary>
  /// <param name="type">デッキの種類</param>
  /// <param name="scrNo">0: Base 1: Focus 2: Dest</param>
  /// <param name="mark">デッキ番号</param>
  public void SetDeckNo(ref PlayerDeckInfo.EDeck type, int scrNo, MarkScaing mark)
  {
    // An empty slot shows symbol -1.
    if (!isUpdate || (m_iHeadIdx + scrNo) >= m_fPosX.Length)
    {
      mark.SetDeckSimbol(-1);
      return;
    }
    DeckInfo dinfo = AppMng.Inst.GameMng.PlayerInfo.Deck.GetDeck(type);
    mark.SetDeckSimbol(type, dinfo.SeekCard(m_CardAry[m_iHeadIdx + scrNo]));
  }

  /// <summary>
  /// 合成素材カードの番号を登録
  /// </summary>
	public void SetDeckNoForMerge(ZMEUICardGrid m_UICardGrid,int scrNo, MarkScaing mark)
  {
    if (!isUpdate || (m_iHeadIdx + scrNo) >= m_fPosX.Length)
    {
      mark.SetDeckSimbol(-1);
      return;
    }
    // Both the field deck and the battle deck are searched, so the mark can show membership in
    // either.
    DeckInfo dinf_field   = AppMng.Inst.GameMng.PlayerInfo.Deck.GetDeck(PlayerDeckInfo.EDeck.eField);
    DeckInfo dinf_battle  = AppMng.Inst.GameMng.PlayerInfo.Deck.GetDeck(PlayerDeckInfo.EDeck.eBattle);
    
    CardInfo cardinfo     = m_CardAry[m_iHeadIdx + scrNo];
    int       seek_field  = dinf_field.SeekCard(cardinfo);
    int       seek_battle = dinf_battle.SeekCard(cardinfo);
		
		bool ChkSelectUnite = false;
		if(m_UICardGrid != null)
		{
			ChkSelectUnite = m_UICardGrid.GetSelectUnite(cardinfo.UniqueCardID);
		}


		// The card's trade-disabled flag counts only while the scroll is in trade mode.
		bool isDisableTrade = false;
		if (m_AJUICardScroll.TradeMode) { isDisableTrade = cardinfo.BaseCard.DisableTrade; }

    mark.SetDeckSimbolForMerge(seek_field, seek_battle,ChkSelectUnite, isDisableTrade);
  }

	/// <summary>
	/// Cards the disp.
	/// </summary>
  public void SetCardDisp(int scrNo, GameObject obj)
  {
    // A slot past the last card has its sprites hidden rather than its object disabled.
    if (!isUpdate || (m_iHeadIdx + scrNo) >= m_fPosX.Length)
    {
			SetEnableSprite(obj, false);
      return;
    }
    SetEnableSprite(obj, true);
  }

  /// <summary>
  /// 左右の座標を限界まで出したか。
  /// </summary>
  /// <returns><c>true</c>, if scroll in limit range was ised, <c>false</c> otherwise.</returns>
  public bool isScrollInLimitRange()
  {
    // Having no cards counts as being in range.
    if (m_fObjPosX.Length == 0)
    {
      return true;
    }
    // 左端でまだスクロール余裕があるか
    if (0 < m_fObjPosX[0])
    {
      return false;
    }
    // 右端でまだスクロール余裕があるか
    if (m_fObjPosX[m_fPosX.Length - 1] < 0)
    {
      return false;
    }
    return true;
  }
}
