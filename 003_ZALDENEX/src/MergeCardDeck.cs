/**
 * @file	MergeData.cs
 * @brief	合成するカードのデータ
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using ZALDENEX;
using ZALDENEX.Net;

/// <summary>
/// Holds the cards of the merge and sell/ReDeath flows as MergeCardInfo wrappers: one is the chosen
/// base, IsDelete flags mark the selected materials, and the estimate methods compute cost, level,
/// exp and reincarnation points from these. A separate UID selection list drives the sell flow and
/// is copied into IsDelete by UpdateSelectList.
/// </summary>
public class MergeCardDeck
{
	protected	MergeCardInfo[]		m_Card;				/*! 合成に使用するカード */
	/// <summary>
	/// SetMergeCard points this at the same array as m_Card; SetDelete and ResetDelete write to
	/// both, and base lookups search this array.
	/// </summary>
	protected	MergeCardInfo[]		m_CardOrigin;		/*! 合成に使用するカード(初期化用))  */
	protected	MergeCardInfo		m_MergeBase;		/*! ベースとなるカード */
	/// <summary>
	/// Index into m_CardOrigin; EmPowerExec uses it to write the base back into m_Card.
	/// </summary>
	protected	int					m_MergeBaseIdx;		/*! ベースとなるカードのインデックス */
	protected	int					m_CardMax;			/*! カードの数 */
	protected	int					m_FocusCardIndex;	/*! ベースとなるカードを選ぶときのフォーカスカードのインデックス */
	private		int					m_TotalCost;		/*! 合成で使うコスト */
	private		int					m_TotalLevel;		/*! 合成した時のレベルの予定表示 */
	private		int					m_TotalExp;			/*! 合成で増える経験値の予定表示 */
	private		int					m_TotalPoint;		/*! 転生点 */

	private const int CARD_SELECT_LIMIT = 50;                                            //!< 物売りモード時の間一度に選択できる最大値
	private const int CARD_SELECT_LIMIT_TUTORIAL = 3;                                    //!< 物売りモード時の間一度に選択できる最大値
	private const int INVALID_DATA = -1;
	[SerializeField]
	private List<int> m_SelectList = new List<int>();       //!< 物売りモード時の選択したカード
	[SerializeField]
	private int m_SelectListLimit = INVALID_DATA;                                  //!< カードの選択数制限 -1 ＝ 無制限

	public MergeCardInfo[] Card {
        get { return this.m_Card; }
        set{ this.m_Card = value; }
    }

    public MergeCardInfo MergeBase {
        get { return this.m_MergeBase; }
        set{ this.m_MergeBase = value; }
    }

    public int CardMax {
        get { return this.m_CardMax; }
        set{ this.m_CardMax = value; }
    }
	public bool IsMergeFirstEquip { get; set; }		// 合成フローの最初が装備選択になるかだった
	public bool IsReDeathFirstEquip { get; set; }   // 物売りフローの最初が装備選択になるかだった

	/// <summary>
	/// Snapshot of the materials used in the last full MergeEstimate, used to skip recalculation
	/// when the selection has not changed.
	/// </summary>
	private List<MergeCardInfo> selectedCardDelay = new List<MergeCardInfo>();

    /// <summary>
    /// With CardMax 0 the clamp range collapses to 0, so the index is 0 even for an empty set.
    /// </summary>
    public int FocusCardIndex {
        get { return this.m_FocusCardIndex; }
        // The upper bound is the last valid index, m_CardMax - 1.
        set{ this.m_FocusCardIndex = Mathf.Clamp(value, 0, Mathf.Max(this.m_CardMax - 1, 0)); }
    }

	/**
	 * @brief	物売りモードで選択したカードを返す 
	 * @return	選択したカードのリスト
	 */
	public int[] GetSelectList()
	{
		return m_SelectList.ToArray();
	}
	/**
	 * @brief	物売りモードの選択数を返す
	 * @return	選択したカードのリスト長さ
	 */
	public int GetSelectListLength()
	{
		return m_SelectList.Count;
	}

	/**
	 * @brief	初期化 
	 * @param	CardInfo[]
	 */
	public void Init(CardInfo[] cardAry)
	{
		// The tutorial flags are read before the cards are converted.
		IsMergeFirstEquip = ZALDENEXApp.SharedInstance.LocalData.Tutorial.GetFlag(ETutorial.eCardMergeWithEquip);
		IsReDeathFirstEquip = ZALDENEXApp.SharedInstance.LocalData.Tutorial.GetFlag(ETutorial.eCardReDeathWithEquip);
		SetMergeCard(cardAry);
	}

    /**
     * @brief	カードをマージ用にセットする
     * @note    CardInfo[]からMergeCardInfo[]へ変換
     */
    public void SetMergeCard(CardInfo[] cardAry)
    {
		// The current base is remembered by unique ID and re-pointed to the new wrapper with that
		// ID; if no card matches, the old base object stays, and a real ID of -1 would not be
		// restored.
		int BaseUID = -1;
		if(this.m_MergeBase != null)
		{
			BaseUID = this.m_MergeBase.Card.UniqueCardID;
		}
        this.m_Card = new MergeCardInfo[cardAry.Length];
        for (int index = 0; index < cardAry.Length; ++index) {
            this.m_Card[index] = new MergeCardInfo(cardAry[index]);
        }
        this.m_CardMax = this.m_Card.Length;
		// Both fields now reference the same array, so flag writes through either are seen by both
		// until the Card setter replaces m_Card.
		this.m_CardOrigin = this.m_Card;

		if(BaseUID != -1)
			this.SetMergeBaseByUID(BaseUID);
    }

    /**
     * @brief   合成先との比較で、Zen情報等を計算する
     * @note    リアルタイム計算
     */
    public void MergeEstimate() {

		List<MergeCardInfo> cardDetele = new List<MergeCardInfo>();
		int CheckHit = 0;
        // 選択しているカードの合計を計算
        for (int i = 0; i < this.m_Card.Length; ++i) {
			// Materials are gathered in array order, and CheckHit counts positions where the same
			// object sits at the same position in the snapshot.
			if (this.m_Card[i].IsDelete) {
				cardDetele.Add(m_Card[i]);

				if(selectedCardDelay.Count >= cardDetele.Count)
				{
					if(cardDetele[cardDetele.Count - 1] == selectedCardDelay[cardDetele.Count - 1])
					{
						CheckHit++;	
					}
				}
			}
        }

		// Needs m_MergeBase to be set; with no materials the totals fall back to the base's own
		// level and exp.
		if(cardDetele.Count <= 0)
		{
			this.m_TotalCost = 0;
	        this.m_TotalLevel = this.m_MergeBase.Level;
	        this.m_TotalExp = this.m_MergeBase.Card.Exp;
			selectedCardDelay = new List<MergeCardInfo>();
			return;
		}
		else
		{
			// The same materials in the same order keep the previous totals without recomputing.
			if(CheckHit == cardDetele.Count && selectedCardDelay.Count == cardDetele.Count)
				return;
		}

		this.m_TotalCost = 0;
        this.m_TotalLevel = this.m_MergeBase.Level;
        this.m_TotalExp = this.m_MergeBase.Card.Exp;
		selectedCardDelay = new List<MergeCardInfo>(cardDetele);

		//素材になるカードを経験値が高い順に並び替え
		cardDetele.Sort(delegate(MergeCardInfo x, MergeCardInfo y) {
			int xexp = MergeCardInfo.GetExp(this.m_MergeBase, x);
			int yexp = MergeCardInfo.GetExp(this.m_MergeBase, y);
			if (xexp == yexp) {
				return 0;
			} else if (xexp > yexp) {
				return -1;
			}
			return 1;
		});

        // リアル計算
        for (int i = 0; i < cardDetele.Count; ++i) {
			int level = cardDetele[i].Level;
            // The running level is updated after each material, so order affects cost: base level
            // 10 and a level-3 material cost 65, and if that lifts the level to 12, a following
            // level-1 material also costs 65.
            this.m_TotalCost += (this.m_TotalLevel + level) * 5;
            this.m_TotalExp += MergeCardInfo.GetExp(this.m_MergeBase, cardDetele[i]);

            Tm_card_levelup_list param = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardLevelupList(this.m_MergeBase.LevelMax);
            // Reaching the max level's total_exp caps the level; otherwise the level becomes the
            // highest one whose total_exp is at most the exp. If levels 10 to 13 need 50, 100, 200
            // and 300, exp 250 from level 10 stops at index 13 with level 12.
            if (param.total_exp <= this.m_TotalExp) {
                this.m_TotalLevel = this.m_MergeBase.LevelMax;
            } else {
                for (int index = this.m_TotalLevel; index <= this.m_MergeBase.LevelMax + 1; ++index) {
                    param = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardLevelupList(index);
                    this.m_TotalLevel = index - 1;
                    if (param.total_exp > this.m_TotalExp) {
                        break;
                    }
                }
            }
        }
    }

    public int GetTotalCost() {
        return this.m_TotalCost;
    }

    public int GetTotalLevel() {
        return this.m_TotalLevel;
    }

    /**
     * @brief	レベル表示の進捗率を取得
     * @return	進捗率(パーセンテージ)
     */
    public int GetTotalExpRatio() {
        int em_ratio;
        // Progress within the current level in whole percent; if level 12 needs 200 total and
        // level 13 needs 100 more, exp 250 gives 50. Level 0 and the max level return 0.
        if ((this.m_TotalLevel != 0) && (this.m_TotalLevel != this.m_MergeBase.LevelMax)) {
            int nextlv_exp = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardLevelupList(this.m_TotalLevel+1).exp;
            int now_exp = this.m_TotalExp - ZALDENEXApp.SharedInstance.ParamManager.GetTmCardLevelupList(this.m_TotalLevel).total_exp;
            em_ratio = now_exp * 100 / nextlv_exp;
        } else {
            em_ratio = 0;
        }
        return em_ratio;
    }

    /**
		* @brief   合計売却金額を取得
		*/
	public int GetTtlSellMoney()
	{
		int ttl = 0;
		for (int Index = 0; Index < CardMax; ++Index)
		{
			// A card counts when the first m_Card entry with its unique ID is flagged IsDelete.
			if (isSelectedCardUID(Card[Index].UniqueCardID) == false)
			{
				continue;
			}
			ttl += Card[Index].SellRankMoney;
		}
		return ttl;
	}
    /**
     * @brief   物売り転生のゼン使用量の推定
     * @note    リアルタイム計算
     */
    public void ReDeathEstimate()
    {
        List<MergeCardInfo> cardDetele = new List<MergeCardInfo>();
        // 選択しているカードの合計を計算
        for (int i = 0; i < this.m_Card.Length; ++i)
        {
            if (this.m_Card[i].IsDelete)
            {
                cardDetele.Add(m_Card[i]);
            }
        }

        if (cardDetele.Count <= 0)
        {
            this.m_TotalCost = 0;
            this.m_TotalPoint = 0;
            return;
        }

        int emCost = 0;
        // Points start from the base's existing reincarnation points.
        int emPoint = m_MergeBase.Card.ReincarnatePoint;
        // リアル計算
        for (int i = 0; i < cardDetele.Count; ++i)
        {
            // The limit is checked before each addition, so the last card added can overshoot:
            // with 100 left and three cards costing 60, the cost reaches 120 before the loop
            // stops, and the result is then clamped to ReDeathMaxMoney.
            if (this.m_MergeBase.GetReDeathRestMoney() <= emCost)
            {
                break;
            }
            emCost += this.m_MergeBase.GetReDeathMoney(cardDetele[i]);
            emPoint += this.m_MergeBase.GetReDeathPoint(cardDetele[i]);
        }

        this.m_TotalCost = Mathf.Clamp(emCost, 0, this.m_MergeBase.ReDeathMaxMoney);
        this.m_TotalPoint = Mathf.Clamp(emPoint, 0, this.m_MergeBase.MaxReincarnatePoint);
    }

    /**
	 * @brief	今合成すると転生先が転生するか
	 * @note	リアルタイム計算
	 */
    public bool IsReDeath()
    {
        // Uses the clamped total, so reaching exactly the maximum counts as reincarnation.
        return (this.m_TotalPoint >= this.m_MergeBase.MaxReincarnatePoint);
    }

    public int GetTotalReDeathPoint()
    {
        return this.m_TotalPoint;
    }
    /// <summary>
    /// 転生ポイントの割合を[Max転生ポイント]と[現在の転生ポイント]で計算されるポイントから返します
    /// </summary>
    /// <returns></returns>
    public float GetTotalReDeathPointRatio()
    {
        // Float division, so a maximum of 0 gives Infinity or NaN rather than throwing.
        return (float)this.m_TotalPoint / (float)MergeBase.MaxReincarnatePoint;
    }

    /**
     * @brief   指定したインデックスのカードが選択されているかを切り替える
	 * @param	cardIdx カードNo
	 * @param	bDelete 指定したインデックスのカードを"消去する"か否か
     */
    public void SetDelete(int cardIdx, bool bDelete) {
		if(this.m_Card.Length == 0) return;
		// cardIdx indexes m_Card; the flag is written only if m_CardOrigin holds an entry with the
		// same unique ID, and both writes may reach the same object when the arrays are shared.
		for(int i = 0; i < m_CardOrigin.Length; ++i)
		{
			if(m_CardOrigin[i].UniqueCardID == m_Card[cardIdx].UniqueCardID)
			{
           	 this.m_Card[cardIdx].IsDelete = bDelete;
			 this.m_CardOrigin[i].IsDelete = bDelete;
				break;
			}
		}
    }

    /**
     * @brief   選択状態を強制リセットする
     * @note    選択状況を破棄してリロードしたい時に使う
     */
    public void ResetDelete() {
        for (int i = 0; i < this.m_Card.Length; ++i) {
            this.m_Card[i].IsDelete = false;
        }
		for (int i = 0; i < this.m_CardOrigin.Length; ++i) {
            this.m_CardOrigin[i].IsDelete = false;
        }
    }

	/**
	 * @brief	カードが選択されているか？取得 
	 * @param	カードのユニークID
	 * @return	選択されていればtrue(消化対象)
	 */
	public bool isSelectedCardUID(int UID)
	{
		// Returns the flag of the first card with this ID, and false for a null array or an
		// unknown ID.
		if(this.m_Card == null)
			return false;
		for (int i = 0; i < this.m_Card.Length; ++i)
		{
			if(UID == this.m_Card[i].UniqueCardID)
			{
				return this.m_Card[i].IsDelete;
			}
		}

		return false;
	}

    /**
     * @brief  SetMergeBaseをInt型(index)で指定する場合に使用 
     */
    public void SetMergeBaseBySelectCard() {
		if(this.m_Card.Length == 0) return;
        // The card at the focus index in m_Card is matched by ID in m_CardOrigin, so the base
        // always refers to the m_CardOrigin element.
        for (int i = 0; i < this.m_CardOrigin.Length; ++i) {
			if(this.m_Card[this.m_FocusCardIndex].UniqueCardID == this.m_CardOrigin[i].UniqueCardID)
			{
				this.m_MergeBase = m_CardOrigin[i];
				this.m_MergeBaseIdx = i;
				break;
			}
        }
    }

	/**
	 * @brief   SetMergeBaseをUniqueCardIDで指定する場合に使用 
	 */
	public void SetMergeBaseByUID(int UID)
	{
        if (this.m_Card.Length == 0) return;
        for (int i = 0; i < this.m_CardOrigin.Length; ++i)
        {
            if (UID == this.m_CardOrigin[i].UniqueCardID)
            {
                this.m_MergeBase = m_CardOrigin[i];
                this.m_MergeBaseIdx = i;
                break;
            }
        }
	}

    /**
     * @brief   指定したユニークIDのカード検索
     */
    public int searchCardIdxByUniqueID(int Uid)
    {
        for (int i = 0; i < this.m_Card.Length; ++i) {
            if (this.m_Card[i].Card.UniqueCardID == Uid)
            {
                return i;
            } 
        }
        // -1 means no card in m_Card has this ID.
        return -1;
    }
    /**
     * @brief   レアカードが含まれているかを取得
     */
    public bool IsRareCard() {
        Boolean isRet = false;
        for (int i = 0; i < this.m_CardMax; ++i) {
            if (this.m_Card[i].IsDelete == true) {
                // Only selected materials are checked; a Rank value of 3 or above as an int counts
                // as rare.
                isRet |= ((int)this.m_Card[i].Rank >= 3);
            }
        }
        return isRet;
    }

    /**
     * @brief   装備が含まれているかを取得
     */
    public bool IsEquipCard() {
        Boolean isRet = false;
        for (int i = 0; i < this.m_CardMax; ++i) {
            if (this.m_Card[i].IsDelete == true) {
                // True if any selected material is currently equipped.
                isRet |= (this.m_Card[i].Card.IsEquipped);
            }
        }
        return isRet;
    }
