/*
 * Card status window in three prefab layouts (large, small, cocktail) that shows a card's level,
 * stats, stat boosts, experience or reincarnation progress, ability buttons, profile and
 * equipment. A static Open method instantiates a prefab and calls Init, which blanks every field
 * and records the layout in m_Type. Callers then push a card through the SetData method that
 * matches the layout. The window waits in Update for card textures to finish loading before it
 * slides in. Windows are found with FindObjectsOfType and disposed either all at once, by layout,
 * or after a slide-out tween.
 */
using System;
using System.Linq;
using UnityEngine;

public class MUIStatus : MCView, IDisposable {
	/// <summary>
	/// Set by Init to the window initialized most recently and set to null by every Dispose,
	/// whichever window that call belongs to.
	/// </summary>
	public static MUIStatus SharedInstance{get;private set;}
	private bool _IsOpenAbilityWindow;
	/// <summary>
	/// False when no shared window exists; otherwise true from an ability tap until that ability
	/// window's DidClose fires.
	/// </summary>
	public static bool IsOpenAbilityWindow {
		get {
			if (SharedInstance == null) return false;
			return SharedInstance._IsOpenAbilityWindow;
		}
	}

	[SerializeField] private TweenAlpha _TweenAlpha;
	public GameObject BlackPanelRoot;
	public Action<MUIStatus> DidTapBlackPanelEvent;
	[SerializeField] private AbilityInfoBtn[] m_dispAbilityButton = new AbilityInfoBtn[3];
	public AbilityInfoBtn[] DispAbilityButtons { get { return m_dispAbilityButton; } }
	public Action<MUIStatus, AbilityInfoBtn> DidTapAbilityEvent;

	public bool IsUseAbilityInfoButtons {
		get {
			// True when any non-null button reports IsDisp.
			return DispAbilityButtons.Any(i => i != null && i.IsDisp);
		}
	}

	private enum EType {
		eWndL,
		eWndS,
		eWndC,
	}


	// 表示
	public static MUIStatus OpenL(bool AbilityResetOn = false) {
		return OpenL(AbilityResetOn, false);
	}
	/// <summary>
	/// Only the large layout calls SetAlpha, so only this window starts with its tween alpha at
	/// zero.
	/// </summary>
	public static MUIStatus OpenL(bool AbilityResetOn, bool isDeckEdit) {
		GameObject wndRes = UnityEngine.Object.Instantiate(MCSceneAssets.Load("Merge/CardStatus/MUICardStatusL")) as GameObject;
		MUIStatus wnd = wndRes.GetComponent<MUIStatus>();
		wnd.Init(EType.eWndL, AbilityResetOn);
		wnd.SetAnim(true, isDeckEdit);
		wnd.SetAlpha();
		return wnd;
	}
	public static MUIStatus OpenS(bool isSell) {
		GameObject wndRes = UnityEngine.Object.Instantiate(MCSceneAssets.Load("Merge/CardStatus/MUICardStatusS")) as GameObject;
		MUIStatus wnd = wndRes.GetComponent<MUIStatus>();
		wnd.Init(EType.eWndS, false);
		// isSell is passed as the animate flag, so a small window slides in only in sell mode and
		// otherwise snaps to its final position.
		wnd.SetAnim(isSell);
		return wnd;
	}
	public static MUIStatus OpenC() {
		GameObject wndRes = UnityEngine.Object.Instantiate(MCSceneAssets.Load("Merge/CardStatus/MUICardStatusCocktail")) as GameObject;
		MUIStatus wnd = wndRes.GetComponent<MUIStatus>();
		wnd.Init(EType.eWndC, false);
		// No SetAnim call here, so m_OpenAnim stays false and the cocktail window never slides in.
		return wnd;
	}

	/// <summary>
	/// With a tween every window animates out and disposes itself when the tween ends; without one
	/// every window is destroyed at once.
	/// </summary>
	public static void Close(TweenPosition tp = null) {
		MUIStatus[] wnds = UnityEngine.Object.FindObjectsOfType<MUIStatus>();
		if (tp != null) {
			for (int i = 0; i < wnds.Length; i++) {
				wnds[i].SetCloseAnim(tp);
			}
		} else {
			for (int i = 0; i < wnds.Length; i++) {
				wnds[i].Dispose();
			}
		}
	}
	public static void CloseL() {
		FixDelete(EType.eWndL);
	}
	public static void CloseS() {
		FixDelete(EType.eWndS);
	}
	public static void CloseC() {
		FixDelete(EType.eWndC);
	}

