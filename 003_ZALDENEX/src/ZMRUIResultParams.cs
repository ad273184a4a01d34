/*
 * Panel that shows a card's stats before and after a merge or a ReDeath. Init caches the tween
 * components, sets a 0.3 s slide-in from 50 units left plus a fade-in, hides the boost labels and
 * deactivates the object. PlayMerge and PlayReDeath pick the title sprite, fill the label columns,
 * then activate the panel and replay both tweens. Labels are found by a Before_, After_ or
 * Text_Boost_ prefix plus a stat suffix, so prefab names must match. Init must run before either
 * Play method, because the tween fields are set only there.
 */
using UnityEngine;


/// <summary>
/// ゾンビ合成結果用のUIパラメータ
/// </summary>
public class ZMRUIResultParams : MCView 
{
    #region SerializeField
    /// <summary>
    /// A merge shows ExpRatio here; a ReDeath and Init set it to 0.
    /// </summary>
    [SerializeField] private UISlider m_Slider;
    #endregion

    /// <summary>
    /// Found with GetComponent in Init, not added, so the object must already carry a TweenPosition
    /// and a TweenAlpha.
    /// </summary>
    private TweenPosition m_Tp;
    private TweenAlpha m_Ta;


    public ZMRUIResultParams()
    {
    }


    /// <summary>合成後文字列</summary>
    private string after { get { return "After_"; } }
    /// <summary>合成前文字列</summary>
    private string before { get { return "Before_"; } }
    /// <summary>後続文字列</summary>
    private string extname { get { return "Text_Boost_"; } }


    /// <summary>
    /// シーン側から呼ばれるInit
    /// </summary>
    public void Init()
    {
        InitInternalLabel(false);
        InitInternalSprite();

        m_Slider.sliderValue = 0;

        // posTo is the current position and posFrom is 50 units left of it; at x = 200 the panel
        // slides from 150 to 200.
        Vector3 posFrom = this.gameObject.transform.localPosition;
        Vector3 posTo = posFrom;
        posFrom.x -= 50;
        m_Tp = this.gameObject.GetComponent<TweenPosition>();
        m_Tp.from = posFrom;
        m_Tp.to = posTo;
        m_Tp.duration = 0.3f;
        m_Tp.method = UITweener.Method.EaseInOut;
        m_Tp.eventReceiver = this.gameObject;
        m_Tp.enabled = false;

        m_Ta = this.gameObject.GetComponent<TweenAlpha>();
        m_Ta.from = 0f;
        m_Ta.to = 1f;
        m_Ta.duration = 0.3f;
        m_Ta.method = UITweener.Method.EaseInOut;
        m_Ta.eventReceiver = this.gameObject;
        m_Ta.enabled = false;

        // The boost labels start hidden; only SetExtParam turns them back on.
        Labels[extname + "hp"].enabled = false;
        Labels[extname + "mp"].enabled = false;
        Labels[extname + "atk"].enabled = false;
        Labels[extname + "def"].enabled = false;
        Labels[extname + "spd"].enabled = false;
        Labels[extname + "int"].enabled = false;

        // The panel stays inactive until a Play method activates it.
        this.gameObject.SetActive(false);
    }


    /// <summary>
    /// 合成時の演出
    /// </summary>
    public void PlayMerge(MergeCardInfo cardInfo)
    {
        // A null or empty card leaves the panel hidden and unchanged.
        if (cardInfo == null || cardInfo.IsNoData)
        {
            return;
        }

        Sprites["Title_Merge"].enabled = true;
        Sprites["Title_ReDeath"].enabled = false;

        SetMergeParam(cardInfo);

        this.gameObject.SetActive(true);
        m_Tp.enabled = true;
        // Reset before Play makes a replay start again from the from values.
        m_Tp.Reset();
        m_Tp.Play(true);
        m_Ta.enabled = true;
        m_Ta.Reset();
        m_Ta.Play(true);
    }