#region // エンパワー
    /**
     * @brief	エンパワーした時に、最大値を超えないように調整する
     * @return  調整されたエンパワー値
     */
    private int GetEmPower(int riseVal, int maxParam, int nowExtParam) {
        int limit = maxParam;
        limit -= nowExtParam;
        // 値を超える場合は調整する
        return Mathf.Min(riseVal, limit);
    }

    /**
     * @brief	エンパワー値の推定
     */
    private int EmPowerEstimate(int emPower, CocktailDefine.EStatus status) {
        int len = 0;
        int estimate = 0;
        // The maximum comes from CardCocktailLimit for the base card; eAbility and unlisted
        // statuses estimate 0.
        len = CardCocktailLimit.GetLimit(m_MergeBase.Card, status);
        switch (status) {
            // アトリビュート
            case CocktailDefine.EStatus.eHP:
                estimate = GetEmPower(emPower, len, m_MergeBase.ExtHP);
                break;
            case CocktailDefine.EStatus.eMP:
                estimate = GetEmPower(emPower, len, m_MergeBase.ExtMP);
                break;

            // タレント
            case CocktailDefine.EStatus.eAtk:
                estimate = GetEmPower(emPower, len, m_MergeBase.ExtAtk);
                break;
            case CocktailDefine.EStatus.eDef:
                estimate = GetEmPower(emPower, len, m_MergeBase.ExtDef);
                break;
            case CocktailDefine.EStatus.eSpd:
                estimate = GetEmPower(emPower, len, m_MergeBase.ExtSpd);
                break;
            case CocktailDefine.EStatus.eInt:
                estimate = GetEmPower(emPower, len, m_MergeBase.ExtInt);
                break;
            case CocktailDefine.EStatus.eAbility:
                break;
        }
        return estimate;
    }

    /**
     * @brief   エンパワー値を有効にする
     * @note    エンパワー後のパラメータにまで作用させる
     */
    public int EmPowerExec(int emPower, CocktailDefine.EStatus status) {
        int estimate = EmPowerEstimate(emPower, status);

        switch (status) {
            // アトリビュート
            case CocktailDefine.EStatus.eHP:
                // The capped amount is added to both the stat and its Ext counterpart, so the next
                // estimate sees less headroom.
                m_MergeBase.HP += estimate;
                m_MergeBase.ExtHP += estimate;
                break;
            case CocktailDefine.EStatus.eMP:
                m_MergeBase.MP += estimate;
                m_MergeBase.ExtMP += estimate;
                break;

            // タレント	
            case CocktailDefine.EStatus.eAtk:
                m_MergeBase.Atk += estimate;
                m_MergeBase.ExtAtk += estimate;
                break;
            case CocktailDefine.EStatus.eDef:
                m_MergeBase.Def += estimate;
                m_MergeBase.ExtDef += estimate;
                break;
            case CocktailDefine.EStatus.eSpd:
                m_MergeBase.Spd += estimate;
                m_MergeBase.ExtSpd += estimate;
                break;
            case CocktailDefine.EStatus.eInt:
                m_MergeBase.Int += estimate;
                m_MergeBase.ExtInt += estimate;
                break;
            case CocktailDefine.EStatus.eAbility:
                break;
        }

        // The base is written back at m_MergeBaseIdx, an index found in m_CardOrigin.
        m_Card[m_MergeBaseIdx] = m_MergeBase;

        return estimate;
    }