	private static void FixDelete(EType type) {
		MUIStatus[] wnds = UnityEngine.Object.FindObjectsOfType<MUIStatus>();
		for (int i = 0; i < wnds.Length; i++) {
			// m_Type is assigned at the end of Init, so only windows that went through Init match
			// by layout.
			if (wnds[i].m_Type != type) continue;
			wnds[i].Dispose();
		}
	}

	public void Dispose() {
		m_Atlas.Dispose();
		GameObject.Destroy(gameObject);
		SharedInstance = null;
	}


	// 表示データの設定
	public void SetDataL(MergeCardInfo card) {
		// Each SetData variant returns without change when isLost is true, which is checked again
		// in atlas callbacks that may run later.
		if (isLost) return;
		SetParamater(card);
		SetAbility(card);
		SetExp(card);
	}
	public void SetDataS(MergeCardInfo card) {
		if (isLost) return;
		SetParamater(card);
		SetExp(card);
	}
	public void SetDataA(MergeCardInfo card) {
		if (isLost) return;
		// Labels and sprites are collected again before use, and the profile is loaded only while
		// the icon atlas is not yet initialized.
		InitInternalLabel(false);
		InitInternalSprite();
		if (!m_Atlas.isInit) {
			SetProfile(card);
		}
		SetParamaterA(card);
		SetAttributeIcon(card);
		SetExp(card);
	}
	public void SetDataC(MergeCardInfo card) {
		if (isLost) return;
		SetParamater(card);
		SetExp(card);
		SetAbility(card);
		if (!m_Atlas.isInit) {
			SetProfile(card);
		}
		// Parameters, experience and ability names accept an empty card, but the attribute icon
		// needs card data, so the method stops here.
		if (card == null || card.IsNoData) return;
		SetAttributeIcon(card);
	}
	public void SetDataE(MergeCardInfo card, bool isNotUpdateProfile, Action<UIAtlas> didLoad = null) {
		if (isLost) return;
		// SetEquipInfo reads card.Card directly, so this variant expects a card with data.
		if (!isNotUpdateProfile) SetProfile(card);
		SetParamater(card);
		SetAbility(card);
		SetExp(card);
		SetAttributeIcon(card);
		SetEquipInfo(card, didLoad);
	}

	private void DispAbility1() {
		// Indexes 0 to 2 correspond to the three entries of m_dispAbilityButton.
		DispAbilitySub(0);
	}
	private void DispAbility2() {
		DispAbilitySub(1);
	}
	private void DispAbility3() {
		DispAbilitySub(2);
	}

	private AJUICardScroll m_Scroll;

	private void DispAbilitySub(int AbilityNo) {
		// While the card scroll is still moving, a tap only stops the scroll and opens nothing.
		if (!AJUICardScroll.SharedInstance.IsIdlingScroll) {
			AJUICardScroll.SharedInstance.StopCardScroll();
			return;
		}

		if (DidTapAbilityEvent != null) {
			DidTapAbilityEvent(this, DispAbilityButtons[(AbilityNo)]);
		}

		if (m_Scroll == null) {
			// 対象のスクロール取得
			GameObject parentsUICardSelect = GameObject.Find("UICardSelect(Clone)");
			if (parentsUICardSelect != null) {
				m_Scroll = parentsUICardSelect.transform.GetComponentInChildren<AJUICardScroll>();
			}
		}

		_IsOpenAbilityWindow = true;
		// m_card is the card most recently passed to SetParamater or SetParamaterA, so a window
		// that has never been given a card cannot open its ability details.
		var wnd = AbilityInfoWnd.Open(m_card.Card.CardAbility.GetAbility(AbilityNo));
		// The flag is cleared only through this callback, so IsOpenAbilityWindow depends on the
		// ability window raising DidClose.
		wnd.DidClose += () => {
			_IsOpenAbilityWindow = false;
		};
	}

	public void SetDispBlackPanel(bool bOn) {

	}


	// 表示設定
	private MergeCardInfo m_card;

