/*
 * Lets the player pick three of a card's abilities and reset them, paying with an ability-reset
 * item when one is held and with coins otherwise. Open loads the prefab and calls Init; the caller
 * must then call SetCard and SetData, which reads the card's current ability IDs and preselects
 * the matching slots. The slot handlers toggle up to three selections, kept in
 * SelectedAbilityIndex. onAbilityReset checks payment, the selection count and that the selection
 * differs from the current set, then opens ZMEUIAbilityResetConfirmWnd with DoReset as its
 * callback. That window reads the choices back through getSelectedAbilityId.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZALDENEX;

public class ZMEUIAbilityReset : MCView, IDisposable {
	/// <summary>
	/// Key passed to GetTmCoinShopList; the coin field of the returned entry is the coin price of
	/// one reset.
	/// </summary>
	const int AR_SHOP_ITEM_ID = 9;
	AbilityInfoBtn[] m_AbilitySelectButton;
	/// <summary>
	/// Both arrays are indexed by button slot, the same index used in m_AbilityId.
	/// </summary>
	bool[] is_abilitySelected;
	bool[] is_abilityUsable;
	int m_abilitySelectedNum;

	MergeCardInfo m_card = null;
	/// <summary>
	/// The card's current ability IDs, compared against the selection and refreshed after a
	/// successful reset.
	/// </summary>
	int[] m_memoriedAbilityID;

	ItemInfo m_abilityResetItem = null;
	ZALDENEX.Net.Tm_coin_shop_list_list m_AR_ShopItem = null;

	[SerializeField]
	MUIStatus m_status;
	[SerializeField]
	UIButton[] m_detailAbilityButton;

	[SerializeField]
	GameObject[] m_textSelected;

	[SerializeField]
	UILabel m_labelItemnum;
	[SerializeField]
	UILabel m_labelCoin;

	[SerializeField]
	UILabel m_retrainNotice;

	[SerializeField]
	GameObject m_btnItem;
	[SerializeField]
	GameObject m_btnCoin;

	/// <summary>
	/// Six entries in slot order: BaseCard.Ability, then Ability0 to Ability4.
	/// </summary>
	List<int> m_AbilityId = new List<int>();
	/// <summary>
	/// Slot indices of the chosen abilities in ascending slot order; entries past the selection
	/// count are -1 after any toggle.
	/// </summary>
	int[] SelectedAbilityIndex = null;

	public static ZMEUIAbilityReset Open() {
		GameObject prefab = MCSceneAssets.Load("MergeEmpower/UI_AbilityReset");
		GameObject go = Instantiate(prefab) as GameObject;
		ZMEUIAbilityReset win = go.GetComponent<ZMEUIAbilityReset>();
		win.Init();
		return win;
	}

	public static void Close() {
		ZMEUIAbilityReset win = FindObjectOfType(typeof(ZMEUIAbilityReset)) as ZMEUIAbilityReset;
		if (win == null) return;
		win.Dispose();
	}

	public void Dispose() {
		GameObject.Destroy(this.gameObject);
	}

	void Init() {
        m_retrainNotice.text = string.Format(Localization.instance.Get("SYSTEMPOP_DEDMAN_MIX_17"));
		m_AR_ShopItem = ZALDENEXApp.SharedInstance.ParamManager.GetTmCoinShopList(AR_SHOP_ITEM_ID);

		m_AbilitySelectButton = m_status.DispAbilityButtons;
		List<ItemInfo> itemList = GameMng.Inst.PlayerInfo.Value.Item.FindItem(ZALDENEX.Net.ServerDefine.ITEM_TYPE_ABILITY_RESET);
		// Only the first matching item is kept. With none held it stays null, and getItemNum
		// returns 0.
		if(itemList.Count > 0) {
			m_abilityResetItem = itemList[0];
		}
		SelectedAbilityIndex = new int[3];
	}

	public void SetCard(MergeCardInfo card) {
		m_card = card;
	}

	public void SetData() {
		// Requires SetCard first. is_abilitySelected must exist before SetAbilityName marks
		// preselected slots, and SetAbilityBtnColor reads what it marked.
		m_memoriedAbilityID = m_card.Card.CardAbility.GetAbilityTempIdAry();

		m_status.SetDataA(m_card);

		this.is_abilitySelected = new bool[m_AbilitySelectButton.Length];
		for(int i = 0; i < this.is_abilitySelected.Length; i++) {
			this.is_abilitySelected[i] = false;
		}
		SetAbilityName();
		SetAbilityBtnColor();
		SetItemNum();
		SetCoinNum();
	}

	void SetItemNum() {
		int num = this.getItemNum();
		m_labelItemnum.text = this.getItemQuantity(num);
		// The visible button follows the same held-or-not test that DoReset uses to choose the
		// payment.
		if(num != 0) {
			m_btnItem.SetActive(true);
			m_btnCoin.SetActive(false);
		} else {
			m_btnItem.SetActive(false);
			m_btnCoin.SetActive(true);
		}
	}

	void SetCoinNum() {
		m_labelCoin.text = PresentName.GetQuantity(8, GameMng.Inst.PlayerInfo.Value.Coin, -1);
	}

	public string getItemQuantity(int num) {
		return PresentName.GetQuantity(2, num, -1);
	}

	public int getItemNum() {
		if(m_abilityResetItem != null) {
			return m_abilityResetItem.Item_Count;
		} else {
			return 0;
		}
	}

	public int getResetCostCoin() {
		return m_AR_ShopItem.coin;
	}

	/// <summary>
	/// A slot is usable when its ID is positive and the card's level reaches the unlock level for
	/// that slot. Slot 0 needs level 1. Example: if level_ability_1 is 30 and the card is level 25,
	/// slot 2 shows "-----" and its detail button is disabled.
	/// </summary>
	void SetAbilityName() {
		List<int> abilityOpencond = new List<int>();

		this.m_abilitySelectedNum = 0;
		m_AbilityId.Clear();
		is_abilityUsable = new bool[m_AbilitySelectButton.Length];
		m_AbilityId.Add(m_card.Card.BaseCard.Ability);
		m_AbilityId.Add(m_card.Card.BaseCard.Ability0);
		m_AbilityId.Add(m_card.Card.BaseCard.Ability1);
		m_AbilityId.Add(m_card.Card.BaseCard.Ability2);
		m_AbilityId.Add(m_card.Card.BaseCard.Ability3);
		m_AbilityId.Add(m_card.Card.BaseCard.Ability4);
		ZALDENEX.Net.Tm_card_rarity_list tmp = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardRarityList( (int)m_card.Rank );
		abilityOpencond.Clear();
		abilityOpencond.Add(1); //アビリティ無し
		abilityOpencond.Add(tmp.level_ability_0);
		abilityOpencond.Add(tmp.level_ability_1);
		abilityOpencond.Add(tmp.level_ability_2);
		abilityOpencond.Add(tmp.level_ability_3);
		abilityOpencond.Add(tmp.level_ability_4);


		// The loop runs over all six IDs, so both button arrays need at least six entries.
		for (int i = 0; i < m_AbilityId.Count; i++) {
			// A null button leaves its slot unusable and unselected.
			if(m_AbilitySelectButton[i] == null) {
				continue;
			}
		   if (0 < m_AbilityId[i] && abilityOpencond[i] <= m_card.Level) {
				is_abilityUsable[i] = true;
				// At most three usable slots whose IDs appear among the current ability IDs are
				// preselected, filling SelectedAbilityIndex in slot order.
				if(m_abilitySelectedNum < 3) {
					for(int j=0;j<m_memoriedAbilityID.Length;j++){
						if(m_memoriedAbilityID[j] == m_AbilityId[i]) {
							this.is_abilitySelected[i] = true;
							SelectedAbilityIndex[this.m_abilitySelectedNum] = i;
							this.m_abilitySelectedNum++;
							break;
						}
					}
				}
				UIButtonExtension.SetEnable(m_detailAbilityButton[i], true);
				//現在設定されているアビリティデータ出力//
				m_AbilitySelectButton[i].SetAbilityName(new AbilityInfo(m_AbilityId[i]));
			} else {
				UIButtonExtension.SetEnable(m_detailAbilityButton[i], false);
				m_AbilitySelectButton[i].SetAbilityName(null);
				m_AbilitySelectButton[i].AbilityName.text = "-----";
			}
		}
	}

	/// <summary>
	/// m_textSelected needs at least as many entries as there are ability buttons.
	/// </summary>
	void SetAbilityBtnColor() {
		for(int i = 0; i < this.m_AbilitySelectButton.Length; i++) {
			if(this.is_abilitySelected[i]) {
				m_AbilitySelectButton[i].ChangeAbirityNameColor(new Color(90f / 256f, 255f / 256f, 106f / 256f));
				m_AbilitySelectButton[i].ChangeBackgroundColor(new Color(0f/256f, 255f/256f, 24f/256f));
				m_textSelected[i].SetActive(true);
			} else { 
				m_AbilitySelectButton[i].ChangeAbirityNameColor(new Color(255f / 256f, 255f / 256f, 255f / 256f));
				m_AbilitySelectButton[i].ChangeBackgroundColor(new Color(0f/256f, 176f/256f, 255f/256f));
				m_textSelected[i].SetActive(false);
			}
		}
	}
	/// <summary>
	/// Each handler forwards a fixed slot index.
	/// </summary>
	void onAbility0() {pushAbirityBtn(0);}
	void onAbility1() {pushAbirityBtn(1);}
	void onAbility2() {pushAbirityBtn(2);}
	void onAbility3() {pushAbirityBtn(3);}
	void onAbility4() {pushAbirityBtn(4);}
	void onAbility5() {pushAbirityBtn(5);}

	/// <summary>
	/// Deselecting is always allowed. Selecting is refused when three are already chosen or the
	/// slot is unusable.
	/// </summary>
	void pushAbirityBtn(int no){
		if(is_abilitySelected[no] == false) {
			if(m_abilitySelectedNum >= 3 || !is_abilityUsable[no]) {
				return;
			} else {
				is_abilitySelected[no] = true;
			}
		} else {
			is_abilitySelected[no] = false;
		}

		// The index list is rebuilt from the flags so it stays in slot order. Example: with slots
		// 1 and 3 selected, pressing 0 gives [0, 1, 3] and a count of 3.
		for(int i = 0; i < 3; i++) {
			SelectedAbilityIndex[i] = -1;
		}
		this.m_abilitySelectedNum = 0;
		for(int j = 0; j < is_abilitySelected.Length; j++) {
			if(is_abilitySelected[j]) {
				SelectedAbilityIndex[this.m_abilitySelectedNum] = j;
				m_abilitySelectedNum ++;
				if(m_abilitySelectedNum == 3) {
					break;
				}
			}
		}
		SetAbilityBtnColor();
	}

	void DispAbility0() {DispAbilityViaID(m_AbilityId[0]);}
	void DispAbility1() {DispAbilityViaID(m_AbilityId[1]);}
	void DispAbility2() {DispAbilityViaID(m_AbilityId[2]);}
	void DispAbility3() {DispAbilityViaID(m_AbilityId[3]);}
	void DispAbility4() {DispAbilityViaID(m_AbilityId[4]);}
	void DispAbility5() {DispAbilityViaID(m_AbilityId[5]);}

	public void DispAbilityViaID(int AbilityID) {
		AbilityInfoWnd win = AbilityInfoWnd.Open(new AbilityInfo(AbilityID));	// 詳細確認
		win.DidClose += () => {
		};
	}

	/// <summary>
	/// Index runs from 0 to 2, and a -1 entry would make the list lookup throw. onAbilityReset
	/// opens the confirm window only when three are selected.
	/// </summary>
	public int getSelectedAbilityId(int Index) {
		return m_AbilityId[SelectedAbilityIndex[Index]];
	}

	void onAbilityReset() {
		// The reset is blocked only when no item is held and coins are below the price. Choosing
		// yes moves to the pay scene with merge mode and the return sub-mode set.
		if(getItemNum() <= 0 && GameMng.Inst.PlayerInfo.Value.Coin < getResetCostCoin()) {
			string ngStr = string.Format(Localization.instance.Get("SYSTEMPOP_DEDMAN_MIX_16"));
			Dialog_SystemYesNo dialogYN = Dialog_SystemYesNo.Open(ngStr, true, true);
			dialogYN.DidYes += () => {
				AppMng.Inst.SetNextScene(Define.EScene.ePay, 0.3f, 0.1f, 0.3f, null, false);
				GameMng.Inst.ZombieMergeInfo.Mode = ZombieMergeDefine.EMode.eMerge;
				GameMng.Inst.ZombieMergeInfo.SubMode = ZombieMergeDefine.ESubMode.eReturn;
				dialogYN.Dispose();
			};
			dialogYN.DidNo += () => {
				dialogYN.Dispose();
			};
			return;
		}

		// Exactly three abilities must be selected.
		if(m_abilitySelectedNum != 3) {
			string ngStr = string.Format(Localization.instance.Get("SYSTEMPOP_DEDMAN_MIX_14"));
			Dialog_SystemOk dialogOk = Dialog_SystemOk.Open(ngStr, true, true, true);
			dialogOk.DidOk += () => {
				dialogOk.Dispose();
			};
			return;
		}


		// i stops at the first selected ID missing from the current IDs. If all three are already
		// present (i reaches 3), the selection matches the current set and the reset is refused.
		int i = 0;
		for(; i < 3; i++) {
			int j = 0;
			for(; j < m_memoriedAbilityID.Length; j++) {
				if(m_AbilityId[SelectedAbilityIndex[i]] == m_memoriedAbilityID[j]) {
					break;
				}
			}
			if(j == m_memoriedAbilityID.Length) {
				break;
			}
		}
		if(i == 3) {
			string ngStr = string.Format(Localization.instance.Get("SYSTEMPOP_DEDMAN_MIX_15"));
			Dialog_SystemOk dialogOk = Dialog_SystemOk.Open(ngStr, true, true, true);
			dialogOk.DidOk += () => {
				dialogOk.Dispose();
			};
			return;
		}

		ZMEUIAbilityResetConfirmWnd confirm = null;
		// DoReset runs only if the confirm window's OK is pressed.
		confirm = ZMEUIAbilityResetConfirmWnd.Open(this, DoReset);
		confirm.setDidClose(DoCloseConfirmWnd);
	}

	void DoCloseConfirmWnd() {
	}

	/// <summary>
	/// Slot indices are shifted down by one for the request, so slot 0 (BaseCard.Ability) becomes
	/// -1 and slot 1 (Ability0) becomes 0.
	/// </summary>
	void DoReset() {
		int[] abilityID = new int[3];
		for(int i = 0; i < 3; i++) {
			abilityID[i] = SelectedAbilityIndex[i]-1;
		}
		int shopIDforReset;
		int itemNoforReset;
		// With an item held, the request carries 0 and the item's index; otherwise it carries 1
		// and 0.
		if(getItemNum() > 0) {
			shopIDforReset = 0;
			itemNoforReset = m_abilityResetItem.ItemIndex;
		} else {
			shopIDforReset = 1;
			itemNoforReset = 0;
		}
		// On success the card's ability IDs and the item and coin labels are refreshed only after
		// the dialog is closed. The selection flags are kept as they are.
		ZALDENEXNetManager.SharedInstance.NetAPI.Card.RequestCardAbilityReset(m_card.UniqueCardID, abilityID, shopIDforReset, itemNoforReset, (success) =>
		{
			if(success == true) {
				AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND3012);
				string ngStr = string.Format(Localization.instance.Get("SYSTEMPOP_DEDMAN_MIX_13"));
				Dialog_SystemOk dialog = Dialog_SystemOk.Open(ngStr, true, true, true);
				dialog.DidOk += () => {
					m_memoriedAbilityID = m_card.Card.CardAbility.GetAbilityTempIdAry();
					dialog.Dispose();
					SetItemNum();
					SetCoinNum();
				};
			
			} else {
				// 失敗	//
				// エラーダイアログ出してあるから何もしない
			}
		});
	}
}
