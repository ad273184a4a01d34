/*
 * Drives the on-screen effects of one side's battle card. Init binds it to the left or right card
 * sprite, gauge and gear found in the scene, and the public Anim, Reaction and Set methods start
 * an effect on the card action component and put the class into an EStep. Update must be called
 * every frame after Init. It dispatches on that step, waits for the card action, card UI or gauge
 * to report completion, restores the sprite's saved position, rotation or scale, and returns to
 * eWait. Only the drain reaction is animated here, by moving the sprite itself on a timer scaled
 * for quick mode.
 */
using System.Collections.Generic;
using UnityEngine;
using static BattleDefine;
using ZALDENEX.Net;

public class CBUIAtkCard
{
    /// <summary>
    /// With a base scale x of 200 the slide amount becomes 200 / 2 * 0.15 = 15 units, which Drain
    /// multiplies by six.
    /// </summary>
    private const float	ATK_MOVE_RATIO	= 0.15f		;// 攻撃表現時のカードをスライド時の元サイズに対する比率.
    /// <summary>
    /// Measured in scaled time from GetDeltaTime, so at the quick rate of 2 the drain lasts one
    /// real second.
    /// </summary>
    private const float DRAIN_DAMAGE_TYIME = 2f;     // ドレイン効果時間.
    
    /// <summary>Reaction of a card that was hit (BattleEffectDefine.EDefenceEffectID values).</summary>
    public enum EReactoinType
    {
        None = (int)BattleDefine.EAbilityReaction.None,
        Damage = (int)BattleDefine.EAbilityReaction.Damage,
    }

    public enum EPos
    {
        eLeft	,
        eRight	,
    }

    /// <summary>
    /// Update runs one handler per frame for the current step, and every handler other than eWait
    /// sets eWait again once its own completion condition holds.
    /// </summary>
    enum EStep
    {
        eWait	,
        eAtk	,	// 攻撃表現中.
        eDef	,	// 防御表現中.
        eAst	,	// スキル表現中.
        eDead	,	// 撃破表現中.
        eChange	,	// 交代表現中(死亡復活).

        eVibration	,	// 震動.
        eSwing		,		// 旋回.
        eSmash		,		// 潰し.
        eDrain      ,       // ドレイン.
        eScaling    ,       // スケーリング.
    };


    CBUICard	m_CardRoot	;	// カード管理クラス.
    CBUIFieldCard	m_CardUI	;	// カードモデル管理クラス.
    UISprite	m_UISprite_Card	;	// カードモデルスプライト.

    /// <summary>
    /// Taken from the card UI in Init and written back by Smash and Scaling to undo any squash.
    /// </summary>
    Vector3 m_CardBaseScale    = new Vector3();  // カードの元サイズ
    /// <summary>
    /// Scratch x position that Drain rebuilds every frame before reading it.
    /// </summary>
    float   m_CardLocationX    = 1f;             // カードの表示

    EPos	m_Pos		;	// 左右の区別.
    EStep	m_Step		;	// 現在のステップ.
    float	m_TimeCounter	;	// 経過時間計算用.

    CBUIHealthGage	m_Gage	;	// HPゲージ.
    CBUIEquipGear	m_Gear	;	// 装備ギア.
    CBUICardAction	m_Card	;	// カードモーション.

    /// <summary>
    /// Local position of the card sprite captured once in Init; the reaction handlers and Drain all
    /// snap the sprite back to it.
    /// </summary>
    Vector3	m_AtkBasePos	= new Vector3();	// カードの元座標.
    float	m_AtkMoveValue	= 1f	;			// カードのアタックエフェクト時の移動量.

    /// <summary>
    /// Set by SetReaction and read only by GetDeltaTime, so it paces the drain timing alone.
    /// </summary>
    float		m_ActionTimeScale	= 1f;			// 経過時間計算の加速値.
    /// <summary>
    /// 1, 2 or 4 according to the _01, _02 or _03 defence effect, passed to the card action as
    /// amplitude.
    /// </summary>
    float		m_ActionScale		= 1f;			// ダメージエフェクトの振幅サイズ.