#endregion

	//物売りシーケンスで使用する渡すカードのデータの初期化
	public void InitSelectList(bool isSell)
	{
		// Selling keeps the current limit; otherwise the limit is 3 while the tutorial has not
		// ended and 50 after it. The list is cleared in both cases.
		if(!isSell)
		{
			var isTutorial = !GameMng.Inst.TutorialMng.IsEnd;
		    m_SelectListLimit = Mathf.Max(0, isTutorial ? CARD_SELECT_LIMIT_TUTORIAL : CARD_SELECT_LIMIT);
		}
		ClearSelectList();
	}
	//物売りシーケンスで使用する選択リストのデータの初期化
	public void ClearSelectList()
	{
		m_SelectList.Clear();
	}
	//物売り時、選択したかのチェック
	private bool CheckSelect(int UID)
	{
		int idx = m_SelectList.IndexOf(UID);		//配列の中で一致したインデックスを返す
		// IndexOf returns -1 when absent, which matches INVALID_DATA.
		if(idx != INVALID_DATA)
		{
			//配列の中で一致した
			return true;
		}
		return false;
	}
	//カードを入れたり外したり
	public void SetSelect(int val)
	{
		int inIndex = m_SelectList.IndexOf(val);		//配列の中で一致したインデックスを返す
		// Toggles the ID: an ID already present is removed, and a new one is added when there is
		// no limit or room remains.
		if(inIndex != INVALID_DATA)
		{
			//配列の中で一致した
			// 外す
			m_SelectList.Remove(val);
		}
		else
		{
			if(m_SelectListLimit == INVALID_DATA)
			{
				// 上限無し
				m_SelectList.Add(val);
			}
			else
			{
				if(m_SelectList.Count < m_SelectListLimit)
				{
					// 上限内
					m_SelectList.Add(val);
				}
				else
				{
					// 上限オーバー
					// 最後の一つと入れ替える
					if(m_SelectListLimit == 0)
					{
						return;
					}
					// At the limit the last slot is overwritten: with limit 3 and [a,b,c],
					// selecting d gives [a,b,d]; a limit of 0 ignores the selection.
					m_SelectList[m_SelectListLimit - 1] = val;
				}
			}
		}
	}
	//物売りのフラグを反映させる
	public void UpdateSelectList()
	{
		// 初期化(すべてのフラグを落とす)
		ResetDelete();
		// After every flag is cleared, only cards whose IDs are in the selection are flagged, so
		// IsDelete mirrors the list; selected IDs with no card in m_Card are ignored.
		for(int i = 0; i < CardMax; ++i)
		{
			if(CheckSelect(Card[i].UniqueCardID)) SetDelete(i,true);
		}
	}
}