	public void Init() {
		Init(EType.eWndL);
	}
	private void Init(EType wndType, bool AbilityResetOn = false) {
		// Labels and Sprites must be collected before SetParamater(null) below indexes them.
		SharedInstance = this;
		InitInternalLabel(false);
		InitInternalSprite();

		// Bar初期化
		if (null != LevelProgressBar) {
			LevelProgressBar.sliderValue = 0.0f;
		}
		if (null != RedeathProgressBar) {
			RedeathProgressBar.sliderValue = 0.0f;
		}

		// カクテルパネル表示
		if (wndType == EType.eWndC) {
			// The cocktail layout attaches its animation to a child at a fixed path, which the
			// prefab has to provide.
			var effect = transform.FindChild("Anchor/Panel/Status_Empower").gameObject.AddComponent<ZMEUICocktailAnim>();
			effect.Init();
		}

		if (wndType == EType.eWndL || wndType == EType.eWndC) {
			m_dispAbilityButton[0].AbilityButtonOff();
			m_dispAbilityButton[1].AbilityButtonOff();
			m_dispAbilityButton[2].AbilityButtonOff();
		}

		if (m_AbilityReset != null) {
			if (!AbilityResetOn) {
				m_AbilityReset.SetActive(false);
			} else {
				// Buttons are cached only when ability reset is enabled; SetAbility updates the
				// reset buttons only when this cache exists.
				m_UIButtonAbilityReset = m_AbilityReset.GetComponents <UIButton>();
			}
		}

		// Starts every layout blank, using the same code that shows an empty card.
		SetParamater(null);
		SetDispBlackPanel(false);
		m_Type = wndType;
	}

	TweenPosition m_SlideAnim;
	private bool m_OpenAnim;
	private bool m_IsDeckEdit;
	private EType m_Type;

	private void SetAnim(bool isAnim) {
		SetAnim(isAnim, false);
	}
	/// <summary>
	/// For deck edit the slide starts nearer and runs faster: a from.x of 500 becomes 400, the
	/// delay becomes 0.4 and a 1.0 duration becomes 0.7.
	/// </summary>
	private void SetAnim(bool isAnim, bool isDeckEdit) {
		m_SlideAnim = GetComponentInChildren<TweenPosition>();
		if (m_SlideAnim == null) return;

		if (isDeckEdit) {
			Vector3 from = m_SlideAnim.from;
			from.x = from.x * 0.8f;
			m_SlideAnim.from = from;

			m_SlideAnim.delay = 0.4f;
			m_SlideAnim.duration = m_SlideAnim.duration * 0.7f;
		}
		// The tween is reset and left disabled, and Update plays it later; without animation the
		// panel is moved straight to the tween's end position.
		m_SlideAnim.Reset();
		m_SlideAnim.enabled = false;
		if (!isAnim) m_SlideAnim.transform.localPosition = m_SlideAnim.to;

		m_OpenAnim = isAnim;
		m_IsDeckEdit = isDeckEdit;
	}

	private void SetAlpha() {
		if (_TweenAlpha == null) return;
		// from, to and alpha are all set to zero and the tween is disabled, which keeps the window
		// transparent until Update fades the panel in.
		_TweenAlpha.from = 0.0f;
		_TweenAlpha.to = 0.0f;
		_TweenAlpha.alpha = 0.0f;
		_TweenAlpha.Reset();
		_TweenAlpha.enabled = false;
	}