    /// <summary>
    /// Cleared by the effect starters and set true only by SetEffectEnd; Vibration and Swing stay
    /// in their step until it is true.
    /// </summary>
    public bool isEffectEnd { get; private set; }	// このフィールドのエフェクトが終たらtrue.
    bool isLeft { get { return m_Pos == EPos.eLeft; } }
    /// <summary>
    /// True only while the gauge is both animating and in its delay; IsAnimEnd counts that as still
    /// busy.
    /// </summary>
    public bool isAnim
    {
        get
        {
            return( m_Gage.isAnim && m_Gage.isDelay);
        }
    }
    /// <summary>
    /// Must run before Update, SetDisp or any animation call, since they all use the references
    /// found here; the left or right card, gauge and gear come from whichever CBUICard and
    /// CBUIGageRoot FindObjectOfType returns.
    /// </summary>
    public void Init( EPos pos, string mainObj)
    {
        m_Step = EStep.eWait;
        m_Pos = pos;

        m_CardRoot = GameObject.FindObjectOfType(typeof(CBUICard)) as CBUICard;
        m_CardUI = m_CardRoot.GetCard( isLeft);
        m_CardUI.Init();
        m_UISprite_Card = m_CardUI.CardSprite;

        m_CardBaseScale = m_CardUI.CardScale;
        m_CardLocationX = m_CardBaseScale.x;

        CBUIGageRoot gage_root = GameObject.FindObjectOfType(typeof(CBUIGageRoot)) as CBUIGageRoot;
        m_Gage = gage_root.GetGage(isLeft);
        m_Gear = gage_root.GetGear(isLeft);
        m_Gear.Init();

        m_Card = m_CardUI.Action;

        // The card stays hidden until SetCard supplies data.
        SetDisp(false);

        m_AtkBasePos = m_UISprite_Card.transform.localPosition;
        m_AtkMoveValue = m_CardBaseScale.x / 2.0f * ATK_MOVE_RATIO;

        // Normal speed until a SetReaction call overrides it.
        SetActionTimeRate(1.0f);
    }

    public void Update()
    {

        // Before Init has bound the card UI there is nothing to animate, so the frame is skipped.
        if (m_CardUI == null) return; 

        switch (m_Step)
        {
            case EStep.eWait:
                break;
            // The attack needs no waiting here: Atk returns to eWait on the next frame while the
            // card action plays on its own.
            case EStep.eAtk: Atk(); break;
            case EStep.eDef: Def(); break;
            case EStep.eAst: Ast(); break;
            case EStep.eDead: Dead(); break;
            case EStep.eChange: Cng(); break;

            case EStep.eVibration: Vibration(); break;
            case EStep.eSwing: Swing(); break;
            case EStep.eSmash: Smash(); break;
            case EStep.eDrain: Drain(); break;
            case EStep.eScaling: Scaling(); break;
        }
    }

    public void SetDisp(bool disp)
    {
        m_UISprite_Card.enabled = disp;
    }

    /// <summary>
    /// カードアイコンの更新.
    /// </summary>
    /// <param name="card">更新するカード.</param>
    public void UpdateIcon(BattleCardInfo card)
    {
        m_CardRoot.SetStateIcon(card, isLeft);
    }

    /// <summary>
    /// Shows the sprite, runs the entry on card and gear, sets HP and MP from the card's ratios,
    /// and lastly decides gear visibility; isQuick is passed to every part.
    /// </summary>
    public void SetCard(BattleCardInfo card, bool isQuick)
    {
        SetDisp(true);
        m_CardUI.Entry(card.Card, isQuick, true);
        m_Gear.Entry(isQuick);
        
        SetHP(card.HPRatio, isQuick);
        SetMP(card.MPRatio, isQuick);

        SetGear(card);
    }

