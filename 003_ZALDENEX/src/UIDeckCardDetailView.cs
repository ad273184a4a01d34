/*
 * Fills the card detail panel from a CardInfo: card art, stat labels with boost suffixes,
 * personality-tinted headers, encounter area, ability button names, and either an experience gauge
 * or a re-death gauge. Init resets labels and sprites and stores the ability callback.
 * SetDisplayDetail then runs the setters in a fixed order. The ability tap handlers forward the
 * fixed indices 0 to 2 through the stored callback until Dispose clears it.
 */
using UnityEngine;

/// <summary>
/// デッキカード詳細ビュー
/// </summary>
public class UIDeckCardDetailView : MCView 
{
    /// <summary>
    /// 経験値ゲージ処理
    /// </summary>
    [SerializeField]
    private UISlider _ExpGauge;

    /// <summary>
    /// 再死菌ゲージ処理
    /// </summary>
    [SerializeField]
    private UISlider _ReDeathGauge;

    /// <summary>
    /// カード絵（スプライト）
    /// </summary>
    [SerializeField]
    private UISprite _SpriteCard;

    /// <summary>
    /// カード絵の写真フレーム演出
    /// </summary>
    [SerializeField]
    private PhotoFrame _PhotoFrame;

    /// <summary>
    /// カード絵テクスチャの設定用
    /// </summary>
    [SerializeField]
    private EditCardTex _CardTexture;

    /// <summary>
    /// 各特技情報ボタン（シーン上のインスペクター）
    /// </summary>
    [SerializeField]
    private AbilityInfoBtn[] _DispAbilityButtons;

    /// <summary>
    /// 特技情報の確認
    /// </summary>
    private System.Action<int> m_DidAbility;

    /// <summary>
    /// A null card returns before anything is assigned, so the view and any previously stored
    /// ability callback are left as they were.
    /// </summary>
    public void Init(CardInfo cardInfo, System.Action<int> didAbility, System.Action didLoad)
    {
        if (cardInfo == null)
        {
            return;
        }

        InitInternalLabel(false);
        InitInternalSprite();

        //ボタンにわたす
        m_DidAbility = didAbility;
       
        // didLoad is passed on to the texture loader and is not invoked here.
        SetDisplayDetail(cardInfo, didLoad);
    }

    public void Dispose()
    {
        // Dropping the callback makes later ability taps do nothing, because each tap handler
        // checks for null.
        m_DidAbility = null;
    }

    /// <summary>
    /// カード情報表示
    /// </summary>
    /// <param name="cardInfo">カードデータ</param>
    private void SetDisplayDetail(CardInfo cardInfo, System.Action didLoad)
    {
        SetCardTexture(cardInfo.BaseCardID, didLoad);
        SetParamater(cardInfo);
        SetChangeTextColor((int)cardInfo.Personality);
        SetEncountArea(cardInfo);
        SetAbility(cardInfo);


        // Only one of the two gauges is shown: cards that can re-death show re-death progress, and
        // all others show experience.
        if (cardInfo.isRedeathAble == true)
        {
            SetReDeathGauge(cardInfo);
        }
        else
        {
            SetExpGauge(cardInfo);
        }
    }

    /// <summary>
    /// The texture load is started before DidLoadCard is assigned; didLoad may be null, as it is
    /// when the view is opened through UIDeckCardDetail.
    /// </summary>
    private void SetCardTexture(int baseCardID, System.Action didLoad)
    {
        // カードスプライト情報取得
        string path = CardResources.GetResourcesPath("Prefab", baseCardID);
        // カードテクスチャのセット(ロードとAtlasベースへのセット)
        _CardTexture.LoadToSetAtlas(CardResourceDefine.ESpriteType.eCard, path, ref _SpriteCard, CardResources.GetResourceData(baseCardID).GetSlicedName(CardResourceDefine.ESpriteType.eCard), null);
        _CardTexture.DidLoadCard = didLoad;
    }

    private void SetParamater(CardInfo card)
    {
        if (card == null)
        {
            return;
        }

        // Stats are written as plain numbers, and tx_type shows the personality name from
        // CardDefine.
        Labels["tx_lv"].text = string.Format("{0}", card.Level);
        Labels["tx_hp"].text = string.Format("{0}", card.HP);
        Labels["tx_mp"].text = string.Format("{0}", card.MP);
        Labels["tx_atk"].text = string.Format("{0}", card.Atk);
        Labels["tx_def"].text = string.Format("{0}", card.Def);
        Labels["tx_agi"].text = string.Format("{0}", card.Spd);
        Labels["tx_int"].text = string.Format("{0}", card.Int);
        Labels["tx_type"].text = CardDefine.GetPersonality(card.Personality);

        // Each boost label shows for example "(+15)" when ExtHP is 15, and an empty string when
        // the bonus is zero.
        Labels["tx_hp_Boost"].SetLavelWithScaling(((card.ExtHP != 0) ? ("(+" + card.ExtHP + ")"): string.Empty));
        Labels["tx_mp_Boost"].SetLavelWithScaling(((card.ExtMP != 0) ? ("(+" + card.ExtMP) + ")" : string.Empty));
        Labels["tx_atk_Boost"].SetLavelWithScaling(((card.ExtAtk != 0) ? ("(+" + card.ExtAtk)+ ")" : string.Empty));
        Labels["tx_def_Boost"].SetLavelWithScaling(((card.ExtDef != 0) ? ("(+" + card.ExtDef) + ")" : string.Empty));
        Labels["tx_agi_Boost"].SetLavelWithScaling(((card.ExtSpd != 0) ? ("(+" + card.ExtSpd) + ")" : string.Empty));
        Labels["tx_int_Boost"].SetLavelWithScaling(((card.ExtInt != 0) ? ("(+" + card.ExtInt) + ")" : string.Empty));
    }