	private void SetParamater(MergeCardInfo card) {
		// Stored before the empty check, so an empty card also replaces the card that
		// DispAbilitySub reads.
		m_card = card;

		// 空表示
		if (card == null || card.IsNoData) {
			Labels["Num_NowLevel"].text = string.Empty;
			Labels["Num_MaxLevel"].text = string.Empty;
			Labels["Num_Hp"].text = string.Empty;
			Labels["Num_Mp"].text = string.Empty;
			Labels["Num_Attack"].text = string.Empty;
			Labels["Num_Defence"].text = string.Empty;
			Labels["Num_Speed"].text = string.Empty;
			Labels["Num_Int"].text = string.Empty;
			Labels["Label_Type_Name"].text = string.Empty;
			SetReDeathProgress(card);
			// Empty cards still get their label colors reset, using CardPersonality.None for the
			// stat rows.
			AJUIRequestCardParamater.SetParamsOnPersonalColor(Sprites["Label_Level"], Sprites["Label_Type"]); // ステータスのLevel、Type部分
			AJUIRequestCardParamater.SetParamsOnPersonalColor(Sprites["Label_Hp"],
				Sprites["Label_Mp"],
				Sprites["Label_Attack"],
				Sprites["Label_Defence"],
				Sprites["Label_Speed"],
				Sprites["Label_Int"],
				(int)CardPersonality.None); // ステータスのパラメータ部分
			Labels["Num_Hp_Boost"].text = string.Empty;
			Labels["Num_Mp_Boost"].text = string.Empty;
			Labels["Num_Attack_Boost"].text = string.Empty;
			Labels["Num_Defence_Boost"].text = string.Empty;
			Labels["Num_Speed_Boost"].text = string.Empty;
			Labels["Num_Int_Boost"].text = string.Empty;
			return;
		}

		// 表示設定
		Labels["Num_NowLevel"].text = card.Level.ToString();
		Labels["Num_MaxLevel"].text = "/" + card.LevelMax.ToString();
		Labels["Num_Hp"].text = card.HP.ToString();
		Labels["Num_Mp"].text = card.MP.ToString();
		Labels["Num_Attack"].text = card.Atk.ToString();
		Labels["Num_Defence"].text = card.Def.ToString();
		Labels["Num_Speed"].text = card.Spd.ToString();
		Labels["Num_Int"].text = card.Int.ToString();
		Labels["Label_Type_Name"].text = CardDefine.GetPersonality(card.Personality);
		SetReDeathProgress(card);
		AJUIRequestCardParamater.SetParamsOnPersonalColor(Sprites["Label_Level"], Sprites["Label_Type"]); // ステータスのLevel、Type部分
		AJUIRequestCardParamater.SetParamsOnPersonalColor(Sprites["Label_Hp"],
			Sprites["Label_Mp"],
			Sprites["Label_Attack"],
			Sprites["Label_Defence"],
			Sprites["Label_Speed"],
			Sprites["Label_Int"],
			(int)card.Personality); // ステータスのパラメータ部分
		// A boost appears only when it is nonzero: an ExtHP of 15 shows "(+15)" and 0 shows
		// nothing.
		Labels["Num_Hp_Boost"].SetLavelWithScaling(card.ExtHP != 0 ? "(+" + card.ExtHP.ToString() + ")" : string.Empty);
		Labels["Num_Mp_Boost"].SetLavelWithScaling(card.ExtMP != 0 ? "(+" + card.ExtMP.ToString() + ")" : string.Empty);
		Labels["Num_Attack_Boost"].SetLavelWithScaling(card.ExtAtk != 0 ? "(+" + card.ExtAtk.ToString() + ")" : string.Empty);
		Labels["Num_Defence_Boost"].SetLavelWithScaling(card.ExtDef != 0 ? "(+" + card.ExtDef.ToString() + ")" : string.Empty);
		Labels["Num_Speed_Boost"].SetLavelWithScaling(card.ExtSpd != 0 ? "(+" + card.ExtSpd.ToString() + ")" : string.Empty);
		Labels["Num_Int_Boost"].SetLavelWithScaling(card.ExtInt != 0 ? "(+" + card.ExtInt.ToString() + ")" : string.Empty);
	}

	/// <summary>
	/// Layout A updates only level, maximum level, type and reincarnation progress; the stat labels
	/// are left untouched.
	/// </summary>
	private void SetParamaterA(MergeCardInfo card) {
		m_card = card;

		// 空表示
		if (card == null || card.IsNoData) {
			Labels["Num_NowLevel"].text = string.Empty;
			Labels["Num_MaxLevel"].text = string.Empty;
			Labels["Label_Type_Name"].text = string.Empty;
			SetReDeathProgress(card);
			return;
		}

		// 表示設定
		Labels["Num_NowLevel"].text = card.Level.ToString();
		Labels["Num_MaxLevel"].text = "/" + card.LevelMax.ToString();
		Labels["Label_Type_Name"].text = CardDefine.GetPersonality(card.Personality);
		SetReDeathProgress(card);
	}

	private void SetReDeathProgress(MergeCardInfo card) {
		// Prefabs without this label skip the reincarnation text completely.
		if (!this.Labels.ContainsKey("Num_RedeathProgress")) {
			return;
		}

		// The text appears only for a card that has data and can be reincarnated; in every other
		// case it is hidden.
		bool isDispReDeath = card != null && !card.IsNoData && card.Card.isRedeathAble;
		Labels["Num_RedeathProgress"].enabled = isDispReDeath;
		if (!isDispReDeath) {
			return;
		}
		PercentFormat.SetReDeathProgress(this.Labels["Num_RedeathProgress"], card.ReincarnatePointRatio);
	}