    public void SetDeformDisplay(BattleCardInfo info)
    {
        m_CardUI.SetDeform(info.Card);
    }

    /// <summary>
    /// 通常攻撃.
    /// </summary>
    /// <param name="isQuick">正しくない表情の表示を飛ばす.</param>
    /// <param name="ability">アビリティー情報.</param>
    public void AtkAnim(bool isQuick, BattleLogInfoAbility ability, EffectConfigInfo config)
    {
        // コンボ表現暫定用処理.
        if (ability.AbilityType == ServerDefine.PRESENT_SENDTYPE_TUTORIAL_COMPLETE)
        {
            // Abilities of this type play as a counter attack, which enters eDef and waits for the
            // card action's result instead of using eAtk.
            AtkCounter( isQuick);
            return;
        }

        // Any other ability is dispatched by its attack effect id.
        AtkAnim(isQuick, ability.AbilityInfo, config);
    }

    public void AtkAnim(bool isQuick, AbilityInfo ability, EffectConfigInfo config)
    {
        // An id other than the four listed starts nothing and leaves the step and isEffectEnd as
        // they were.
        switch ((BattleEffectDefine.EAttackEffectID)ability.AtkEffectId)
        {
            case BattleEffectDefine.EAttackEffectID.eAttack: AtkAnim(isQuick); break;
            case BattleEffectDefine.EAttackEffectID.eRush_01: RushAnim(isQuick, config); break;
            case BattleEffectDefine.EAttackEffectID.eRush_02: RushAnim(isQuick, config); break;
            case BattleEffectDefine.EAttackEffectID.eRush_03: RushAnim(isQuick, config); break;
        }
    }

    public void AtkAnim( bool isQuick)
    {
        m_Card.SetAtk(isQuick);
        m_Step = EStep.eAtk;
        isEffectEnd = false;
    }

    //カウンター攻撃用ロジック
    public void AtkCounter(bool isQuick)
    {
        //カウンター攻撃を実行
        m_Card.SetCounterAtk(isQuick);
        m_Step = EStep.eDef;
        isEffectEnd = false;
    }

    public void RushAnim(bool isQuick, EffectConfigInfo config)
    {
        m_Card.SetRush(isQuick);
        m_Step = EStep.eAtk;
        isEffectEnd = false;
    }

    /// <summary>
    /// Played as a defence step, so Update waits for the card action's isResult before returning to
    /// eWait.
    /// </summary>
    public void SetBlink(bool isQuick)
    {
        m_Card.SetBlink(isQuick);
        m_Step = EStep.eDef;
        isEffectEnd = false;
    }

    /// <summary>
    /// Picks the defence type: a block or a hit without reaction both use the block type, a
    /// reacting critical uses critical, and a reacting normal hit uses normal; e.g. isBlock false,
    /// isCritical true, isReaction false still gives the block type.
    /// </summary>
    public void DefAnim(bool isQuick, bool isBlock, bool isCritical, bool isReaction = false)
    {
        m_Step = EStep.eDef;

		// ヒット時の表情変更を止める.
        CardActionDef.EDefType type = CardActionDef.EDefType.eNormal;
        if (isBlock || (!isReaction))
        {
            type = CardActionDef.EDefType.eBloclk;
        }
        else if (isCritical)
        {
            type = CardActionDef.EDefType.eCritical;
        }
        m_Card.SetDef(isQuick
            , type
        );

        // ブロック表現削除.
        BattleEffectDamageFlush[] flushs = m_Card.transform.GetComponentsInChildren<BattleEffectDamageFlush>();
        // Damage flush components already under the card are destroyed first, so only the one
        // created below is left.
        foreach (BattleEffectDamageFlush flush in flushs)
        {
            GameObject.Destroy( flush);
        }
        BattleEffectDamageFlush.Create( m_Card.transform, isBlock);

        isEffectEnd = false;
    }