    /// <summary>
    /// 死者の宴の演出
    /// </summary>
    public void PlayReDeath(MergeCardInfo cardInfo)
    {
        if (cardInfo == null || cardInfo.IsNoData)
        {
            return;
        }

        Sprites["Title_Merge"].enabled = false;
        Sprites["Title_ReDeath"].enabled = true;

        SetReDeathParam(cardInfo);

        this.gameObject.SetActive(true);
        m_Tp.enabled = true;
        m_Tp.Reset();
        m_Tp.Play(true);
        m_Ta.enabled = true;
        m_Ta.Reset();
        m_Ta.Play(true);
    }


    /// <summary>
    /// 合成時のステータスパラメータ表示制御
    /// </summary>
    private void SetMergeParam(MergeCardInfo card)
    {
        // The yellow column uses card.Card's current stats, each the sum of its Based and Ext
        // values. The green column below uses the MergeCardInfo fields.
        Labels[before + "lv"].text = ColorLabel.GetColorText
            (ColorLabel.EColor.eYellow, GetFromatNum(card.Card.Level));
        Labels[before + "type"].text = ColorLabel.GetColorText
            (ColorLabel.EColor.eYellow, CardDefine.GetPersonality(card.Card.Personality));
        Labels[before + "hp"].text = ColorLabel.GetColorText
            (ColorLabel.EColor.eYellow, GetFromatNum(card.Card.BasedHP + card.Card.ExtHP));
        Labels[before + "mp"].text = ColorLabel.GetColorText
            (ColorLabel.EColor.eYellow, GetFromatNum(card.Card.BasedMP + card.Card.ExtMP));
        Labels[before + "atk"].text = ColorLabel.GetColorText
            (ColorLabel.EColor.eYellow, GetFromatNum(card.Card.BasedAtk + card.Card.ExtAtk));
        Labels[before + "def"].text = ColorLabel.GetColorText
            (ColorLabel.EColor.eYellow, GetFromatNum(card.Card.BasedDef + card.Card.ExtDef));
        Labels[before + "spd"].text = ColorLabel.GetColorText
            (ColorLabel.EColor.eYellow, GetFromatNum(card.Card.BasedSpd + card.Card.ExtSpd));
        Labels[before + "int"].text = ColorLabel.GetColorText
            (ColorLabel.EColor.eYellow, GetFromatNum(card.Card.BasedInt + card.Card.ExtInt));


        Labels[after + "lv"].text = ColorLabel.GetColorText
            (ColorLabel.EColor.eGreen, GetFromatNum(card.Level));
        Labels[after + "type"].text = ColorLabel.GetColorText
            (ColorLabel.EColor.eGreen, CardDefine.GetPersonality(card.Personality));
        Labels[after + "hp"].text = ColorLabel.GetColorText
            (ColorLabel.EColor.eGreen, GetFromatNum(card.HP));
        Labels[after + "mp"].text = ColorLabel.GetColorText
            (ColorLabel.EColor.eGreen, GetFromatNum(card.MP));
        Labels[after + "atk"].text = ColorLabel.GetColorText
            (ColorLabel.EColor.eGreen, GetFromatNum(card.Atk));
        Labels[after + "def"].text = ColorLabel.GetColorText
            (ColorLabel.EColor.eGreen, GetFromatNum(card.Def));
        Labels[after + "spd"].text = ColorLabel.GetColorText
            (ColorLabel.EColor.eGreen, GetFromatNum(card.Spd));
        Labels[after + "int"].text = ColorLabel.GetColorText
            (ColorLabel.EColor.eGreen, GetFromatNum(card.Int));

        m_Slider.sliderValue = card.ExpRatio;
    }