	private void SetAbility(MergeCardInfo card) {
		for (int i = 0; i < 3; ++i) {
			// Each of the three buttons receives the card and its slot index, even when the card
			// is null.
			m_dispAbilityButton[i].SetAbilityName(card, i);
		}

		// 称号封印ボタン操作
		// 封印ボタンの合成強化1ﾍﾟｰｼﾞ目から称号選択画面に遷移するボタン(選択ボタン)をクリックした場合にそのメソッドを呼び出す
		int rarity_ability = 0;

		if (card != null) {
			// 選択ボタンを開けるレベルを取得
			ZALDENEX.Net.Tm_card_rarity_list _cardRarityParam = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardRarityList((int)card.Rank);
			// level_ability_2 of the card's rarity entry is the level at which the reset buttons
			// unlock.
			rarity_ability = _cardRarityParam.level_ability_2;
		}

		if(m_AbilityReset != null && m_UIButtonAbilityReset != null) {

			// A null card leaves rarity_ability at 0, so the first test fails before card.Level is
			// read. With level_ability_2 at 30, level 30 enables the buttons and level 29 disables
			// them.
			if (0 < rarity_ability && rarity_ability <= card.Level) {
				foreach (UIButton button in m_UIButtonAbilityReset) {
					button.isEnabled = true;
					button.UpdateColor(true, true);
				}

			} else {
				foreach (UIButton button in m_UIButtonAbilityReset) {
					button.isEnabled = false;
					button.UpdateColor(false, true);
				}
			}
		}
			
	}

	private Action m_didAbilityReset;
	public void setAbilityResetButton(Action didAbilityReset) {
		m_didAbilityReset = didAbilityReset;
	}
	/// <summary>
	/// Forwards to the action registered through setAbilityResetButton and does nothing if none is
	/// registered.
	/// </summary>
	private void OnAbilityReset() {
		if (m_didAbilityReset != null) {
			m_didAbilityReset();
		}
	}

	[SerializeField] private UnityEngine.GameObject m_AbilityReset;
	private UIButton[] m_UIButtonAbilityReset;

	private PSP2CursorBase m_PSP2CursorAbilityReset;

	[SerializeField] private UISlider LevelProgressBar;
	[SerializeField] private UISlider RedeathProgressBar;

	/// <summary>
	/// Both bars are zeroed first, so an empty card leaves them at 0 and keeps whichever bar was
	/// last made active.
	/// </summary>
	private void SetExp(MergeCardInfo card) {
		// Barのリセット
		if (null != LevelProgressBar) {
			LevelProgressBar.sliderValue = 0.0f;
		}
		if (null != RedeathProgressBar) {
			RedeathProgressBar.sliderValue = 0.0f;
		}

		// カードなし判定
		if (card == null || card.IsNoData) return;

		// Only one bar is visible at a time: the level bar for normal cards and the reincarnation
		// bar for cards that can be reincarnated.
		if (!card.Card.isRedeathAble) {
			if (null != LevelProgressBar) LevelProgressBar.gameObject.SetActive(true);
			if (null != RedeathProgressBar) RedeathProgressBar.gameObject.SetActive(false);
			// At maximum level the level bar stays at 0 and does not show ExpRatio.
			if (null != LevelProgressBar && card.Level != card.LevelMax) {
				LevelProgressBar.sliderValue = card.ExpRatio;
			}
		} else {
			if (null != LevelProgressBar) LevelProgressBar.gameObject.SetActive(false);
			if (null != RedeathProgressBar) RedeathProgressBar.gameObject.SetActive(true);
			if (null != RedeathProgressBar) {
				RedeathProgressBar.sliderValue = card.ReincarnatePointRatio;
			}
		}
	}

	/// <summary>
	/// Shared by the face icon and the equipment icon; whichever of them initializes it first sets
	/// the load callback.
	/// </summary>
	private ItemIconAtlas m_Atlas = new ItemIconAtlas();