    /// <summary>
    /// The level and type sprites are passed without the personality value; only the six stat
    /// header sprites receive it.
    /// </summary>
    private void SetChangeTextColor(int personality)
    {
        AJUIRequestCardParamater.SetParamsOnPersonalColor(Sprites["text_LV"], Sprites["Sprite (text_Type)"]);
        AJUIRequestCardParamater.SetParamsOnPersonalColor(
            Sprites["text_HP"],
            Sprites["Sprite (text_MP)"],
            Sprites["Sprite (text_attack)"],
            Sprites["Sprite (text_Defense)"],
            Sprites["Sprite (text_speed)"],
            Sprites["Sprite (text_Int)"],
            personality);
    }

    /// <summary>
    /// 経験値バー更新
    /// </summary>
    /// <param name="card"></param>
    private void SetExpGauge(CardInfo card)
    {
        if (_ReDeathGauge == null && _ExpGauge == null)
        {
            return;
        }

        //通常経験値表示ON 再死菌表示ゲージ　OFF
        _ExpGauge.gameObject.SetActive(true);
        _ReDeathGauge.gameObject.SetActive(false);

        //再死菌ゲージ　ラベルOFF
        Labels["Num_RedeathProgress"].enabled = false;

        LvupDefine.CardLevelState state = LvupDefine.GetCardLevelState(card.Level, card.LevelMax);

        // The gauge is reset to empty first, so a card at LevelMax shows 0 rather than a ratio of
        // its leftover Exp.
        _ExpGauge.sliderValue = 0.0f;
        if (card.Level != card.LevelMax)
        {
            _ExpGauge.sliderValue = state.GetRatio(card.Exp);
        }
    }

    /// <summary>
    /// 再死菌ゲージ更新
    /// </summary>
    /// <param name="card"></param>
    private void SetReDeathGauge(CardInfo card)
    {
        if (_ReDeathGauge == null && _ExpGauge == null)
        {
            return;
        }

        //通常経験値表示OFF 再死菌表示ゲージ　ON
        _ExpGauge.gameObject.SetActive(false);
        _ReDeathGauge.gameObject.SetActive(true);

        //再死菌ゲージ　ラベルON
        Labels["Num_RedeathProgress"].enabled = true;

        //必要な再死菌のポイント
        ZALDENEX.Net.Tm_reincarnate_levelup_list reDeathParam = ZALDENEXApp.SharedInstance.ParamManager.GetNeedRedeathCostRate((int)card.BaseCard.Rank, card.BaseCard.SpecialIdx);

        // When no cost entry exists for the rank and special index, the gauge and label keep
        // whatever values they already had.
        if (reDeathParam != null)
        {
            //割合で取得
            float ratio = ((float)card.ReincarnatePoint / (float)reDeathParam.point);

            // Only the slider is clamped; the label receives the raw ratio, so 150 points against
            // a cost of 100 passes 1.5 to the label while the gauge shows 1.0.
            _ReDeathGauge.sliderValue = Mathf.Clamp(ratio, 0.0f, 1.0f);

            PercentFormat.SetReDeathProgress(Labels["Num_RedeathProgress"], ratio);
        }
    }

    /// <summary>
    /// 遭遇エリア
    /// </summary>
    /// <param name="card">カード情報</param>
    private void SetEncountArea(CardInfo card)
    {
        if (card == null)
        {
            Labels["text_Area"].text = string.Empty;
            return;
        }

        Labels["text_Area"].text = card.BaseCard.HuntStageName;
    }

    /// <summary>
    /// 特技をセットする
    /// </summary>
    /// <param name="card"></param>
    private void SetAbility(CardInfo card)
    {
        // カードが取得に失敗したらボタンの名称を消しておく
        if (card == null)
        {
            for (int i = 0; i < _DispAbilityButtons.Length; ++i)
            {
                _DispAbilityButtons[i].SetAbilityName(null, i);
            }
        }

        for (int i = 0; i < _DispAbilityButtons.Length; ++i)
        {
            // The order of buttons in the inspector array decides which index each button is
            // given.
            _DispAbilityButtons[i].SetAbilityName(new MergeCardInfo(card), i);
        }
    }

    /// <summary>
    /// カードイメージのボタンを押した時に呼ばれる
    /// </summary>
    private void OnTapCard()
    {
        // Shows the same sprite that the card texture was loaded into in SetCardTexture.
        _PhotoFrame.DispCard(_SpriteCard);
    }

    /// <summary>
    /// 特技表示処理
    /// </summary>
    private void OnTapAbility0()
    {
        if (m_DidAbility != null)
        {
            // The index matches the one UIDeckCardDetail.DispAbility passes to GetAbility, so this
            // handler opens the first ability.
            m_DidAbility(0);
        }
    }

    /// <summary>
    /// 特技表示処理
    /// </summary>
    private void OnTapAbility1()
    {
        if (m_DidAbility != null)
        {
            // Second ability slot, forwarded the same way as index 0.
            m_DidAbility(1);
        }
    }

    /// <summary>
    /// 特技表示処理
    /// </summary>
    private void OnTapAbility2()
    {
        if (m_DidAbility != null)
        {
            m_DidAbility(2);
        }
    }
}