    /// <summary>
    /// 死者の宴のステータスパラメータ表示制御
    /// </summary>
    private void SetReDeathParam(MergeCardInfo card)
    {
        #region 死者の宴パラメータ取得
        // The before column in ReDeath mode starts from the base card's stats, not card.Card's
        // current totals.
        int baseHp = card.Card.BaseCard.BaseHP;
        int baseMp = card.Card.BaseCard.BaseMP;
        int baseAtk = card.Card.BaseCard.BaseAtk;
        int baseDef = card.Card.BaseCard.BaseDef;
        int baseSpd = card.Card.BaseCard.BaseSpd;
        int baseInt = card.Card.BaseCard.BaseInt;
        // The six values are overwritten in place, using card.Personality, while the type label
        // below shows card.Card.Personality.
        AJUIRequestCardParamater.SetParamsOnPersonal(ref baseHp, ref baseMp, ref baseAtk, ref baseDef, ref baseSpd, ref baseInt, (int)card.Personality);

        // The rarity row for card.Rank gives the level cap; with level_max_after 80 the level
        // label reads "1/80".
        var cardrarity = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardRarityList((int)card.Rank);
        #endregion

        Labels[before + "lv"].text = 
            ColorLabel.GetColorText(ColorLabel.EColor.eYellow, 
            GetFromatNum(1) + "/" + GetFromatNum(cardrarity.level_max_after));


        Labels[before + "type"].text = ColorLabel.GetColorText
            (ColorLabel.EColor.eYellow, CardDefine.GetPersonality(card.Card.Personality));
        Labels[before + "hp"].text = ColorLabel.GetColorText
            (ColorLabel.EColor.eYellow, GetFromatNum(baseHp));
        Labels[before + "mp"].text = ColorLabel.GetColorText
            (ColorLabel.EColor.eYellow, GetFromatNum(baseMp));
        Labels[before + "atk"].text = ColorLabel.GetColorText
            (ColorLabel.EColor.eYellow, GetFromatNum(baseAtk));
        Labels[before + "def"].text = ColorLabel.GetColorText
            (ColorLabel.EColor.eYellow, GetFromatNum(baseDef));
        Labels[before + "spd"].text = ColorLabel.GetColorText
            (ColorLabel.EColor.eYellow, GetFromatNum(baseSpd));
        Labels[before + "int"].text = ColorLabel.GetColorText
            (ColorLabel.EColor.eYellow, GetFromatNum(baseInt));



        // Level and type pass 0, so their after labels are hidden. Each stat shows its Ext value
        // only when positive.
        SetExtParam(
            Labels[after + "lv"], null,
            "Arrow_lv", 0);
        SetExtParam(
            Labels[after + "type"], null,
            "Arrow_type", 0);
        SetExtParam(
            Labels[after + "hp"], Labels[extname + "hp"],
            "Arrow_hp", card.ExtHP);
        SetExtParam(
            Labels[after + "mp"], Labels[extname + "mp"],
            "Arrow_mp", card.ExtMP);
        SetExtParam(
            Labels[after + "atk"], Labels[extname + "atk"],
            "Arrow_atk", card.ExtAtk);
        SetExtParam(
            Labels[after + "def"], Labels[extname + "def"],
            "Arrow_def", card.ExtDef);
        SetExtParam(
            Labels[after + "spd"], Labels[extname + "spd"],
            "Arrow_spd", card.ExtSpd);
        SetExtParam(
            Labels[after + "int"], Labels[extname + "int"],
            "Arrow_int", card.ExtInt);

        m_Slider.sliderValue = 0;
    }


    /// <summary>
    /// フォーマット形式に変換する
    /// </summary>
    private string GetFromatNum(int num)
    {
        // Plain integer text without separators, so 1234 becomes "1234".
        return string.Format("{0}", num);
    }


    /// <summary>
    /// 死者の宴 追加パラメータ表示
    /// </summary>
    private void SetExtParam(UILabel paramLabel, UILabel eatLabel, string spriteName, int extParam)
    {
        // The arrow sprite is hidden in every case.
        Sprites[spriteName].enabled = false;

        // With ExtAtk 5, the green "5" and the boost text are shown; with 0 or less, both are
        // hidden, although their text is still set.
        bool isEnable = extParam > 0;

        if (eatLabel != null)
        {
            eatLabel.enabled = isEnable;
        }

        paramLabel.enabled = isEnable;

        if (eatLabel != null)
        {
            eatLabel.text = ColorLabel.GetColorText(ColorLabel.EColor.eGreen, Localization.Localize("CARD_REDEATH_BOOST"));
        }
        paramLabel.text = ColorLabel.GetColorText(ColorLabel.EColor.eGreen, GetFromatNum(extParam));
    }


    #region MonoBehaviour methods
    private void Start()
    {
    }

    private void Update()
    {
    }
    #endregion
}