    public void DefAnim( bool isQuick, BattleDefine.EAttackResultType result, bool isReaction = false)
    {
        // Any result other than eBlock or eCritical is passed on as a normal hit.
        DefAnim( isQuick, (result == BattleDefine.EAttackResultType.eBlock), (result == BattleDefine.EAttackResultType.eCritical), isReaction);
    }

    /// <summary>
    /// 回避演出.
    /// </summary>
    public void ParryAnim(bool isQuick)
    {
        // Ends through eDef when the card action reports isResult, like the effects below;
        // isEffectEnd keeps its current value.
        m_Step = EStep.eDef;
        m_Card.SetDogde(isQuick);
    }

    /// <summary>
    /// ドレイン演出.
    /// </summary>
    public void HealthSwapAnim(bool isQuick, BattleCardInfo source, BattleLogData result)
    {
        m_Step = EStep.eDef;
        m_Card.SetHpMpSawp(isQuick, source, result);
    }

    /// <summary>
    /// バックアウェイ演出.
    /// </summary>
    public void BackAwayAnim(bool isQuick, float delay)
    {
        m_Step = EStep.eDef;
        m_Card.SetBackAway(isQuick, delay);
    }

    /// <summary>
    /// カウンター演出時間の取得
    /// </summary>
    public float GetCounterWaitTime()
    {
        return m_Card.GetCounterWaitTime();
    }

    /// <summary>
    /// 変身演出.
    /// </summary>
    public void Deform( BattleLogData log, bool isQuick)
    {
        m_Step = EStep.eDef;
        m_Card.SetDeform( log, isQuick);
    }

    public void AstAnim( bool isQuick)
    {
        m_Step = EStep.eAst;
        isEffectEnd = false;
    }

    /// <summary>
    /// The list goes to the card action; Scaling waits for its result and then restores position
    /// and scale.
    /// </summary>
    public void Pressure(bool isQuick, List<float> list)
    {
        m_Step = EStep.eScaling;
        m_Card.SetScaling(isQuick, list);
    }

    /// <summary>
    /// 撃破箇所の変更.
    /// </summary>
    public void DeadAnim( bool isQuick)
    {
        // Starts the defeat on card and gear; Dead then waits for the card UI's death animation
        // before clearing the sprite's children.
        m_CardUI.Defeat(isQuick);
        m_Gear.Defeat(isQuick);
        m_Step = EStep.eDead;

        // Only quick mode adds the boosted flush on the card.
        if (isQuick)
        {
            // ヒットストップ表現.
            BattleEffectDamageFlush.Boost(m_Card.transform);
        }

        isEffectEnd = false;
    }

    /// <summary>
    /// 死亡復活箇所の変更.
    /// </summary>
    public void ReraiseAnim(bool isQuick)
    {
        // Re-enters card and gear, then reuses the change step so completion is judged by the card
        // UI's entry animation.
        m_CardUI.ReEnrty( isQuick, false);
        m_Gear.Entry(isQuick);
        CngAnim(isQuick);
    }

    /// <summary>
    /// 交代箇所の変更.
    /// </summary>
    public void CngAnim(bool isQuick)
    {
        m_Step = EStep.eChange;
        isEffectEnd = false;
    }

    /// <summary>
    /// 攻撃演出中かの取得.
    /// </summary>
    public bool IsAnimAtk()
    {
        return (m_Step == EStep.eAtk);
    }
    
    /// <summary>
    /// Needs the step machine idle and the gauge out of its delayed animation; isEffectEnd is not
    /// checked here.
    /// </summary>
    public bool IsAnimEnd()
    {
        return (m_Step == EStep.eWait) && (!isAnim);
    }

    /// <summary>
    /// Called from outside to end Vibration or Swing; it also disables the card action component.
    /// </summary>
    public void SetEffectEnd()
    {
        isEffectEnd = true;
        m_Card.isEnable = false;
    }