	private void SetProfile(MergeCardInfo card) {
		if (Labels["tx_Attribute"] == null) {
			return;
		}

		// 空表示
		if (card == null || card.IsNoData) {
			Labels["tx_Attribute"].text = string.Empty;
			Labels["Name"].text = string.Empty;
			Sprites["face2_dummy"].enabled = false;
			return;
		}

		// 表示設定
		Labels["tx_Attribute"].text = card.Card.BaseCard.Attr_Name;
		Labels["Name"].SetLavelWithScaling(card.Card.BaseCard.Name);
		// Stars 1 to 5 are hidden and then one is shown by rank, so rank 0 shows RareStar1 and
		// rank 4 shows RareStar5.
		for (int i = 0; i < 5; ++i) {
			Sprites["RareStar" + (i + 1).ToString()].enabled = false;
		}
		Sprites["RareStar" + ((int)card.Card.BaseCard.Rank + 1).ToString()].enabled = true;
		// The face icon is set only after the atlas finishes loading, and the isLost check skips
		// that step when the window is already gone.
		m_Atlas.Init(() => {
			if (isLost) return;
			m_Atlas.SetSprite(null, Sprites["face2_dummy"], 1,
				card.Card.BaseCard.TemplateID, CardResourceDefine.ESpriteType.eIcon); // 顔アイコン
		});
	}

	private void SetAttributeIcon(MergeCardInfo card) {
		// The component is added once, so a later call with another card keeps the first card's
		// attribute.
		var loadApply = Sprites["attribute_icon"].gameObject.GetComponent<AttrIconLoadApply>();
		if (loadApply != null) {
			return;
		}
		loadApply = Sprites["attribute_icon"].gameObject.AddComponent<AttrIconLoadApply>();
		loadApply.ATTR = (int)card.Card.BaseCard.Attr;
	}

	private void SetEquipInfo(MergeCardInfo card, Action<UIAtlas> didLoad) {
		// 装備なし
		if (!card.Card.IsEquipped) {
			Sprites["Item_Equip_Status"].enabled = false;
			Labels["Label_EquipName_Status"].text = string.Empty;
			Labels["Label_EquipLV_Status"].text = string.Empty;
			return;
		}

		// 装備情報取得
		EquipInfo ei = GameMng.Inst.PlayerInfo.Equip.GetEquipByIndex(card.Card.EquippedIndex);

		// テキスト
		Labels["Label_EquipName_Status"].text = ei.Name;
		Labels["Label_EquipLV_Status"].text = ei.GetLevelLocalizedText(true);

		// 画像
		if (!m_Atlas.isInit) { 
			// On first load the icon is applied inside the init callback and didLoad is forwarded
			// through DidLoad; when the atlas is already initialized the icon is set immediately
			// and didLoad is never called.
			m_Atlas.Init(() => {
				Sprites["Item_Equip_Status"].enabled = true;
				m_Atlas.SetSprite(Sprites["Item_Equip_Status"], null, 12, ei.EquipTemplateID, EquipDefine.ESpriteType.eIcon);
			});
			m_Atlas.DidLoad = (UIAtlas atlas) => {
				if (didLoad != null) {
					didLoad(atlas);
				}
			};
		} else {
			Sprites["Item_Equip_Status"].enabled = true;
			m_Atlas.SetSprite(Sprites["Item_Equip_Status"], null, 12, ei.EquipTemplateID, EquipDefine.ESpriteType.eIcon);
		}
	}

	private void Update() {
		// The open animation waits until GraphicsMng reports that card textures have finished
		// loading, so the panel does not slide in before its textures are ready.
		if (m_OpenAnim && GraphicsMng.Inst.isEndedCardTexLoad()) {
			TweenAnim.Play(m_SlideAnim, true);

			// In deck edit the fade uses 0.7 of a slide duration that SetAnim has already
			// shortened, so an original 1.0 becomes a 0.7 slide and a 0.49 fade.
			float duration = m_IsDeckEdit ? m_SlideAnim.duration * 0.7f : m_SlideAnim.duration;
			TweenAnim.AlphaIn(transform.FindChild("Anchor/Panel").gameObject, m_SlideAnim.delay, duration);
			// Cleared so the open animation runs only once.
			m_OpenAnim = false;
		}
	}

	private void SetCloseAnim(TweenPosition stp) {
		GameObject panel = transform.FindChild("Anchor/Panel").gameObject;
		TweenPosition tp = TweenAnim.GetTP(panel);

		// パラメータを差分システムに
		float diff = stp.from.y - stp.to.y;
		tp.from = tp.gameObject.transform.localPosition;
		tp.to = new Vector3(tp.from.x, tp.from.y - diff, tp.from.z);
		tp.delay = stp.delay;
		tp.duration = stp.duration;
		tp.method = stp.method;
		tp.animationCurve = stp.animationCurve;

		// When the tween finishes it calls Dispose on this object, so the window is destroyed only
		// after it has slid out.
		tp.eventReceiver = this.gameObject;
		tp.callWhenFinished = "Dispose";
		TweenAnim.Play(tp, true);
	}

}
