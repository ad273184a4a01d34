/*
 * Builds a working copy of one card's stats for planning a merge or a rebirth, and defines
 * cocktail status kinds and cocktail items. MergeCardInfo copies a CardInfo through clamping
 * setters and turns its experience into progress within the current level. It also looks up a
 * rebirth row that sets the point and money figures. Experience from material cards is added with
 * AddExp, IsLevelUp turns it into at most one level per call, and StatusUp then recomputes stats
 * from tables plus cocktail bonuses. IsLevelUp and StatusUp share m_BaseLevel, which records the
 * level before the last rise. CocktailInfo wraps an ItemInfo and reads its item type as a cocktail
 * status kind.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// A mutable snapshot of one card. Built with no card, or with a null card, it has only IsNoData
/// set and keeps its field defaults. Members that read m_Card, such as BaseCardID, StatusUp and the
/// rebirth money methods, need an instance built from a real card.
/// </summary>
public class MergeCardInfo {
	#region 合成カード情報の定義
	
	/// <summary>
	/// 再誕統合の値を計算するのに使うテーブル
	/// </summary>
	private ZALDENEX.Net.Tm_reincarnate_levelup_list m_ReDeathList = null;
	
	/// <summary>
	/// カード情報
	/// </summary>
	private CardInfo	m_Card = null;
	
	/// <summary>
	/// カード固有ID
	/// </summary>
	private int m_UniqueCardID = 0;
	
	/// <summary>
	/// 性格
	/// </summary>
	private CardDefine.EPersonality m_Personality;
	
	/// <summary>
	/// 再誕回数
	/// </summary>
	private int m_ReincarnateCount;
	
	/// <summary>
	/// 再誕ポイント
	/// </summary>
	private int m_ReincarnatePoint;
	
	/// <summary>
	/// 再誕割合
	/// </summary>
	private float m_ReincarnatePointRatio;

	/// <summary>
	/// 再誕統合での再誕ポイントが増えたか
	/// </summary>
	private bool m_IsAddReDeathPoint = false;

	/// <summary>
	/// 再誕統合出来るかどうか。再誕統合で再誕ポイントが増えないから再誕統合出来ない
	/// </summary>
	private bool m_IsEnableRedeath = false;

	/// <summary>
	/// カードレベル
	/// </summary>
	private int m_Level		= 1;
	
	/// <summary>
	/// カードレベル上限
	/// </summary>
	private int m_LevelMax	= 55;
	
	/// <summary>
	/// 経験値
	/// </summary>
	private int m_Exp=0;
	
	/// <summary>
	/// 経験値割合
	/// </summary>
	private float m_ExpRatio = 0f;
	
	/// <summary>
	/// 次のレベルへ必要な経験値を入れとく
	/// </summary>
	private int m_NextExp = 100;
	
	/// <summary>
	/// カードレア度
	/// </summary>
	private CardDefine.ERank m_Rank;
	
	/// <summary>
	/// HP
	/// </summary>
	private int m_HP = 0;
	
	/// <summary>
	/// カクテルHP
	/// </summary>
	private int m_ExtHP = 0;
	
	/// <summary>
	/// MP
	/// </summary>
	private int m_MP = 0;
	
	/// <summary>
	/// カクテルMP
	/// </summary>
	private int m_ExtMP = 0;
	
	/// <summary>
	/// 特性
	/// </summary>
	private GameDefine.EAttr m_Attr;
	
	/// <summary>
	/// 攻撃力
	/// </summary>
	private int m_Atk=0;
	
	/// <summary>
	/// カクテル攻撃力
	/// </summary>
	private int m_ExtAtk=0;
	
	/// <summary>
	/// 防御力
	/// </summary>
	private int m_Def=0;
	
	/// <summary>
	/// カクテル防御力
	/// </summary>
	private int m_ExtDef=0;
	
	/// <summary>
	/// 素速さ
	/// </summary>
	private int m_Spd=0;
	
	/// <summary>
	/// カクテル素速さ
	/// </summary>
	private int m_ExtSpd=0;
	
	/// <summary>
	/// 知力
	/// </summary>
	private int m_Int=0;
	
	/// <summary>
	/// カクテル知力
	/// </summary>
	private int m_ExtInt=0;
	
	/// <summary>
	/// ベースに出来るかどうか
	/// </summary>
	private bool m_IsDisableReincarnateBase = false;
	
	/// <summary>
	/// 消費素材に出来るかどうか
	/// </summary>
	private bool m_IsDisableReincarnateSacrifice = false;
	
	/// <summary>
	/// ベースに出来るかどうか
	/// </summary>
	private bool m_IsDisableFusionBase = false;

	/// <summary>
	/// 消費素材に出来るかどうか
	/// </summary>
	private bool m_IsDisableFusionSacrifice = false;
	
	/// <summary>
	/// ランク補助で比べるためのお金
	/// </summary>
	private int m_SellRankMoney = 0;
	
	/// <summary>
	/// 再誕の最大金額
	/// </summary>
	private int m_ReDeathMaxMoney = 0;
	
	/// <summary>
	/// カードを消すかどうか
	/// </summary>
	private bool m_IsDelete = false;

	/// <summary>
	/// m_Cardがnullで生成してるから
	/// </summary>
	private bool m_IsNoData = false;

	/// <summary>
	/// カードレベル
	/// </summary>
	private int m_BaseLevel		= 0;
	
	/// <summary>
	/// 合成するカードの種類
	/// </summary>
	private enum ECardType
	{
		/// <summary>
		/// GetCardType picks one of these. It checks the card ID first, then the attribute. The
		/// result selects the rarity-table exp column in GetExp and the full-remaining path in the
		/// rebirth methods.
		/// </summary>
		eDiffAttr = 0,
		eSameAttr = 1,
		eSameCard = 2,
	}
	
	#endregion
	
	#region プロパティ
	
	/// <summary>
	/// カード情報
	/// </summary>
	public CardInfo Card {
		// Null for instances built without a card.
		get { return m_Card; }
		set { }
	}

	/// <summary>
	/// カード固有ID
	/// </summary>
	public int UniqueCardID {
		get { return m_UniqueCardID; }
		set { m_UniqueCardID = value; }
	}

	/// <summary>
	/// 性格
	/// </summary>
	public CardDefine.EPersonality Personality
	{
		get { return m_Personality; }
		set { m_Personality = value; }
	}

	/// <summary>
	/// 再誕回数
	/// </summary>
	public int ReincarnateCount
	{
		get { return m_ReincarnateCount; }
		set { m_ReincarnateCount = value; }
	}

	/// <summary>
	/// 再誕ポイント
	/// </summary>
	public int ReincarnatePoint {
		get { return m_ReincarnatePoint; }
		set {
			// Clamps to 0..MaxReincarnatePoint, so m_ReDeathList must already be set. For example,
			// 30 points with a maximum of 120 gives a ratio of 0.25.
			m_ReincarnatePoint = Mathf.Clamp(value, 0, MaxReincarnatePoint);
			m_ReincarnatePointRatio = Mathf.Clamp((float)m_ReincarnatePoint / (float)MaxReincarnatePoint, 0f, 1f);
		}
	}
	
	/// <summary>
	/// 再誕割合
	/// </summary>
	public float ReincarnatePointRatio {
		get { return m_ReincarnatePointRatio; }
	}
	
	/// <summary>
	/// 「m_ReDeathList」のpointから、再誕ポイントの最大値を取得する、サーバーのデータ関係ないです
	/// </summary>
	public int MaxReincarnatePoint {
		// When no rebirth row was found the maximum is 0, so the setter above clamps any point to
		// 0.
		get { return m_ReDeathList != null ? m_ReDeathList.point : 0; }
	}
	
	/// <summary>
	/// カードレベル
	/// </summary>
	public int Level {
		get { return m_Level; }
		// The level is kept within 1..99.
		set { m_Level = Mathf.Clamp(value, 1, 99); }
	}
	
	/// <summary>
	/// カードレベル上限
	/// </summary>
	public int LevelMax {
		get { return m_LevelMax; }
		// When the card cannot be a fusion base, the cap is pinned to the current level, so
		// IsLevelMax holds and IsLevelUp gains nothing. This relies on IsDisableFusionBase and
		// Level being assigned before LevelMax, as the constructor does.
		set { m_LevelMax = IsDisableFusionBase ? m_Level : Mathf.Clamp(value, 1, 99); }
	}
	
	/// <summary>
	/// レベル上限に達したかどうか
	/// </summary>
	public bool IsLevelMax {
		// An exact match, so a level above the cap does not count as the cap.
		get { return m_Level == m_LevelMax; }
	}

	/// <summary>
	/// 再誕統合で再誕ポイントが増えるかどうか
	/// </summary>
	public bool IsAddReDeathPoint {
		get { return m_IsAddReDeathPoint; }
		set { m_IsAddReDeathPoint = value; }
	}

	/// <summary>
	/// 再誕統合できるのかどうか
	/// </summary>
	public bool IsEnableRedeath {
		get { return m_IsEnableRedeath; }
		set { m_IsEnableRedeath = value; }
	}
	
	/// <summary>
	/// 経験値
	/// </summary>
	public int Exp {
		get { return m_Exp; }
		set {
			// The ratio divides by the current m_NextExp, so NextExp has to be assigned before
			// Exp. For example, Exp 50 with NextExp 200 gives 0.25. Once NextExp is int.MaxValue
			// the ratio is close to 0.
			m_Exp = Mathf.Clamp(value, 0, int.MaxValue);
			m_ExpRatio = Mathf.Clamp((float)m_Exp / (float)m_NextExp, 0f, 1f);
		}
	}
	
	/// <summary>
	/// 経験値割合
	/// </summary>
	public float ExpRatio {
		get { return m_ExpRatio; }
	}
	
	/// <summary>
	/// 次のレベルへ必要な経験値
	/// </summary>
	public int NextExp {
		get { return m_NextExp; }
		// This setter does not recompute ExpRatio; the ratio changes only on the next Exp
		// assignment.
		set { m_NextExp = value; }
	}
	
	/// <summary>
	/// カードレア度
	/// </summary>
	public CardDefine.ERank Rank {
		get { return m_Rank; }
		set { m_Rank = value; }
	}
	
	/// <summary>
	/// HP
	/// </summary>
	public int HP {
		get { return m_HP; }
		// Each base stat is kept within 0..99999, including after cocktail bonuses are added in
		// StatusUp.
		set { m_HP = Mathf.Clamp(value, 0, 99999); }
	}
	
	/// <summary>
	/// MP
	/// </summary>
	public int MP {
		get { return m_MP; }
		set { m_MP = Mathf.Clamp(value, 0, 99999); }
	}
	
	/// <summary>
	/// 特性
	/// </summary>
	public GameDefine.EAttr Attr {
		get { return m_Attr; }
		set { m_Attr = value; }
	}
	
	/// <summary>
	/// 攻撃力
	/// </summary>
	public int Atk {
		get { return m_Atk; }
		set { m_Atk = Mathf.Clamp(value, 0, 99999); }
	}
	
	/// <summary>
	/// 防御力
	/// </summary>
	public int Def {
		get { return m_Def; }
		set { m_Def = Mathf.Clamp(value, 0, 99999); }
	}
	
	/// <summary>
	/// 素速さ
	/// </summary>
	public int Spd {
		get { return m_Spd; }
		set { m_Spd = Mathf.Clamp(value, 0, 99999); }
	}
	
	/// <summary>
	/// 知力
	/// </summary>
	public int Int {
		get { return m_Int; }
		set { m_Int = Mathf.Clamp(value, 0, 99999); }
	}

	/// <summary>
	/// カクテルHP
	/// </summary>
	public int ExtHP {
		get { return m_ExtHP; }
		// Each cocktail value is capped by the limit CardCocktailLimit gives for this card and
		// status kind.
		set { m_ExtHP = Mathf.Clamp(value, 0, CardCocktailLimit.GetLimit(m_Card, CocktailDefine.EStatus.eHP)); }
	}
	
	/// <summary>
	/// カクテルMP
	/// </summary>
	public int ExtMP {
		get { return m_ExtMP; }
		set { m_ExtMP = Mathf.Clamp(value, 0, CardCocktailLimit.GetLimit(m_Card, CocktailDefine.EStatus.eMP)); }
	}
	
	/// <summary>
	/// カクテル攻撃力
	/// </summary>
	public int ExtAtk {
		get { return m_ExtAtk; }
		set { m_ExtAtk = Mathf.Clamp(value, 0, CardCocktailLimit.GetLimit(m_Card, CocktailDefine.EStatus.eAtk)); }
	}
	
	/// <summary>
	/// カクテル防御力
	/// </summary>
	public int ExtDef {
		get { return m_ExtDef; }
		set { m_ExtDef = Mathf.Clamp(value, 0, CardCocktailLimit.GetLimit(m_Card, CocktailDefine.EStatus.eDef)); }
	}
	
	/// <summary>
	/// カクテル素速さ
	/// </summary>
	public int ExtSpd {
		get { return m_ExtSpd; }
		set { m_ExtSpd = Mathf.Clamp(value, 0, CardCocktailLimit.GetLimit(m_Card, CocktailDefine.EStatus.eSpd)); }
	}
	
	/// <summary>
	/// カクテル知力
	/// </summary>
	public int ExtInt {
		get { return m_ExtInt; }
		set { m_ExtInt = Mathf.Clamp(value, 0, CardCocktailLimit.GetLimit(m_Card, CocktailDefine.EStatus.eInt)); }
	}

	/// <summary>
	/// 再誕のベースに出来るかどうか
	/// </summary>
	public bool IsDisableReincarnateBase {
		get { return m_IsDisableReincarnateBase; }
		set { m_IsDisableReincarnateBase = value; }
	}

	/// <summary>
	/// 再誕の消費素材に出来るかどうか
	/// </summary>
	public bool IsDisableReincarnateSacrifice {
		get { return m_IsDisableReincarnateSacrifice; }
		set { m_IsDisableReincarnateSacrifice = value; }
	}
	
	/// <summary>
	/// 合成のベースに出来るかどうか
	/// </summary>
	public bool IsDisableFusionBase {
		get { return m_IsDisableFusionBase; }
		set { m_IsDisableFusionBase = value; }
	}
	
	/// <summary>
	/// 合成の消費素材に出来るかどうか
	/// </summary>
	public bool IsDisableFusionSacrifice {
		get { return m_IsDisableFusionSacrifice; }
		set { m_IsDisableFusionSacrifice = value; }
	}

	/// <summary>
	/// カードID
	/// </summary>
	public int BaseCardID {
		// Dereferences m_Card with no null check; GetCardType calls this for both cards it
		// compares.
		get { return m_Card.BaseCardID; }
	}

	/// <summary>
	/// カード名
	/// </summary>
	public string Name {
		// Empty for instances without a card.
		get { return m_Card != null ? m_Card.BaseCard.Name : string.Empty; }
	}

	/// <summary>
	/// ランク補助で比べるための売却時の金額
	/// </summary>
	public int SellRankMoney {
		get { return m_SellRankMoney; }
		set { m_SellRankMoney = value; }
	}
	
	/// <summary>
	/// 再誕での最大金額
	/// </summary>
	public int ReDeathMaxMoney {
		get { return m_ReDeathMaxMoney; }
		set { m_ReDeathMaxMoney = value; }
	}

	/// <summary>
	/// 使い終わったかどうか
	/// </summary>
	public bool IsDelete {
		get { return m_IsDelete; }
		set { m_IsDelete = value; }
	}

	/// <summary>
	/// コンストラクタで何も入れてないかどうか
	/// </summary>
	public bool IsNoData {
		get { return m_IsNoData; }
		set { m_IsNoData = value; }
	}
	
	/// <summary>
	/// カードレベルが上がったかどうかを出す
	/// </summary>
	public bool isLevelUp {
		get {
			// True while Level is above the level before the last rise. It turns false once
			// StatusUp sets m_BaseLevel to Level.
			return Level > m_BaseLevel;
		}
	}

	/// <summary>
	/// 全部カクテルが最大値に入っているかどうか
	/// </summary>
	public bool isMaxEmpowered {
		get {
			// Each of the six stat cocktails must equal its limit exactly. The eAbility kind is
			// not checked.
			if (m_ExtHP != CardCocktailLimit.GetLimit(m_Card, CocktailDefine.EStatus.eHP)) return false;
			if (m_ExtMP != CardCocktailLimit.GetLimit(m_Card, CocktailDefine.EStatus.eMP)) return false;
			if (m_ExtAtk != CardCocktailLimit.GetLimit(m_Card, CocktailDefine.EStatus.eAtk)) return false;
			if (m_ExtDef != CardCocktailLimit.GetLimit(m_Card, CocktailDefine.EStatus.eDef)) return false;
			if (m_ExtSpd != CardCocktailLimit.GetLimit(m_Card, CocktailDefine.EStatus.eSpd)) return false;
			if (m_ExtInt != CardCocktailLimit.GetLimit(m_Card, CocktailDefine.EStatus.eInt)) return false;
			return true;
		}
	}
	#endregion
	
	#region 一番最初呼ぶやつ
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public MergeCardInfo()
    {
		// Only the flag is set. Level stays 1, LevelMax 55, NextExp 100, and m_BaseLevel 0.
		m_IsNoData = true;
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public MergeCardInfo(CardInfo card)
    {
		// A null card yields the same empty state as the parameterless constructor.
		if (null == card)
		{
			m_IsNoData = true;
			return;
		}
        m_Card			= card;

        // Values go through the properties, not the fields, so the clamps and derived ratios
        // apply.
        UniqueCardID	= card.UniqueCardID;
        Personality		= card.Personality;
        ReincarnateCount = card.ReincarnateCount;
        IsDisableReincarnateBase = m_Card.BaseCard.DisableReincarnateBase;
        IsDisableReincarnateSacrifice = m_Card.BaseCard.DisableReincarnateSacrifice;
		IsDisableFusionBase			= m_Card.BaseCard.DisableFusionBase;
		IsDisableFusionSacrifice	= m_Card.BaseCard.DisableFusionSacrifice;

        // レベル
        Level			= m_Card.Level;
        // IsDisableFusionBase and Level are already set at this point, which the LevelMax setter
        // depends on.
        LevelMax		= m_Card.LevelMax;

		// レベルが上がったかどうかの判定に使う
		m_BaseLevel = m_Card.Level;

        // 再誕の情報
        Rank					= m_Card.BaseCard.Rank;
        // This must come before ReincarnatePoint is assigned, because that setter clamps against
        // the maximum taken from this row.
        m_ReDeathList			= ZALDENEXApp.SharedInstance.ParamManager.GetNeedRedeathCostRate((int)Rank, Card.BaseCard.SpecialIdx);
        ReincarnatePoint		= card.ReincarnatePoint;
        // Points can be added only when the card allows rebirth and a row exists.
        IsAddReDeathPoint		= card.isRedeathAble && m_ReDeathList != null;
        // True only when points can be added and the current points have reached the maximum.
        IsEnableRedeath			= IsAddReDeathPoint && ReincarnatePoint >= MaxReincarnatePoint;
        
        // 経験値
        LvupDefine.CardLevelState state	= LvupDefine.GetCardLevelState(m_Card.Level, m_Card.LevelMax);
        // NextExp is set first so that the Exp setter below computes ExpRatio against this level's
        // requirement.
        NextExp				= state.NextExp;
		// The formula treats the card's Exp as a running total, with NextTotalExp the total at
		// which the next level starts. For example, NextExp 300, NextTotalExp 1000 and a card Exp
		// of 850 give 300 - 150 = 150 into the current level.
		Exp = Level == 1 ?	// レベル1は初期化しないとバグる
							m_Card.Exp : 
							// 次の必要経験値 - （さっきのレベルの次の必要経験値 - 現在の経験値）
							state.NextExp - (state.NextTotalExp - m_Card.Exp);

        // ステータス
        HP	= m_Card.HP;
        MP	= m_Card.MP;

        // 特性
        Attr = m_Card.BaseCard.Attr;

        // 攻撃力
        Atk	= m_Card.Atk;

        // 防御力
        Def	= m_Card.Def;

        // 素速さ
        Spd	= m_Card.Spd;

        // 知力
        Int	= m_Card.Int;

        // カクテルHP
        ExtHP	= m_Card.ExtHP;

        // カクテルMP
        ExtMP	= m_Card.ExtMP;

        // カクテル攻撃力
        ExtAtk	= m_Card.ExtAtk;

        // カクテル防御力
        ExtDef	= m_Card.ExtDef;

        // カクテル素速さ
        ExtSpd	= m_Card.ExtSpd;

        // カクテル知力
        ExtInt	= m_Card.ExtInt;

        // ランク補助で比べるために金額を調べる
        SellRankMoney = GetSellRankMoney();

        // 再誕での金額を調べる
        ReDeathMaxMoney = GetReDeathMaxMoney();

        // 消すかどうか
        IsDelete = false;
    }
	#endregion

	#region ステータスを変更する

	/// <summary>
	/// 経験値からレベルを上げる
	/// レベルが上がったかどうかを返す
	/// </summary>
	public bool IsLevelUp(ref ZMRAbilityList ability) {
		// The entry level is kept so the return value can tell whether this call raised the level.
		int tempLevel = Level;
		// m_BaseLevel is 0 only for instances built without a card, so the first call seeds it
		// here.
		if (m_BaseLevel == 0)
		{
			m_BaseLevel = Level;
		}

		// 最大レベルかどうかを調べる
		if (IsLevelMax)
		{
			// At the cap the stored experience is dropped, which also sets ExpRatio to 0.
			Exp = 0;
			return false;
		}

		// 必要経験値が経験値より少なかったら、レベルを上げる
		if (NextExp <= Exp)
		{
			// StatusUp compares against this pre-rise level to decide whether to recompute stats.
			m_BaseLevel = Level; // 前のレベル
			// The surplus carries over. For example, Exp 250 with NextExp 200 at level 5 leaves
			// Exp 50 at level 6. The ratio here is still computed against the old NextExp, because
			// NextExp is replaced below and its setter does not refresh the ratio.
			Exp -= NextExp;

			// レベルを上げる
			Level++;

			// レアリティ上限に届いてない！
			if (Level < LevelMax)
			{
				// Reads the row for the level after the new one. For example, after reaching level
				// 6 with a cap of 10, row 7's exp becomes the requirement.
				ZALDENEX.Net.Tm_card_levelup_list data = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardLevelupList(Level + 1);

				// 次の経験値を貰う
				NextExp = data.exp;
			}
			else
			{// レベルマックスだった
				// int.MaxValue keeps NextExp <= Exp false, and IsLevelMax is now true anyway.
				NextExp = int.MaxValue;
			}

			// 変更前のレベルと変更後のレベルの食い違いを探します
			// Auto ability
			ability.CheckNewAbility(Level);
		}

		// レベルが上がったかどうかを調べて返す
		return (tempLevel != Level);
	}

	/// <summary>
	/// レベルが上がってたらステータスをあげてあげる
	/// </summary>
	public bool StatusUp()
	{	// 0 = レベルが上がってない、falseを返す
		// Returns false when there has been no level change since the last sync, leaving the stats
		// untouched.
		if (m_BaseLevel == Level) return false;

		// カード
		BaseCardData baseCard = Card.BaseCard;
		int level	= Level;

		// 性格
		int card_personality = (int)Card.Personality;
		// The personality index comes from the underlying Card, not from the Personality property
		// of this instance.
		ZALDENEX.Net.Tm_card_personality_list tmPersonality =
			ZALDENEXApp.SharedInstance.ParamManager.GetTmCardPersonalityList(card_personality);
			
		// レアリティ
		ZALDENEX.Net.Tm_card_rarity_list rarity =
			ZALDENEXApp.SharedInstance.ParamManager.GetTmCardRarityList((int)baseCard.Rank);
		
		// 計算式が使えないのでステータスそのままを倍率によって代入します
		HP = CardInfo.GetStatusVal(tmPersonality.ratio_hp, baseCard.BaseHP, baseCard.MaxHP, rarity.level_max_before, level);
		// Like HP on the line above, each stat is recomputed outright rather than added to.
		// GetStatusVal takes the personality ratio, the base and max values, the rarity's
		// level_max_before and the current level.
		MP = CardInfo.GetStatusVal(tmPersonality.ratio_mp, baseCard.BaseMP, baseCard.MaxMP, rarity.level_max_before, level);
		Atk = CardInfo.GetStatusVal(tmPersonality.ratio_atk, baseCard.BaseAtk, baseCard.MaxAtk, rarity.level_max_before, level);
		Def = CardInfo.GetStatusVal(tmPersonality.ratio_def, baseCard.BaseDef, baseCard.MaxDef, rarity.level_max_before, level);
		Spd = CardInfo.GetStatusVal(tmPersonality.ratio_spd, baseCard.BaseSpd, baseCard.MaxSpd, rarity.level_max_before, level);
		Int = CardInfo.GetStatusVal(tmPersonality.ratio_int, baseCard.BaseInt, baseCard.MaxInt, rarity.level_max_before, level);

		// カクテルステータスを加算する
		HP		+= ExtHP;
		// The cocktail bonuses are added on top of the recomputed base stats, and the setters then
		// clamp each sum to 99999.
		MP		+= ExtMP;
		Atk		+= ExtAtk;
		Def		+= ExtDef;
		Spd		+= ExtSpd;
		Int		+= ExtInt;

		// レベルアップ前のレベルを戻します
		m_BaseLevel = Level;

		// レベルが変わっているので変更したのを返します
		return true;
	}
	
	/// <summary>
	/// 必要な経験値を全て加算する
	/// </summary>
	public void AddExp(int[] uniqueIdList)
	{
		// A null or empty list adds nothing.
		if (null == uniqueIdList) return;
		
		// 持っているカードを全て回してあげる
		foreach (int unique in uniqueIdList)
		{
			// このカードをキャストしてから、足し算したいカードの経験値を取る
			CardInfo card = GameMng.Inst.PlayerInfo.Card.GetCardByID(unique);

			// Each material card ID is wrapped so that GetExp can compare it with this base.
			// Levels are not applied here; IsLevelUp consumes the accumulated Exp afterwards.
			MergeCardInfo mergeCard = new MergeCardInfo(card);
			Exp += MergeCardInfo.GetExp(this, mergeCard);
		}
	}
	
	/// <summary>
	/// 履歴からバックアップした値に戻す
	/// </summary>
	public void Revert()
	{
		// バックアップ
		Level		= m_Card.Level;
		// Exp is converted like in the constructor. NextExp is set before it, so ExpRatio is
		// computed with the restored NextExp.

		// 次の経験値を入れてください
		LvupDefine.CardLevelState state	= LvupDefine.GetCardLevelState(m_Card.Level, m_Card.LevelMax);
        NextExp				= state.NextExp;
		Exp			= Level == 1 ? m_Card.Exp : state.NextExp - (state.NextTotalExp - m_Card.Exp);
		// Only Level, NextExp, Exp and the six stats are restored. The stats are recomputed only
		// when the restored Level differs from m_BaseLevel. LevelMax, the rebirth fields and the
		// cocktail values keep their current values.
		StatusUp();
	}
	
	/// <summary>
	/// ログ
	/// </summary>
	public void Dump()
	{
		// Collects one line per field into a local string built by SetLogLine.
		string log = string.Empty;
		
		SetLogLine(ref log, "UniqueCardID        : " + UniqueCardID);
		SetLogLine(ref log, "Personality         : " + Personality);
		SetLogLine(ref log, "Level               : " + Level);
		SetLogLine(ref log, "LevelMax            : " + LevelMax);
		SetLogLine(ref log, "IsAddReDeathPoint   : " + IsAddReDeathPoint.ToString());
		SetLogLine(ref log, "IsEnableRedeath     : " + IsEnableRedeath.ToString());
		SetLogLine(ref log, "Exp                 : " + Exp);
		SetLogLine(ref log, "ExpRatio            : " + ExpRatio);
		SetLogLine(ref log, "NexExp              : " + NextExp);
		SetLogLine(ref log, "HP                  : " + HP);
		SetLogLine(ref log, "MP                  : " + MP);
		SetLogLine(ref log, "Atk                 : " + Atk);
		SetLogLine(ref log, "Def                 : " + Def);
		SetLogLine(ref log, "Spd                 : " + Spd);
		SetLogLine(ref log, "Int                 : " + Int);
		SetLogLine(ref log, "ExtHP               : " + ExtHP);
		SetLogLine(ref log, "ExtMP               : " + ExtMP);
		SetLogLine(ref log, "ExtAtk              : " + ExtAtk);
		SetLogLine(ref log, "ExtDef              : " + ExtDef);
		SetLogLine(ref log, "ExtSpd              : " + ExtSpd);
		SetLogLine(ref log, "ExtInt              : " + ExtInt);
		SetLogLine(ref log, "IsDisableFusionBase : " + IsDisableFusionBase);
	}
	

	private void SetLogLine(ref string log, string text)
	{
		// Each entry ends with a newline.
		log += text + "\n";
	}
	#endregion
	
	#region 便利関数
	
	/// <summary>
	/// 消去するのにまとめて販売したときに使うお金
	/// </summary>
	private int GetSellRankMoney()
	{
		// レアリティ情報から売却金額を取る
		ZALDENEX.Net.Tm_card_rarity_list data = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardRarityList((int)Rank);
		// A missing rarity row gives 0.
		if (null == data)
		{// 書かれているテーブルから見つかりませんでした
			return 0;
		}
		
		// 売却金額
		return data.sell_value;
	}
	
	/// <summary>
	/// 再誕のための最大金額
	/// </summary>
	/// <returns></returns>
	private int GetReDeathMaxMoney()
	{
		if (m_ReDeathList == null)
		{// 再誕データがないから、再誕統合出来ません！
			return 0;
		}
		
		// For example, point 120 with gp 50 gives 6000.
		return m_ReDeathList.point * m_ReDeathList.gp;
	}
	
	/// <summary>
	/// 再誕のための必要残り金額
	/// ポイントからお金で戻す感じで使ってください
	/// </summary>
	/// <returns></returns>
	public int GetReDeathRestMoney()
	{
		if (m_ReDeathList == null)
		{// 再誕データがないから、再誕統合出来ません！
			return 0;
		}
		
		// Equal to (point - ReincarnatePoint) * gp. With point 120, current 30 and gp 50 that is
		// 4500. It is never negative, because the points are clamped to point.
		return m_ReDeathList.point * m_ReDeathList.gp - ReincarnatePoint * m_ReDeathList.gp;
	}

	/// <summary>
	/// 再誕に使うお金を取ってくれる
	/// </summary>
	public int GetReDeathMoney(MergeCardInfo selectCard)
	{
		// 同じカードでSpecial IDが0以下だったら、再誕に使う金額は残りのポイント*gpになる
		int needMoney = GetReDeathRestMoney();
		// When the material is the same card with SpecialIdx at most 0, the whole remainder is
		// charged. Otherwise the table cost applies, capped at the remainder. For example, a
		// remainder of 4500 against a table cost of 6000 gives 4500.
		if (GetCardType(this, selectCard) == ECardType.eSameCard &&
			selectCard.Card.BaseCard.SpecialIdx <= 0)
		{
			return needMoney;
		}
		else
		{
			// テーブルから金額を取ってくる
			int cost = ZALDENEXApp.SharedInstance.ParamManager.GetRedeathCost((int)Rank, Card.BaseCard.SpecialIdx, (int)selectCard.Rank, selectCard.Card.BaseCard.SpecialIdx, true);

			// 残りの再誕ポイントに使うお金を超えないようにする
			return Mathf.Min(needMoney, cost);
		}
	}

	/// <summary>
	/// 再誕ポイントを増やす
	/// </summary>
	public int GetReDeathPoint(MergeCardInfo selectCard)
	{
		// 同じカードでSpecial IDが0以下だったら、再誕ポイントは残りの再誕ポイントにする
		if (GetCardType(this, selectCard) == ECardType.eSameCard &&
			selectCard.Card.BaseCard.SpecialIdx <= 0)
		{
			// The same card fills the points up to the maximum, for example 120 - 30 = 90. This
			// branch reads m_ReDeathList directly. The table branch is not clamped here; the
			// ReincarnatePoint setter clamps the total when points are added.
			return m_ReDeathList.point - ReincarnatePoint;
		}
		else
		{
			return ZALDENEXApp.SharedInstance.ParamManager.GetRedeathPoint((int)Rank, Card.BaseCard.SpecialIdx, (int)selectCard.Rank, selectCard.Card.BaseCard.SpecialIdx, true);
		}
	}

	/// <summary>
	/// 経験値の取得
	/// </summary>
	public static int GetExp(MergeCardInfo baseCard, MergeCardInfo selectCard) {
		// 値
		int exp = 0;

		// 経験値をレアリティテーブルから持って来る
		ZALDENEX.Net.Tm_card_rarity_list data = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardRarityList((int)selectCard.Rank);

		// 合成パラメータ
		CardInfo card = selectCard.Card;

		// 経験値をとってくる計算
		switch (GetCardType(baseCard, selectCard)) {
			// The exp column for materials whose attribute differs from the base.
			case ECardType.eDiffAttr:   exp = data.fusionexp_someattr;	break;	// 選んだカードとベースの属性が違う
			case ECardType.eSameAttr:   exp = data.fusionexp_sameattr;	break;	// 選んだカードとベースの属性が同じ
			case ECardType.eSameCard:	exp = data.fusionexp_samecard;	break;	// 選んだカードとベースが同じ
		}

		// カード情報に寄る固定値
		if (card.BaseCard.AddExp != 0) {
			// A nonzero per-card AddExp replaces the table value instead of adding to it.
			exp = card.BaseCard.AddExp;
		}

		// レベルが２以上のカードは、経験値の１／４と比べて大きい方を返す
		if (card.Level > 1) {
			// This reads the material's CardInfo Exp, not the converted Exp on the wrapper.
			// Integer division applies: Exp 1000 gives 250, so a table value of 300 would win.
			exp = Mathf.Max(
				exp,
				card.Exp / 4);
		}

		// 結果の返り値
		return exp;
	}

	/// <summary>
	/// The ID check runs first, so a copy of the same card with the same attribute still counts as
	/// eSameCard.
	/// </summary>
	private static ECardType	GetCardType(MergeCardInfo baseCard, MergeCardInfo selectCard) {
		// 作って、とりあえず属性違いとして初期化
		ECardType type = ECardType.eDiffAttr;

		// ベースと選んだカードが同じか？
		if (baseCard.BaseCardID == selectCard.BaseCardID) {
			type = ECardType.eSameCard;
		} else if (baseCard.Attr == selectCard.Attr) {
			type = ECardType.eSameAttr;
		}

		return type;
	}

	#endregion
}

public class CocktailDefine
{
	#region 定数の宣言

	public enum EStatus
	{
		/// <summary>
		/// CocktailInfo.Status casts the item type straight into these values, and the six stat
		/// kinds are the ones passed to CardCocktailLimit.GetLimit.
		/// </summary>
		eHP = 1,
		eMP = 2,
		eAtk = 3,
		eDef = 4,
		eSpd = 5,
		eInt = 6,
		eAbility = 7
	}
	
	public const int COCKTAIL_NUMBER_MIN = 0;
	public const int COCKTAIL_NUMBER_MAX = 99;
	public const int COCKTAIL_VALUE_MIN = 0;
	public const int COCKTAIL_VALUE_MAX = 99;
	
	#endregion
}

#region カクテル情報
/// <summary>
/// カクテル情報
/// </summary>
public class CocktailInfo : ItemInfo
{
	#region 生成和解体以下略

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public CocktailInfo(int templateId) : base(templateId)
	{
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public CocktailInfo(RocItem roc) : base(roc)
	{
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public CocktailInfo(RocValueInfo roc) : base((int)roc.ItemTemplateId)
	{
		// The base is built from the template id first, then UpdateFrom is applied with the full
		// record.
		UpdateFrom(roc);
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public CocktailInfo(RocTradeEntry roc) : base(roc.TemplateId)
	{
		UpdateFrom(roc);
	}
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public CocktailInfo(ItemInfo info) : base(info)
	{
	}
	
	/// <summary>
	/// リストを生成
	/// </summary>
	public static CocktailInfo[] CreateCocktailList()
	{
		// Filters the global item list down to cocktails that are not trade-disabled.
		List<CocktailInfo> acquiredCocktailList = new List<CocktailInfo>();
		var itemList = ItemInfo.GetItemList();
		foreach (ItemInfo info in itemList)
		{
			if (!info.isCocktail) continue;
			// 交換できないカクテルは除外する
			if (info.isDisableTrade) continue;

			// The cast requires each item flagged isCocktail to be a CocktailInfo instance;
			// otherwise it throws InvalidCastException.
			acquiredCocktailList.Add((CocktailInfo)info);
		}

		return acquiredCocktailList.ToArray();
	}
	
	/// <summary>
	/// クリエイト
	/// </summary>
	/// <param name="templateId"></param>
	/// <returns></returns>
	public static CocktailInfo CreateCocktail(int templateId)
	{
		// Returns null when the template is invalid or its type is one of those IsCocktail
		// rejects.
		var cocktail = new CocktailInfo(templateId);
		if (cocktail.isValid && cocktail.IsCocktail())
		{
			return cocktail;
		}
		return null;
	}

	#endregion

	#region プロパティ

	/// <summary>
	/// ステータスの種類
	/// </summary>
	public CocktailDefine.EStatus Status {
		// A direct cast, so an item type outside 1..7 yields an unnamed enum value.
		get { return (CocktailDefine.EStatus)Item_Type; }
	}

	/// <summary>
	/// 上昇値
	/// </summary>
	public int RiseVal {
		// Reads the template item record.
		get { return m_tmItem.value; }
	}

	/// <summary>
	/// 属性
	/// </summary>
	public int AttributeNo {
		get { return m_tmItem.attribute; }
	}

	/// <summary>
	/// 属性
	/// </summary>
	public GameDefine.EAttr Attribute {
		// The raw attribute number is cast straight into EAttr.
		get { return (GameDefine.EAttr)AttributeNo; }
	}

	/// <summary>
	/// 個数
	/// </summary>
	public int Number {
		get { return Item_Count; }
	}

	#endregion

	#region その他の便利関数
	public void Dispose() 
	{
	}

	/// <summary>
	/// カクテルかどうかを取ってくれる
	/// </summary>
	/// <returns></returns>
	public bool IsCocktail()
	{
		// Only the two listed type codes are rejected; every other item type counts as a cocktail.
		switch (Item_Type)
		{
		case ServerDefine.PLAYER_INVALID_ID:
		case ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET:
			return false;
		}
		return true;
	}

	/// <summary>
	/// 等しいか
	/// </summary>
	public bool IsSame(RocItem roc)
	{
		// A null record never matches; otherwise only ItemIndex is compared.
		if (null == roc)
		{
			return false;
		}
		return ItemIndex == roc.ItemIndex;
	}

	/// <summary>
	/// 等しいか
	/// </summary>
	public bool IsSame(RocValueInfo roc)
	{
		if (null == roc)
		{
			return false;
		}
		return ItemIndex == roc.ItemIndex;
	}
	#endregion
}
#endregion