    /// <summary>
    /// The card action is enabled per the reaction; the guard mask is shown only on the target card
    /// and cleared with a null config on the other.
    /// </summary>
    public void SetEffectSwitch( bool isTarget, BattleEffectMng.Reaction reaction, EffectConfigInfo config)
    {
        m_Card.isEnable = reaction.isReaction;

        // ガード時のマスクを対象カードにだけに表示.
        if( isTarget)
        {
            m_Card.SetMask(reaction.isMask, config);
        }
        else
        {
            m_Card.SetMask(false, null);
        }
    }

    /// <summary>
    /// The ratio goes straight to the gauge with the last flag true; delay defaults to none.
    /// </summary>
    public void SetHP(float hpRatio, bool isQuick, float delay = 0.0f)
    {
        m_Gage.SetHp(isQuick, hpRatio, delay, true);
    }

    public void SetMP( float mpRatio, bool isQuick, float delay = 0.0f)
    {
        m_Gage.SetMp(isQuick, mpRatio, delay, true);
    }

    /// <summary>
    /// The return value of SetEquipInfo alone decides whether the gear object is active.
    /// </summary>
    public void SetGear(BattleCardInfo card)
    {
        // 判定.
        bool flag = m_Gear.SetEquipInfo( card, (m_Pos == EPos.eLeft));
        m_Gear.gameObject.SetActive( flag);
    }

    /// <summary>
    /// Makes three passes over the same id: choose the step, set the amplitude, start the card
    /// action, with the time rate set in between; e.g. eSwing_03 gives eSwing, scale 4 and
    /// SetSwing(4, isQuick), while eNone and the eDamage ids leave the step unchanged and start no
    /// action.
    /// </summary>
    public void SetReaction( int reactionId, bool isQuick, EffectConfigInfo config = null )
    {
        isEffectEnd = false;
        m_ActionScale = 1.0f;

        switch ((BattleEffectDefine.EDefenceEffectID)reactionId)
        {
            case BattleEffectDefine.EDefenceEffectID.eNone: break;

            case BattleEffectDefine.EDefenceEffectID.eVibration_01:
            case BattleEffectDefine.EDefenceEffectID.eVibration_02:
            case BattleEffectDefine.EDefenceEffectID.eVibration_03:
                m_Step = EStep.eVibration;
                break;
            case BattleEffectDefine.EDefenceEffectID.eSwing_01:
            case BattleEffectDefine.EDefenceEffectID.eSwing_02:
            case BattleEffectDefine.EDefenceEffectID.eSwing_03:
                m_Step = EStep.eSwing;
                break;
            case BattleEffectDefine.EDefenceEffectID.eSmash_01:
            case BattleEffectDefine.EDefenceEffectID.eSmash_02:
            case BattleEffectDefine.EDefenceEffectID.eSmash_03:
                m_Step = EStep.eSmash;
                break;
            case BattleEffectDefine.EDefenceEffectID.eDrain_01:
                // The drain timer restarts so every drain runs its full duration.
                m_TimeCounter = 0.0f;
                m_Step = EStep.eDrain;
                break;
            case BattleEffectDefine.EDefenceEffectID.eDamage_01:
            case BattleEffectDefine.EDefenceEffectID.eDamage_02:
            case BattleEffectDefine.EDefenceEffectID.eDamage_03:
            default:
                break;
        }

        if (config != null)
        {
            // A config supplies explicit quick and normal rates; without one, quick doubles the
            // rate.
            SetActionTimeRate(isQuick ? config.AtkActPlayRateQ : config.AtkActPlayRateN);
        }
        else
        {
            SetActionTimeRate(isQuick);
        }

        switch ((BattleEffectDefine.EDefenceEffectID)reactionId)
        {
            case BattleEffectDefine.EDefenceEffectID.eVibration_02:
            case BattleEffectDefine.EDefenceEffectID.eSwing_02:
            case BattleEffectDefine.EDefenceEffectID.eSmash_02:
                m_ActionScale = 2.0f;
                break;
            case BattleEffectDefine.EDefenceEffectID.eVibration_03:
            case BattleEffectDefine.EDefenceEffectID.eSwing_03:
            case BattleEffectDefine.EDefenceEffectID.eSmash_03:
                m_ActionScale = 4.0f;
                break;
            case BattleEffectDefine.EDefenceEffectID.eNone:
            case BattleEffectDefine.EDefenceEffectID.eVibration_01:
            case BattleEffectDefine.EDefenceEffectID.eSwing_01:
            case BattleEffectDefine.EDefenceEffectID.eSmash_01:
            case BattleEffectDefine.EDefenceEffectID.eDrain_01:
            case BattleEffectDefine.EDefenceEffectID.eDamage_01:
            case BattleEffectDefine.EDefenceEffectID.eDamage_02:
            case BattleEffectDefine.EDefenceEffectID.eDamage_03:
            default:
                m_ActionScale = 1.0f;
                break;
        }

        switch ((BattleEffectDefine.EDefenceEffectID)reactionId)
        {
            case BattleEffectDefine.EDefenceEffectID.eVibration_01:
            case BattleEffectDefine.EDefenceEffectID.eVibration_02:
            case BattleEffectDefine.EDefenceEffectID.eVibration_03:
                m_Card.SetVibration(m_ActionScale, isQuick);
                break;
            case BattleEffectDefine.EDefenceEffectID.eSwing_01:
            case BattleEffectDefine.EDefenceEffectID.eSwing_02:
            case BattleEffectDefine.EDefenceEffectID.eSwing_03:
                m_Card.SetSwing(m_ActionScale, isQuick);
                break;
            case BattleEffectDefine.EDefenceEffectID.eSmash_01:
            case BattleEffectDefine.EDefenceEffectID.eSmash_02:
            case BattleEffectDefine.EDefenceEffectID.eSmash_03:
                m_Card.SetSmash(m_ActionScale, isQuick);
                break;
        }
    }

