/*
 * Drives the card battle result screen as a small per-frame state machine: fade the panels in,
 * play the WIN or LOSE text, slide in the record and reward blocks, then wait for the player to
 * move on. DispText builds the view and Init fills the labels, icons and slide components from the
 * colosseum or mission state. Update moves through EStep. Slide components and the item icon atlas
 * report back through callbacks that set m_isSlideEnd. ResultBtn_OnClick either skips ahead or, in
 * the idle step, asks the scene to end the battle. ExecWait then hands over to the level-up screen
 * or ends the battle directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CBUIBattleResultText : MCView
{
    /// <summary>
    /// Update drives the steps roughly in this order. eLvup has no handler, so it acts as a holding
    /// step while the lose hint is open or while the player has not yet pressed a button.
    /// </summary>
    private enum EStep
    {
        eFadeIn,
        eText,
        eSlideIn,
        eLvup,
        eWait,
        eEnd,
    }

    private const float NO_WAIT = 0.0f;
    private const float END_CALL_WAIT = 0.5f;
    private const float SLIDE_ANIM_WAIT = 0.75f;
    /// <summary>
    /// Per-slot stagger for the reward icon fade-in. Slot n starts n times this many seconds after
    /// slot 0.
    /// </summary>
    private const float ITEM_GET_ANIM_TIME = 0.5f;

    /// <summary>
    /// Raised once from ExecSlideIn, after every slide block has finished and the Next button is
    /// shown.
    /// </summary>
    public System.Action DidEnd;

    /// <summary>
    /// Only created when there are item rewards. ResultBtn_OnClick disposes it after the battle end
    /// request succeeds.
    /// </summary>
    private ItemIconAtlas m_Atlas;

    /// <summary>
    /// The WIN or LOSE child chosen in Init. Its Animation gates ExecText, and its particles are
    /// stopped or looped by PlayParticle.
    /// </summary>
    private GameObject m_TextEff;

    private Animation m_TextAnim;

    /// <summary>
    /// Each panel gets a TweenAlpha in Init. ExecFadeIn waits on these panels, and ExecWait reuses
    /// the same tweens to fade them out.
    /// </summary>
    [SerializeField]
    private UIPanel[] _Panels;

    private EStep m_Step;

    /// <summary>
    /// Started at SLIDE_ANIM_WAIT, but ResultBtn_OnClick sets it to END_CALL_WAIT before entering
    /// eWait, which is the only step that reads it.
    /// </summary>
    private Timer m_Timer = new Timer(SLIDE_ANIM_WAIT);

    private bool m_isWin;
    private bool m_isColosseum;
    private bool m_isLvUp;

    /// <summary>
    /// The number of slide blocks that have not yet reported DidEnd. It is decremented in the
    /// callback installed by SetEnd.
    /// </summary>
    private int m_SlideCount;
    private bool m_isSlideEnd;
    /// <summary>
    /// Set when the player taps during the text or slide steps, so that later slide and item
    /// animations are cut short too.
    /// </summary>
    private bool m_Skiped;
    /// <summary>
    /// Once an item slide ends, the slide step is finished only by the item animation's ChildEnd,
    /// not by the slide count reaching zero.
    /// </summary>
    private bool m_GotItem;

    [SerializeField]
    private UIPanel _uiRoot_Senseki;

    /// <summary>勝利画面を開く</summary>
    /// <param name="isWin">勝利フラグ</param>
    /// <param name="rivalInfo">対戦相手の情報</param>
    /// <param name="target">対象のカメラ</param>
    public static CBUIBattleResultText DispText(bool isWin, VirtualPlayerInfo rivalInfo, Camera target, bool isColosseum)
    {
        // Loads the result prefab and parents it under the UI manager's root. Init must run before
        // the first Update so that m_TextEff, m_TextAnim and the panel tweens exist.
        var go = MCUIManager.CreateChild(null, MCSceneAssets.Load<GameObject>("CardBattle/UI_BattleResult"));
        var view = go.GetComponent<CBUIBattleResultText>();
        view.Init(isWin, rivalInfo, target, isColosseum);

        return view;
    }

    /// <summary>初期化処理</summary>
    /// <param name="isWin">勝利フラグ</param>
    /// <param name="rivalInfo">対戦相手の情報</param>
    /// <param name="target">対象のカメラ</param>
    private void Init(bool isWin, VirtualPlayerInfo rivalInfo, Camera target, bool isColosseum)
    {
        {
            // The instance keeps the prefab's own local position; only the parent and scale are
            // changed.
            GameObject prefab = MCSceneAssets.Load(PrefabRoot.BattleLoc + "Senseki01") as GameObject;
            Vector3 pos = prefab.transform.localPosition;

            GameObject instance = Instantiate(prefab) as GameObject;
            instance.transform.parent = _uiRoot_Senseki.transform;	// このスクリプトがアタッチされているRootオブジェクトを親に設定
            instance.transform.localScale = Vector3.one;	// 通常のScaleに
            instance.transform.localPosition = pos;	// 座標もPrefabのままに
            instance.gameObject.name = "Senseki01";	// インスタンス名もPrefabのままに(AddChildという名前でインスタンス化されるため)
        }

        // Rebinds every UIAnchor to the result screen's own camera, so the anchors lay out against
        // it.
        Camera resultCamera = GetComponentInChildren<Camera>();

        // UIアンカーのカメラ指定も変更
        UIAnchor[] uiAnchors = GetComponentsInChildren<UIAnchor>();
        foreach (UIAnchor anchor in uiAnchors)
        {
            anchor.uiCamera = resultCamera;
        }

        // The view sits at the origin. MoveMainCamera later copies this position to the lose hint
        // and level-up screens.
        transform.localPosition = Vector3.zero;
        GameObject BattleResult = transform.FindChild("Camera_Result/Anchor/Result_Battle").gameObject;

        {
            // Fades every panel from 0 to 1 over SLIDE_ANIM_WAIT. ExecFadeIn holds the eFadeIn
            // step until all panel alphas reach 1.
            foreach (UIPanel obj in _Panels)
            {
                TweenAlpha tween = obj.gameObject.AddComponent<TweenAlpha>();
                tween.duration = SLIDE_ANIM_WAIT;
                tween.ignoreTimeScale = false;
                tween.from = 0.0f;
                tween.to = 1.0f;
                tween.Reset();
                tween.Play(true);
            }
        }

        m_isColosseum = isColosseum;
        m_isWin = isWin;
        // Hides the opposite result text and keeps the matching one, inactive, as m_TextEff until
        // SetTextAnim shows it.
        if (m_isWin)
        {
            BattleResult.transform.FindChild("LOSE").gameObject.SetActive(false);
            m_TextEff = BattleResult.transform.FindChild("WIN").gameObject;
        }
        else
        {
            BattleResult.transform.FindChild("WIN").gameObject.SetActive(false);
            m_TextEff = BattleResult.transform.FindChild("LOSE").gameObject;
        }
        m_TextAnim = m_TextEff.GetComponentInChildren<Animation>();
        m_TextEff.SetActive(false);

        InitInternalSprite();
        InitInternalLabel();
        InitInternalButton();

        // Navigation stays hidden until ExecSlideIn. The full-screen tap area is disabled until
        // the text animation starts.
        Buttons["Button_Next"].gameObject.SetActive(false);
        Buttons["Button_Replay"].gameObject.SetActive(false);
        Buttons["Sprite_OverAll"].enabled = false;

        // After the tutorial in a colosseum battle, the displayed rival name comes from the
        // colosseum manager rather than the rivalInfo argument. The official-name label always
        // uses the argument. Both labels append to the prefab text.
        if (GameMng.Inst.isColosseumBattle && TutorialMng.Inst.IsEnd)
        {
            var rivalinfo = GameMng.Inst.ColosseumMng.GetBattleRivalInfo();
            Labels["Label_Name"].text += "vs " + rivalinfo.Name;
        }
        else
        {
            Labels["Label_Name"].text += "vs " + rivalInfo.Name;
        }

        Labels["Label_Official_Name"].text += rivalInfo.Name;

        // Exactly one of the two name layouts is shown, chosen by IsOfficial.
        Labels["Label_Name"].gameObject.SetActive(!rivalInfo.IsOfficial);
        Labels["Label_Official_Name"].gameObject.SetActive(rivalInfo.IsOfficial);
        Labels["Label_Official_VS"].gameObject.SetActive(rivalInfo.IsOfficial);
        BattleResult.transform.FindChild("Mark_Official").gameObject.SetActive(rivalInfo.IsOfficial);

        // Four reward slots, indexed 0 to 3, start hidden. SetMissionReward re-enables the slots
        // it fills.
        for (int i = 0; i < 4; ++i)
        {
            Sprites["icon_Item" + i].enabled = false;
            Sprites["icon_card" + i].enabled = false;
            Labels["label_Num" + i].enabled = false;
        }

        // During the tutorial, the win record is the tutorial counter. A practice battle uses
        // fixed rewards; other tutorial battles use the real floor rewards.
        if (!TutorialMng.Inst.IsEnd)
        {
            bool isPracBattle =
                TutorialMng.Inst.Colosseum.GetPracticeBattle();

            SetTutorialBattleResultCounter();
            if (isPracBattle)
            {
                SetTutorialBattleAchievementItem(isPracBattle);
            }
            else
            {
                SetBattleAchievementItem();
            }
        }
        else
        {
            SetBattleResultCounter();
            SetBattleAchievementItem();
        }
    }

    /// <summary>テキストアニメ</summary>
    private void SetTextAnim()
    {
        // Shows the result text and plays the win or lose jingle. From this point ExecText waits
        // for the text animation or a tap.
        m_TextEff.SetActive(true);

        PlayParticle(false);
        m_Step = EStep.eText;

        if (m_isWin)
        {
            SoundMng.Inst.JINGLE.Play(SoundDefine.JINGLE.SND0007);
        }
        else
        {
            SoundMng.Inst.JINGLE.Play(SoundDefine.JINGLE.SND0008);
        }
        Buttons["Sprite_OverAll"].enabled = true;
    }

    /// <summary>スライド演出</summary>
    private void SetSlideIn()
    {
        // Installs an end callback on every slide block before opening it. With no blocks at all,
        // the slide step counts as already finished.
        m_Timer.Set(SLIDE_ANIM_WAIT);
        BattleResultSlideText[] childs = transform.GetComponentsInChildren<BattleResultSlideText>();
        m_SlideCount = childs.Length;
        foreach (BattleResultSlideText com in childs)
        {
            SetEnd(com);
            com.Open();
            Buttons["Sprite_OverAll"].enabled = true;
        }
        if (m_SlideCount == 0)
        {
            m_isSlideEnd = true;
            Buttons["Sprite_OverAll"].enabled = true;
            m_Timer.Set(NO_WAIT);
        }

        m_Step = EStep.eSlideIn;

        // m_Step is already eSlideIn here, so a tap made during the text step forces every slide
        // to finish at once.
        if (m_Skiped)
        {
            ResultBtn_OnClick();
        }
    }

    /// <summary>スライド演出が終わった時のイベントを設定する</summary>
    /// <param name="com">スライド演出のComponent</param>
    private void SetEnd(BattleResultSlideText com)
    {
        // The callback runs once per block as each one ends. For example, with three blocks and no
        // item block, the third call brings the count to 0 and ends the slide step.
        com.DidEnd = (type) =>
        {
            --m_SlideCount;
            if (type == BattleResultSlideText.EType.eItem)
            {
                m_GotItem = true;
                PlayItemAnim(com);
            }
            if (m_SlideCount <= 0 && !m_GotItem)
            {
                m_isSlideEnd = true;
                Buttons["Sprite_OverAll"].enabled = true;
                m_Timer.Set(NO_WAIT);
            }
        };
    }

    /// <summary>
    /// Ends the slide step when the item icon animation finishes. The skip flag is passed along so
    /// a skipped screen can shorten it.
    /// </summary>
    private void PlayItemAnim(BattleResultSlideText com)
    {
        com.ChildEnd = () => 
        {
            m_isSlideEnd = true;
            Buttons["Sprite_OverAll"].enabled = true;
            m_Timer.Set(NO_WAIT);
        };
        com.StartItemAnim(m_Skiped);
    }

    /// <summary>戦績表示</summary>
    private void SetBattleResultCounter()
    {
        // Outside the colosseum, the record, chain and total-win blocks are hidden and no slide
        // component is added for them.
        GameObject BattleResult = transform.FindChild("Camera_Result/Anchor/Result_Battle").gameObject;

        if (!GameMng.Inst.isColosseumBattle)
        {
            BattleResult.transform.FindChild("Senseki01").gameObject.SetActive(false);
            BattleResult.transform.FindChild("Chain").gameObject.SetActive(false);
            BattleResult.transform.FindChild("TotalWin").gameObject.SetActive(false);
            return;
        }

        ColosseumDataMng colosseum = GameMng.Inst.ColosseumMng;
        // The record lines are built from win, lose and least counts, using the singular and
        // plural localization keys.
        Labels["Text_senseki2"].text = LocalizeName.Quantity(colosseum.GetWin(), "COLOSSEUM_RESULT_004", "COLOSSEUM_RESULT_004S", true);
        Labels["Text_senseki2"].text += " " + LocalizeName.Quantity(colosseum.GetLose(), "COLOSSEUM_RESULT_005", "COLOSSEUM_RESULT_005S", true);
        Labels["Text_senseki3"].text = LocalizeName.Quantity(colosseum.GetLeast(), "COLOSSEUM_RESULT_006", "COLOSSEUM_RESULT_006S", true);
        int i = 0;
        BattleResultSlideText senseki =
            BattleResult.transform.FindChild("Senseki01").gameObject.AddComponent<BattleResultSlideText>();
        senseki.Init(i++, BattleResultSlideText.EType.eResult);

        ColosseumHoldLeagueInfo info = colosseum.GetHoldJoinLeagueInfo();

        BattleResult.transform.FindChild("TotalWin").gameObject.SetActive(colosseum.Chain() > 1);

        // Writes the chain count into digit sprites Text_1 to Text_5, ones digit first. For
        // example, a chain of 123 gives Text_1=3, Text_2=2 and Text_3=1. idx is 3, so Text_4 and
        // Text_5 are then hidden.
        if (colosseum.Chain() > 0)
        {
            int j = colosseum.Chain();
            int idx = j.ToString().Length;
            for (int count = 1; count <= 5; ++count)
            {
                Sprites["Text_" + count].enabled = true;

                Sprites["Text_" + count].spriteName = "Text_" + j % 10;
                Sprites["Text_" + count].MakePixelPerfect();
                j = (int)(j * 0.1f);
            }

            for (int count = idx + 1; count <= 5; ++count)
            {
                Sprites["Text_" + count].enabled = false;
            }

            BattleResultSlideText totalWin =
                BattleResult.transform.FindChild("TotalWin").gameObject.AddComponent<BattleResultSlideText>();
            totalWin.Init(i++, BattleResultSlideText.EType.eWins);
        }

        if (info == null)
        {
            BattleResult.transform.FindChild("Chain").gameObject.SetActive(false);
        }
        else
        {
            BattleResult.transform.FindChild("Chain").gameObject.SetActive(false);
        }
    }

    /// <summary>バトル成果表示</summary>
    private void SetBattleAchievementItem()
    {
        // In colosseum battles, the gold, item and experience blocks are hidden. Otherwise each
        // reward kind that is present gets a slide block, with slide order taken from i.
        GameObject BattleResult = transform.FindChild("Camera_Result/Anchor/Result_Battle").gameObject;

        if (GameMng.Inst.isColosseumBattle)
        {
            BattleResult.transform.FindChild("GetGold").gameObject.SetActive(false);
            BattleResult.transform.FindChild("GetItem").gameObject.SetActive(false);
            BattleResult.transform.FindChild("GetEP_NextLV").gameObject.SetActive(false);
            return;
        }

        int i = 0;
        List<BattleReward> items = null;
        GameMng.Inst.MissionInfo.FloorMng.GetBattleReward(out items);

        // If there are several money rewards, goldWork ends up holding the value of the last one
        // in list order.
        List<BattleReward> money = items.FindAll((reward) => { return reward.isMoney; });

        if (money.Count > 0)
        {
            int goldWork = 0;
            foreach (BattleReward work in money)
            {
                goldWork = work.Value;
            }

            LabelCountAnim comLa = Labels["Text_PT"].gameObject.AddComponent<LabelCountAnim>();

            if (comLa != null)
            {
                comLa.EndValue = goldWork;
                // StartValue equals EndValue and the component is disabled, so the label is set
                // straight to the final amount.
                comLa.StartValue = comLa.EndValue;
                comLa.isLocalize = false;
                comLa.enabled = false;
                comLa.SetSatrtVal();
            }

            money = null;
            BattleResultSlideText gold =
                BattleResult.transform.FindChild("GetGold").gameObject.AddComponent<BattleResultSlideText>();
            gold.Init(i++, BattleResultSlideText.EType.eGold);
        }
        else
        {
            BattleResult.transform.FindChild("GetGold").gameObject.SetActive(false);
        }

        // Money and then experience entries are removed from items. Whatever remains is treated as
        // item rewards for the icon slots.
        items.RemoveAll((reward) => { return reward.isMoney; });

        BattleReward exp = items.Find((reward) => { return reward.isExp; });

        if (exp == null || exp.Value == 0)
        {
            BattleResult.transform.FindChild("GetEP_NextLV").gameObject.SetActive(false);
        }
        else
        {
            LabelCountAnim comGet = Labels["Label_GetEP"].gameObject.AddComponent<LabelCountAnim>();
            comGet.EndValue = exp.Value;
            comGet.StartValue = comGet.EndValue;
            comGet.SetSatrtVal();
            comGet.enabled = false;

            m_isLvUp = exp.IsLevelUp();

            // On level-up, the next-level label shows "-" when GetNextExp is 0 and "0" otherwise.
            // Without a level-up, a next value of 0 removes any counter and shows "-". Any other
            // value is shown through a LabelCountAnim.
            if (m_isLvUp)
            {
                if (exp.GetNextExp() == 0)
                {
                    Labels["Label_NextLV"].text = "-";
                }
                else
                {
                    Labels["Label_NextLV"].text = "0";
                }
            }
            else if (exp.GetNextExp() == 0)
            {
                Destroy(Labels["Label_NextLV"].gameObject.GetComponent<LabelCountAnim>());
                Labels["Label_NextLV"].text = "-";
            }
            else
            {

                comGet = Labels["Label_NextLV"].gameObject.AddComponent<LabelCountAnim>();
                comGet.enabled = false;
                comGet.EndValue = exp.GetNextExp();
                comGet.StartValue = comGet.EndValue;
                comGet.SetSatrtVal();
                comGet.enabled = false;
            }

            exp = null;
            BattleResultSlideText epAndLv =
                BattleResult.transform.FindChild("GetEP_NextLV").gameObject.AddComponent<BattleResultSlideText>();
            epAndLv.Init(i++, BattleResultSlideText.EType.eExp);
        }

        items.RemoveAll((reward) => { return reward.isExp; });

        if (items.Count == 0)
        {
            BattleResult.transform.FindChild("GetItem").gameObject.SetActive(false);
        }
        else
        {
            BattleResultSlideText item =
                BattleResult.transform.FindChild("GetItem").gameObject.AddComponent<BattleResultSlideText>();
            item.Init(i++, BattleResultSlideText.EType.eItem);

            // The icons are filled only after the atlas finishes initialising, because
            // SetMissionReward needs m_Atlas to set the sprites.
            m_Atlas = new ItemIconAtlas();
            m_Atlas.Init(() =>
            {
                SetMissionReward(0, items);
            });
        }
    }

    /// <summary>戦績表示</summary>
    private void SetTutorialBattleResultCounter()
    {
        // A tutorial-only version of the record display. It shows no lose count and no chain, and
        // it uses the tutorial battle count.
        GameObject BattleResult = transform.FindChild("Camera_Result/Anchor/Result_Battle").gameObject;

        if (!GameMng.Inst.isColosseumBattle)
        {
            BattleResult.transform.FindChild("Senseki01").gameObject.SetActive(false);
            BattleResult.transform.FindChild("Chain").gameObject.SetActive(false);
            BattleResult.transform.FindChild("TotalWin").gameObject.SetActive(false);
            return;
        }

        BattleResult.transform.FindChild("TotalWin").gameObject.SetActive(false);
        BattleResultSlideText senseki =
            BattleResult.transform.FindChild("Senseki01").gameObject.AddComponent<BattleResultSlideText>();
        senseki.Init(0, BattleResultSlideText.EType.eResult);

        int tutorialWinNum = TutorialMng.Inst.Colosseum.GetBattleCount();

        Labels["Text_senseki2"].text = LocalizeName.Quantity(tutorialWinNum, "COLOSSEUM_RESULT_004", "COLOSSEUM_RESULT_004S", true);
        Labels["Text_senseki2"].text += " " + LocalizeName.Quantity(0, "COLOSSEUM_RESULT_005", "COLOSSEUM_RESULT_005S", true);
        // The third line shows 3 minus the tutorial battle count. For example, a count of 1 shows
        // 2.
        Labels["Text_senseki3"].text = LocalizeName.Quantity(3 - tutorialWinNum, "COLOSSEUM_RESULT_006", "COLOSSEUM_RESULT_006S", true);

        BattleResult.transform.FindChild("Chain").gameObject.SetActive(false);
    }

    /// <summary>バトル成果表示</summary>
    private void SetTutorialBattleAchievementItem(bool isPracBattle)
    {
        int i = 0;
        GameObject BattleResult = transform.FindChild("Camera_Result/Anchor/Result_Battle").gameObject;

        if (GameMng.Inst.isColosseumBattle)
        {
            BattleResult.transform.FindChild("GetGold").gameObject.SetActive(false);
            BattleResult.transform.FindChild("GetItem").gameObject.SetActive(false);
            BattleResult.transform.FindChild("GetEP_NextLV").gameObject.SetActive(false);
            return;
        }

        // Practice battles always show the same fixed amounts: 100 gold, 5 experience and 20 to
        // the next level. The item block stays hidden.
        if (isPracBattle)
        {
            // 報酬で取得するGoldを設定
            LabelCountAnim comLa = Labels["Text_PT"].gameObject.AddComponent<LabelCountAnim>();
            if (comLa != null)
            {
                comLa.EndValue = 100;
                comLa.StartValue = comLa.EndValue;
                comLa.isLocalize = false;
                comLa.enabled = false;
                comLa.SetSatrtVal();
            }

            BattleResultSlideText gold =
                BattleResult.transform.FindChild("GetGold").gameObject.AddComponent<BattleResultSlideText>();
            gold.Init(i++, BattleResultSlideText.EType.eGold);

            // 報酬で取得する経験値を設定
            LabelCountAnim comGet = Labels["Label_GetEP"].gameObject.AddComponent<LabelCountAnim>();

            comGet.EndValue = 5;
            comGet.StartValue = comGet.EndValue;
            comGet.SetSatrtVal();
            comGet.enabled = false;

            // 次のレベルの経験値を設定
            comGet = Labels["Label_NextLV"].gameObject.AddComponent<LabelCountAnim>();

            comGet.EndValue = 20;
            comGet.StartValue = comGet.EndValue;
            comGet.SetSatrtVal();
            comGet.enabled = false;

            BattleResultSlideText epAndLv =
                BattleResult.transform.FindChild("GetEP_NextLV").gameObject.AddComponent<BattleResultSlideText>();
            epAndLv.Init(i++, BattleResultSlideText.EType.eExp);

            BattleResult.transform.FindChild("GetItem").gameObject.SetActive(false);

            return;
        }

        List<BattleReward> items = null;
        GameMng.Inst.MissionInfo.FloorMng.GetBattleReward(out items);

        List<BattleReward> money = items.FindAll((reward) => { return reward.isMoney; });

        if (money.Count > 0)
        {
            int goldWork = 0;
            foreach (BattleReward work in money)
            {
                goldWork = work.Value;
            }
            // Here the prefab's existing label text is used as the format string, and the gold
            // amount is substituted into it.
            Labels["Text_PT"].text = string.Format(Labels["Text_PT"].text, goldWork);
            money = null;
            BattleResultSlideText gold =
                BattleResult.transform.FindChild("GetGold").gameObject.AddComponent<BattleResultSlideText>();
            gold.Init(i++, BattleResultSlideText.EType.eGold);
        }
        else
        {
            BattleResult.transform.FindChild("GetGold").gameObject.SetActive(false);
        }

        items.RemoveAll((reward) => { return reward.isMoney; });

        BattleReward exp = items.Find((reward) => { return reward.isExp; });

        if (exp == null || exp.Value == 0)
        {
            BattleResult.transform.FindChild("GetEP_NextLV").gameObject.SetActive(false);
        }
        else
        {
            Labels["Label_GetEP"].text = exp.Value.ToString();

            // In this path, a level-up shows "0" for the next level and no count animation is
            // attached.
            m_isLvUp = exp.IsLevelUp();

            if (m_isLvUp)
            {
                Labels["Label_NextLV"].text = "0";
            }
            else
            {
                Labels["Label_NextLV"].text = exp.GetNextExp().ToString();
            }

            exp = null;
            BattleResultSlideText epAndLv =
                BattleResult.transform.FindChild("GetEP_NextLV").gameObject.AddComponent<BattleResultSlideText>();
            epAndLv.Init(i++, BattleResultSlideText.EType.eExp);
        }

        items.RemoveAll((reward) => { return reward.isExp; });

        if (items.Count == 0)
        {
            BattleResult.transform.FindChild("GetItem").gameObject.SetActive(false);
        }
        else
        {
            BattleResultSlideText item =
                BattleResult.transform.FindChild("GetItem").gameObject.AddComponent<BattleResultSlideText>();
            item.Init(i++, BattleResultSlideText.EType.eItem);

            m_Atlas = new ItemIconAtlas();
            m_Atlas.Init(() =>
            {
                SetMissionReward(0, items);
            });
        }
    }

    private void Update()
    {
        // eEnd is final. Once either branch of ExecWait reaches it, the view does nothing more per
        // frame.
        if (m_Step == EStep.eEnd)
        {
            return;
        }

        switch (m_Step)
        {
            case EStep.eFadeIn:
                ExecFadeIn();
                break;
            case EStep.eText:
                ExecText();
                break;
            case EStep.eSlideIn:
                ExecSlideIn();
                break;
            case EStep.eLvup:
                break;
            case EStep.eWait:
                ExecWait();
                break;
        }
    }

    /// <summary>
    /// false stops every particle system under the result text. true clears the start delay and
    /// plays them all on loop. Nothing happens if no text effect was set.
    /// </summary>
    private void PlayParticle(bool isPlay)
    {
        if (m_TextEff == null)
        {
            return;
        }

        if (isPlay == false)
        {
            ParticleSystem[] particleList = m_TextEff.GetComponentsInChildren<ParticleSystem>();

            foreach (ParticleSystem particle in particleList)
            {
                particle.Stop();
            }
        }
        else
        {
            ParticleSystem[] particleList = m_TextEff.GetComponentsInChildren<ParticleSystem>();

            foreach (ParticleSystem particle in particleList)
            {
                particle.startDelay = 0.0f;
                particle.loop = true;
                particle.Play();
            }
        }
    }

    /// <summary>
    /// Returns while any panel is still below full alpha, so the text step starts only after the
    /// whole fade-in.
    /// </summary>
    private void ExecFadeIn()
    {
        foreach (var obj in _Panels)
        {
            if (obj.alpha < 1.0f)
            {
                return;
            }
        }

        SetTextAnim();
    }

    private void ExecText()
    {
        // A tap sets m_Skiped, which lets this step continue even while the text animation is
        // still playing.
        if (m_TextAnim.isPlaying && !m_Skiped)
        {
            return;
        }
        Buttons["Sprite_OverAll"].enabled = false;
        // For a lose outside the colosseum, the hint screen is opened and the state machine is
        // parked in eLvup. The hint's close callback then starts the slide step.
        if (!m_isColosseum && !m_isWin)
        {
            m_Step = EStep.eLvup;

            BattleResultLoseHint go = BattleResultLoseHint.Open(() =>
            {
                SetSlideIn();
            });

            MoveMainCamera(go.transform);
        }
        else
        {
            SetSlideIn();
        }
    }

    private void ExecSlideIn()
    {
        // m_isSlideEnd is set by the slide callbacks, by the item animation's ChildEnd, or by a
        // forced skip.
        if (m_isSlideEnd == false)
        {
            return;
        }

        m_Step = EStep.eLvup;
        // Particles are switched back on, now looping, once the slides are done.
        PlayParticle(true);

        Buttons["Button_Next"].gameObject.SetActive(true);

        // The replay button appears only after the tutorial, in colosseum battles. In that case
        // the full-screen tap is turned off, so only the buttons move on.
        if (GameMng.Inst.TutorialMng.IsEnd == true && GameMng.Inst.isColosseumBattle == true)
        {
            Buttons["Button_Replay"].gameObject.SetActive(true);
            Buttons["Sprite_OverAll"].enabled = false;
        }
        else
        {
            Buttons["Sprite_OverAll"].enabled = true;
        }

        if (DidEnd != null)
        {
            DidEnd();
        }
    }

    private void ExecWait()
    {
        // Waits END_CALL_WAIT seconds after a successful end request, giving the slide blocks time
        // to close.
        if (m_Timer.Update() == false)
        {
            return;
        }

        if (m_isLvUp == false)
        {
            GameMng.Inst.ThisScene<SceneCardBattle>().BattleEnd();
            m_Step = EStep.eEnd;
        }
        else
        {
            // For a level-up, the result panels fade out over END_CALL_WAIT using the TweenAlpha
            // added in Init. The battle is ended only after the level-up screen reports DidEnd.
            m_Step = EStep.eLvup;
            //レベルアップのために、リザルト画面を隠す
            foreach (var obj in _Panels)
            {
                TweenAlpha tween = obj.GetComponent<TweenAlpha>();
                tween.from = 1.0f;
                tween.to = 0.0f;
                tween.duration = END_CALL_WAIT;
                tween.ignoreTimeScale = false;
                tween.enabled = true;
                tween.Reset();
                tween.Play(true);
            }
            m_TextEff.SetActive(false);

            MissionPlayerMng info = new MissionPlayerMng();
            info.CheckLevel();
            MUILevelup lvup = MUILevelup.Open(info);
            lvup.DidEnd += () =>
            {
                lvup.Dispose();
                GameMng.Inst.ThisScene<SceneCardBattle>().BattleEnd();
                m_Step = EStep.eEnd;
            };

            MoveMainCamera(lvup.transform);
        }
    }

    private void MoveMainCamera(Transform trans)
    {
        // Places another screen at this view's local position, which Init set to zero.
        trans.localPosition = transform.localPosition;
    }

    /// <summary>
    /// Fills reward slot idx from rewardList[idx], then recurses to the next index until it passes
    /// the end of the list. Zero-value rewards are skipped but still use up their slot index, so
    /// slot numbers stay matched to list positions.
    /// </summary>
    private void SetMissionReward(int idx, List<BattleReward> rewardList)
    {
        if (rewardList.Count <= idx)
        {
            //終了
            return;
        }
        //報酬設定
        BattleReward reward = rewardList[idx];
        if (reward.Value == 0)
        {
            SetMissionReward(idx + 1, rewardList);
            return;
        }

        UISprite background = Sprites["icon_Item" + idx.ToString()];
        UISprite item = Sprites["icon_card" + idx.ToString()];
        UILabel num = Labels["label_Num" + idx.ToString()];

        m_Atlas.SetSprite(background, item, reward.Type, reward.TemplateId);

        num.SetLavelWithScaling("x" + reward.Value.ToString());

        // Counts above 1 get their "x" label faded in with the icon. The label is disabled first
        // and switched back on by SetItemGetAnim.
        if (1 < reward.Value)
        {
            num.enabled = false;
        }

        SetItemGetAnim(background, idx);
        SetItemGetAnim(item, idx);
        if (1 < reward.Value)
        {
            SetItemGetAnim(num, idx);
        }

        SetMissionReward(idx + 1, rewardList);
    }

    /// <summary>アイテム取得演出</summary>
    private void SetItemGetAnim(UISprite com, int index)
    {
        //演出にtweenを追加
        TweenAlpha tweenAlpha = com.gameObject.AddComponent<TweenAlpha>();

        //演出にtweenを追加
        TweenScale tweenScale = com.gameObject.AddComponent<TweenScale>();

        //スプライト有効化
        com.enabled = true;

        //アニメの元になるスプライトは最初は見えなくする
        com.alpha = 0.0f;

        //演出のイベントの受け取り先オブジェクトは事前に設定しておき
        //演出終了時に受け取れるようにしておく
        GameObject parent = com.transform.parent.gameObject;
        // When the scale tween finishes, it sends onEndItemAnim to the sprite's grandparent
        // object.
        tweenScale.eventReceiver = parent.transform.parent.gameObject;
        tweenScale.callWhenFinished = "onEndItemAnim";

        //フェードインなので可視状態へ
        tweenAlpha.from = 0.0f;
        tweenAlpha.to = 1.0f;
        // For slot 2, the fade runs from 1.0 s to 1.5 s, and the scale runs from 1.125 s to 1.5 s,
        // shrinking from 3x to the original size.
        tweenAlpha.delay = ITEM_GET_ANIM_TIME * index;
        tweenAlpha.duration = ITEM_GET_ANIM_TIME;
        tweenAlpha.ignoreTimeScale = false;
        tweenAlpha.enabled = false;

        //拡大
        tweenScale.to = com.transform.localScale;
        tweenScale.from = new Vector3(
            com.transform.localScale.x * 3,
            com.transform.localScale.y * 3,
            com.transform.localScale.z * 3);
        tweenScale.delay = ITEM_GET_ANIM_TIME * index + ITEM_GET_ANIM_TIME * 0.25f;
        tweenScale.duration = ITEM_GET_ANIM_TIME * 0.75f;
        tweenScale.method = UITweener.Method.EaseOut;
        tweenScale.ignoreTimeScale = false;

        tweenScale.Reset();
        // Both tweens are left disabled, so nothing plays until something enables them.
        tweenScale.enabled = false;
    }

    /// <summary>アイテム取得演出</summary>
    private void SetItemGetAnim(UILabel com, int index)
    {

        //演出にtweenを追加
        TweenAlpha tweenAlpha = com.gameObject.AddComponent<TweenAlpha>();

        //フェードインなので可視状態へ
        tweenAlpha.from = 0.0f;
        tweenAlpha.to = 1.0f;
        tweenAlpha.delay = ITEM_GET_ANIM_TIME * index;
        // The count label fades in over 0.4 s, which is 0.8 times the icon fade time, using the
        // same per-slot delay.
        tweenAlpha.duration = ITEM_GET_ANIM_TIME * 0.8f;
        tweenAlpha.ignoreTimeScale = false;
        tweenAlpha.enabled = false;

        com.enabled = true;
        com.alpha = 0.0f;
    }

    /// <summary>リザルトのボタンを押した時のイベント</summary>
    private void ResultBtn_OnClick()
    {
        UIButtonMessage nextButton = Buttons["Button_Next"];
        UIButtonMessage replayButton = Buttons["Button_Replay"];
        UIButtonMessage fullScreenButton = Buttons["Sprite_OverAll"];
        // The full-screen tap is disabled on every press. Each step re-enables it later if it is
        // needed again.
        fullScreenButton.enabled = false;
        BattleResultSlideText[] texts = transform.GetComponentsInChildren<BattleResultSlideText>();
        switch (m_Step)
        {
            // Only records the skip. ExecText sees the flag on the next frame, and SetSlideIn
            // applies it to the slides.
            case EStep.eText:
                //終了前にレベルアップ演出かアイテム演出があったら
                //それもスキップできるようにスキップフラグを記録しておく
                m_Skiped = true;
                break;
            case EStep.eSlideIn:
                //終了前にレベルアップ演出かアイテム演出があったら
                //それもスキップできるようにスキップフラグを記録しておく
                m_Skiped = true;
                // Forces every slide block to finish and marks the step done, so the next
                // ExecSlideIn advances it.
                foreach (BattleResultSlideText com in texts)
                {
                    com.forceEnd();
                }
                m_isSlideEnd = true;
                break;
            case EStep.eLvup:
                //エラーを出さないようにボタンを無効化
                nextButton.SetEnable(false);
                replayButton.SetEnable(false);
                GameMng.Inst.ThisScene<SceneCardBattle>().PreConnectBattleEnd((success) =>
                {
                    if (success)
                    {
                        // On success, the slides close and the atlas is released, and ExecWait
                        // takes over after END_CALL_WAIT seconds.
                        m_Timer.Set(END_CALL_WAIT);
                        m_Step = EStep.eWait;

                        foreach (BattleResultSlideText com in texts)
                        {
                            com.Close();
                        }

                        if (m_Atlas != null)
                        {
                            m_Atlas.Dispose();
                        }
                    }
                    else
                    {
                        //エラーならボタンを戻す
                        nextButton.SetEnable(true);
                        replayButton.SetEnable(true);
                        fullScreenButton.enabled = true;
                    }
                });
                break;
        }
    }

    /// <summary>リプレイのボタンを押した時のイベント</summary>
    private void ReplayBtn_OnClick()
    {
        UIButtonMessage nextButton = Buttons["Button_Next"];
        UIButtonMessage replayButton = Buttons["Button_Replay"];
        UIButtonMessage fullScreenButton = Buttons["Sprite_OverAll"];

        //エラーを出さないようにボタンを無効化
        nextButton.SetEnable(false);
        replayButton.SetEnable(false);
        fullScreenButton.enabled = false;

        GameMng.Inst.isReplayBattle = true;
        AppMng.Inst.SetNextScene(Define.EScene.eCardBattle);
    }
}