    /// <summary>
    /// アクション演出の時間速度を設定.
    /// </summary>
    private void SetActionTimeRate( bool isQuick)
    {
        if( isQuick)
        {
            m_ActionTimeScale = 2.0f;
        }
        else
        {
            m_ActionTimeScale = 1.0f;
        }
    }

    /// <summary>
    /// アクション演出の時間速度を設定.
    /// </summary>
    private void SetActionTimeRate( float timeScale)
    {
        m_ActionTimeScale = timeScale;
    }

    /// <summary>
    /// 経過時間の取得（倍速表現加味).
    /// </summary>
    private float GetDeltaTime()
    {
        // At 60 fps with rate 2, each frame adds about 0.033 to the drain timer.
        return (Time.deltaTime * m_ActionTimeScale);
    }

    // 攻撃表現中.
    private void Atk()
    {
        m_Step = EStep.eWait;
    }

    // 防御表現中.
    private void Def()
    {
        // isResult of the card action is the single completion signal for every effect routed to
        // eDef.
        if( !m_Card.isResult)
        {
            return;
        }

        m_Step = EStep.eWait;
    }

    // スキル表現中.
    private void Ast()
    {
        // A skill has no card action here; it ends when the gauge stops animating.
        if( !m_Gage.isAnim)
        {
            m_Step = EStep.eWait;
        }
    }

    // 撃破表現中.
    private void Dead()
    {
        if( m_CardUI.isDeadAnim)
        {
            return;
        }

        // Destroy takes effect at the end of the frame, so childCount and the indices stay stable
        // during this loop.
        for( int i=0; i<m_UISprite_Card.transform.childCount; i++)
        {
            GameObject.Destroy( m_UISprite_Card.transform.GetChild( i).gameObject);
        }

        m_Step = EStep.eWait;
    }

    // 交代表現中.
    private void Cng()
    {
        if( m_CardUI.isEntryAnim)
        {
            return;
        }

        m_Step = EStep.eWait;
    }

    /// <summary>
    /// 震動.
    /// </summary>
    private void Vibration()
    {
        // The shake runs in the card action; this only waits for isEffectEnd, then stops the
        // action and puts the sprite back.
        bool eflag = this.isEffectEnd;
        if (eflag)
        {
            m_Card.End();

            m_UISprite_Card.transform.localPosition = m_AtkBasePos;

            m_Step = EStep.eWait;
            return;
        }
    }

    /// <summary>
    /// 旋回.
    /// </summary>
    private void Swing()
    {
        bool eflag = this.isEffectEnd;
        if (eflag)
        {
            m_Card.End();

            m_UISprite_Card.transform.localPosition = m_AtkBasePos;
            // Rotation returns to identity about the z axis to undo the swing.
            m_UISprite_Card.transform.localRotation = Quaternion.AngleAxis(0, Vector3.forward);

            m_Step = EStep.eWait;
            return;
        }
    }

    /// <summary>
    /// 潰し.
    /// </summary>
    private void Smash()
    {
        // Waits on the card action rather than isEffectEnd, then undoes both the offset and the
        // squash.
        bool eflag = m_Card.isResult;
        if (!eflag)
        {
            return;
        }

        m_UISprite_Card.transform.localPosition = m_AtkBasePos;
        m_UISprite_Card.transform.localScale = m_CardBaseScale;

        m_Step = EStep.eWait;
    }

    private void Scaling()
    {
        bool eflag = m_Card.isResult;
        if (!eflag)
        {
            return;
        }

        m_UISprite_Card.transform.localPosition = m_AtkBasePos;
        m_UISprite_Card.transform.localScale = m_CardBaseScale;

        m_Step = EStep.eWait;
    }

    private void Drain()
    {
        // Progress runs from 0 to 1 over DRAIN_DAMAGE_TYIME of scaled time; at 1 the sprite snaps
        // home and the step ends.
        m_TimeCounter += GetDeltaTime();
        float entrytime = m_TimeCounter / DRAIN_DAMAGE_TYIME; 

        if (entrytime >= 1.0f)
        {
            m_UISprite_Card.transform.localPosition = m_AtkBasePos;

            m_Step = EStep.eWait;
            return;
        }

        // With a slide amount of 15, atkmove is 90, so the card slides 45 units during the first
        // quarter.
        float atkmove = m_AtkMoveValue * 6.0f;

        if (entrytime <= 0.25f)
        {
            // Linear slide: at entrytime 0.125 the offset is 90 * 0.5 * 0.5 = 22.5.
            float movemax = atkmove * 0.5f * (entrytime / 0.25f);
            m_CardLocationX = m_AtkBasePos.x - movemax;

            // For the left card the whole x, base included, is negated, mirroring the move about
            // the parent's origin.
            if (m_Pos == EPos.eLeft) { m_CardLocationX *= -1; }

            m_UISprite_Card.transform.localPosition = new Vector3(m_CardLocationX, m_AtkBasePos.y, m_AtkBasePos.z);
        }
        else
        {
            // The remaining three quarters are remapped to 0..1.
            float estep = (entrytime - 0.25f) / 0.75f;

            m_CardLocationX = m_AtkBasePos.x - atkmove * 0.5f;
            // 5760 degrees over estep 0..1 is 16 full sine cycles, so the card wobbles 16 times by
            // up to 3 units around the slid position.
            m_CardLocationX += Mathf.Sin(Mathf.PI * 5760f * estep / 180) * 3;

            if (m_Pos == EPos.eLeft) { m_CardLocationX *= -1; }

            m_UISprite_Card.transform.localPosition = new Vector3(m_CardLocationX, m_AtkBasePos.y, m_AtkBasePos.z);
        }
    }
}
