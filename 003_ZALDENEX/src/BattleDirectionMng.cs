/*
 * Turns battle log entries into presentation by picking which of two player cards animates,
 * writing fighter and ability names to the battle log UI, and queuing 3D, enhance and 2D effects
 * on the BattleEffectMng given to Init. Init must run before any other method, because every
 * effect path and every config lookup goes through that manager. Player choice only tests for one
 * index and sends any other value to the opposite card. isSkip is passed unchanged to every
 * animation and effect call.
 */
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// 演出管理  バトルシーン前提のエフェクト再生管理クラス
/// </summary>
public class BattleDirectionMng
{
    /// <summary>
    /// Effect queue set by Init and shared by all methods, including the effect config lookups.
    /// </summary>
    private BattleEffectMng m_EffectMng;
    public BattleDirectionMng()
    {
        // 何もしない
    }

    /// <summary>
    /// Only stores the manager, so passing null defers the failure to the first effect call.
    /// </summary>
    public void Init( BattleEffectMng effectMng)
    {
        m_EffectMng = effectMng;
    }

    // --------------------
    /// <summary>カードの攻撃情報設定</summary>
    public void SetCardAttack( BattleLogInfoAttack info,
                               CBUIBattleLog uiLog,
                               BattleDeckInfo player1_DeckInfo,
                               CBUIAtkCard player1_Card,
                               BattleDeckInfo player2_DeckInfo,
                               CBUIAtkCard player2_Card,
                               bool isSkip,
                               bool isDispLog = true)
    {
        if (info == null)
            return;

        // Stays 0 unless a branch below sets it. Only the two attack effect types handled in the
        // switch queue a 3D effect.
        int atkEffect = 0;

        // The attacker's name is logged, its card's base attack effect is read, and its card plays
        // the attack. Any index other than ePlayer2 is treated as player 1.
        if (info.AttackPlayerIdx == BattleDefine.EBattlePlayer.ePlayer2)
        {
            if (isDispLog)
                uiLog.Atk(player2_DeckInfo.FighterName);

            atkEffect = player2_DeckInfo.Fighter.Card.BaseCard.AtkEffect;

            player2_Card.AtkAnim(isSkip);
        }
        else
        {
            if (isDispLog)
                uiLog.Atk(player1_DeckInfo.FighterName);

            atkEffect = player1_DeckInfo.Fighter.Card.BaseCard.AtkEffect;

            player1_Card.AtkAnim(isSkip);
        }

        // FRONT queues the blood wave and FRONT_PUNCE the ability A effect, both at the target;
        // other values queue no 3D effect, but the reaction below still plays.
        switch ( atkEffect )
        {
        case (int)ZALDENEX.Net.Const.CARD_ATK_EFFECT.FRONT : // 通常攻撃
            m_EffectMng.AddEffect3D( (int)BattleEffectDefine.EBattleEffectID.eBloodWave, info.TargetPlayerIndex, isSkip );
            break;
        case (int)ZALDENEX.Net.Const.CARD_ATK_EFFECT.FRONT_PUNCE : // ゲージ無攻撃
            m_EffectMng.AddEffect3D( (int)BattleEffectDefine.EBattleEffectID.eAbiliyA, info.TargetPlayerIndex, isSkip );
            break;
        }

        // The damage reaction goes on the target's card, whichever attack effect was chosen.
        if (info.TargetPlayerIndex == BattleDefine.EBattlePlayer.ePlayer1)
        {
            player1_Card.SetReaction( (int)CBUIAtkCard.EReactoinType.Damage , isSkip);
        }
        else
        {
            player2_Card.SetReaction( (int)CBUIAtkCard.EReactoinType.Damage , isSkip);
        }
    }

    /// <summary>カードの能力による攻撃情報設定</summary>
    public bool SetCardAttack( BattleLogInfoAbility info,
                               BattleDeckInfo player1_DeckInfo,
                               CBUIAtkCard player1_Card,
                               BattleDeckInfo player2_DeckInfo,
                               CBUIAtkCard player2_Card,
                               bool isSkip )
    {
        if (info == null )
            return false;

        // Config for the ability's first effect ID is passed with the log entry to the attacker's
        // card animation.
        EffectConfigInfo effInfo = m_EffectMng.Config.GetInfo( info.AbilityEffectID1 );

        if (info.PlayerIdx == BattleDefine.EBattlePlayer.ePlayer1 )
        {
            player1_Card.AtkAnim( isSkip, info, effInfo );
        }
        else
        {
            player2_Card.AtkAnim( isSkip, info, effInfo );
        }

        // Tells the caller whether the ability's attack effect ID is DAMAGE; the card animation
        // plays either way.
        return ( info.AbilityAtkEffID == (int)ZALDENEX.Net.Const.BATTLE_ABILITY_ATK_EFFECT_ID.DAMAGE );
    }

    /// <summary>カードの能力によるパリィ情報設定</summary>
    public void SetCardParry( BattleLogInfoAbility info,
                               BattleDeckInfo player1_DeckInfo,
                               CBUIAtkCard player1_Card,
                               BattleDeckInfo player2_DeckInfo,
                               CBUIAtkCard player2_Card,
                               bool isSkip )
    {
        if (info == null )
            return;

        // The parry animation plays on the target's card, not on the ability user's.
        if (info.TargetPlayerIdx == BattleDefine.EBattlePlayer.ePlayer1 )
        {
            player1_Card.ParryAnim(isSkip);
        }
        else
        {
            player2_Card.ParryAnim(isSkip);
        }
    }

    /// <summary>カードの能力によるダメージリアクション情報設定</summary>
    public void SetDamageReaction( BattleLogInfoAbility info,
                               BattleDeckInfo player1_DeckInfo,
                               CBUIAtkCard player1_Card,
                               BattleDeckInfo player2_DeckInfo,
                               CBUIAtkCard player2_Card,
                               bool isSkip )
    {
        if (info == null )
            return;

        EffectConfigInfo effInfo = m_EffectMng.Config.GetInfo( info.AbilityEffectID1 );


        CBUIAtkCard card = info.TargetPlayerIdx == BattleDefine.EBattlePlayer.ePlayer1 ? player1_Card : player2_Card;

        // Ability_Skill_21 makes the target back away, waiting the card's counter wait time; every
        // other ability uses its defend effect ID as the reaction type, together with the
        // looked-up config.
        if ((int)info.AbilityType == (int)BattleDefine.EBattleMixEffect.Ability_Skill_21)
        {
            card.BackAwayAnim( isSkip, card.GetCounterWaitTime() );

        }
        else
        {
            card.SetReaction( info.AbilityDefEffID , isSkip, effInfo );
        }
    }

    /// <summary>カードの能力による通常ログ設定</summary>
    public void SetAttackAbility(BattleLogInfoAbility info,
                                 CBUIBattleLog uiLog,
                                 BattleDeckInfo player1_DeckInfo,
                                 CBUIAtkCard player1_Card,
                                 BattleDeckInfo player2_DeckInfo,
                                 CBUIAtkCard player2_Card,
                                 bool isSkip)
    {
        // Starts at player 1 and flips to player 2 only when the user is player 1, so it is always
        // the user's opponent.
        BattleDefine.EBattlePlayer targetPlayer = BattleDefine.EBattlePlayer.ePlayer1;

        if (info.PlayerIdx == BattleDefine.EBattlePlayer.ePlayer1)
            targetPlayer = BattleDefine.EBattlePlayer.ePlayer2;

        // The log line is written first, even for the effect IDs that queue nothing.
        SetAbilityLog(info, player1_DeckInfo, player2_DeckInfo, uiLog );

        // Block, critical, enhancement and weak IDs queue nothing here; any other ID queues its 3D
        // effect.
        switch( (BattleEffectDefine.EBattleEffectID)info.AbilityEffectID1 )
        {
        case BattleEffectDefine.EBattleEffectID.eBlock : // ブロック
        case BattleEffectDefine.EBattleEffectID.eCritical : // クリティカル
            // 何もしない(演出等でエフェクト再生する)
            break;
        case BattleEffectDefine.EBattleEffectID.eEnhancement : // 強化(ニンバス)
        case BattleEffectDefine.EBattleEffectID.eWeak  : // 弱体(呪い)
            break;
        default :
            // Ability_Skill_32 and Ability_Skill_35 play on the user's own side; every other
            // ability plays on the opponent.
            if ((int)info.AbilityType == (int)BattleDefine.EBattleMixEffect.Ability_Skill_32 || (int)info.AbilityType == (int)BattleDefine.EBattleMixEffect.Ability_Skill_35)
            {
                m_EffectMng.AddEffect3D( info.AbilityEffectID1, info.PlayerIdx , isSkip);

            }
            else
            {
                m_EffectMng.AddEffect3D( info.AbilityEffectID1, targetPlayer, isSkip );
            }
            break;
        }
    }
    // --------------------
    /// <summary>効果ログ設定</summary>
    public void SetBufEffect( BattleLogInfoAbility info,
                                 CBUIBattleLog uiLog,
                                 BattleDeckInfo player1_DeckInfo,
                                 CBUIAtkCard player1_Card,
                                 BattleDeckInfo player2_DeckInfo,
                                 CBUIAtkCard player2_Card,
                                 bool isSkip)
    {
        if (info == null )
            return;

        // Non-buff entries produce neither a log line nor an effect.
        if ( info.IsBuf() == false )
            return;

        SetAbilityLog(info, player1_DeckInfo, player2_DeckInfo, uiLog );

        // Picks the enhance or weak type below: skills 02, 03, 20 and 35 count as enhance,
        // everything else as weak.
        bool isEnhance = info.IsAbilityType((int)BattleDefine.EBattleMixEffect.Ability_Skill_02)
                      || info.IsAbilityType((int)BattleDefine.EBattleMixEffect.Ability_Skill_03)
                      || info.IsAbilityType((int)BattleDefine.EBattleMixEffect.Ability_Skill_20)
                      || info.IsAbilityType((int)BattleDefine.EBattleMixEffect.Ability_Skill_35);

        // State abilities (03 and 07) play only their 3D effect on the target and return before
        // the enhance text is built, so skill 03 never reaches the enhance path.
        bool isState = info.IsAbilityType((int)BattleDefine.EBattleMixEffect.Ability_Skill_03)
                    || info.IsAbilityType((int)BattleDefine.EBattleMixEffect.Ability_Skill_07);

        if ( isState == true )
        {
            m_EffectMng.AddEffect3D( info.AbilityEffectID1, info.TargetPlayerIdx , isSkip);
            return;
        }

        // Relies on GetBufText returning at least two entries; the first two are passed as the two
        // text IDs.
        BattleDefine.EBattleEnhanceTextId[] txtIds = info.GetBufText();

        // A nonzero effect ID plays the enhance effect with that ID and a false last flag; ID 0
        // passes -1 and true instead.
        if ( info.AbilityEffectID1 != 0 )
        {
            m_EffectMng.AddEffectEnhance( isEnhance ? BattleDefine.EBattleEnhanceTypeId.eEnhance : BattleDefine.EBattleEnhanceTypeId.eWeak,
                                          txtIds[ 0 ],
                                          txtIds[ 1 ],
                                          info.TargetPlayerIdx,
                                          isSkip,
                                          info.AbilityEffectID1,
                                          false );

        }
        else
        {
            m_EffectMng.AddEffectEnhance( isEnhance ? BattleDefine.EBattleEnhanceTypeId.eEnhance : BattleDefine.EBattleEnhanceTypeId.eWeak,
                                          txtIds[ 0 ],
                                          txtIds[ 1 ],
                                          info.TargetPlayerIdx,
                                          isSkip,
                                          -1,
                                          true );
        }
    }

    /// <summary>効果ログ設定</summary>
    public void SetBufEffectDirect( BattleLogData info,BattleLogInfoAbility Ainfo,
                                 bool isSkip)
    {
        // Nothing plays unless the log entry and the ability entry are present and the ability
        // entry carries an AbilityInfo.
        if (info == null )
            return;
        if (Ainfo == null)
            return;
        AbilityInfo abil = Ainfo.AbilityInfo;
        if(abil != null)
        {
            // The debuff and buff checks are independent, so an ability that reports both queues a
            // weak effect and then an enhance effect, each with one text ID and eNone as the
            // second.
            if(abil.IsDebuf())
            {
                m_EffectMng.AddEffectEnhance(BattleDefine.EBattleEnhanceTypeId.eWeak,
                    CheckBufText(info,abil),
                    BattleDefine.EBattleEnhanceTextId.eNone,
                    info.Player_Index,
                    isSkip,
                    -1,
                    true);
            }
            
            if(abil.IsBuf())
            {
                m_EffectMng.AddEffectEnhance(BattleDefine.EBattleEnhanceTypeId.eEnhance,
                    CheckBufText(info, abil),
                    BattleDefine.EBattleEnhanceTextId.eNone,
                    info.Player_Index,
                    isSkip,
                    -1,
                    true);
            }
        }
    }
    /// <summary>
    /// Picks the stat text for a buff: an explicit status index on the log wins; otherwise it takes
    /// the first stat with a nonzero buff value in the order ATK, DEF, SPD, INT.
    /// </summary>
    private BattleDefine.EBattleEnhanceTextId CheckBufText(BattleLogData info, AbilityInfo AInfo)
    {
        if(info.isStatusIndexed == true)
        {
            // An unknown status index yields eNone rather than falling back to the ability's buff
            // values.
            switch (info.Status_Index)
            {
                case (int)AbilityDefine.EStatus.eAtk:
                    return BattleDefine.EBattleEnhanceTextId.eATK;
                case (int)AbilityDefine.EStatus.eDef:
                    return BattleDefine.EBattleEnhanceTextId.eDEF;
                case (int)AbilityDefine.EStatus.eInt:
                    return BattleDefine.EBattleEnhanceTextId.eINT;
                case (int)AbilityDefine.EStatus.eSpd:
                    return BattleDefine.EBattleEnhanceTextId.eSPD;
                default:
                    return BattleDefine.EBattleEnhanceTextId.eNone;
            }
        }
        else
        {
            // Example: an ability that buffs both DEF and SPD yields eDEF, because DEF is checked
            // before SPD.
            if (AInfo.GetBufStatus(AbilityDefine.EStatus.eAtk) != 0)
            {
                return BattleDefine.EBattleEnhanceTextId.eATK;
            }
            else if (AInfo.GetBufStatus(AbilityDefine.EStatus.eDef) != 0)
            {
                return BattleDefine.EBattleEnhanceTextId.eDEF;
            }
            else if (AInfo.GetBufStatus(AbilityDefine.EStatus.eSpd) != 0)
            {
                return BattleDefine.EBattleEnhanceTextId.eSPD;
            }
            else if (AInfo.GetBufStatus(AbilityDefine.EStatus.eInt) != 0)
            {
                return BattleDefine.EBattleEnhanceTextId.eINT;
            }
        }
        // Reached when no stat has a nonzero buff.
        return BattleDefine.EBattleEnhanceTextId.eNone;
    }

    /// <summary>効果ログ開始</summary>
    public void SetBufLateEffect()
    {
         m_EffectMng.StartLateEffect();
    }
    /// <summary>能力発動による常時発動演出</summary>
    public void SetConstantEffect( BattleLogData info,
                                CBUIAtkCard player1_Card,
                                CBUIAtkCard player2_Card,
                                bool isSkip)
    {
        // Handles three cases, each taking its effect ID from ability_effect2 of a fixed ability
        // table entry and playing it on the event's own player: CONSTANT_HEAL also plays a damage
        // reaction on that player's card, CONSTANT_REGENERATE plays only the effect, and any other
        // event uses the buff/debuff entry.
        if (info.BattleEvent == (int)Const.BATTLE_EVENT_TYPE.CONSTANT_HEAL)
        {
            m_EffectMng.AddEffect3D( ZALDENEXApp.SharedInstance.ParamManager.GetTmAbilityList(805306440).ability_effect2, info.Player_Index, isSkip );

            if (info.Player_Index == BattleDefine.EBattlePlayer.ePlayer1 )
            {
                player1_Card.SetReaction( (int)CBUIAtkCard.EReactoinType.Damage , isSkip);
            }
            else
            {
                player2_Card.SetReaction( (int)CBUIAtkCard.EReactoinType.Damage , isSkip);
            }

        }
        else if (info.BattleEvent == (int)Const.BATTLE_EVENT_TYPE.CONSTANT_REGENERATE)
        {
            m_EffectMng.AddEffect3D( ZALDENEXApp.SharedInstance.ParamManager.GetTmAbilityList(805306441).ability_effect2, info.Player_Index, isSkip );
                
        }
        else//バフ・デバフv
        {
            m_EffectMng.AddEffect3D( ZALDENEXApp.SharedInstance.ParamManager.GetTmAbilityList(805306471).ability_effect2, info.Player_Index, isSkip );
        }
    }

    // --------------------
    /// <summary>能力発動演出の設定</summary>
    public void SetAbilityEffect( BattleLogInfoAbility info,
                               CBUIBattleLog uiLog,
                               BattleDeckInfo player1_DeckInfo,
                               CBUIAtkCard player1_Card,
                               BattleDeckInfo player2_DeckInfo,
                               CBUIAtkCard player2_Card,
                               bool isSkip)
    {
        // Logs the ability, then plays its first effect at the target.
        SetAbilityLog(info, player1_DeckInfo, player2_DeckInfo, uiLog );

        m_EffectMng.AddEffect3D( info.AbilityEffectID1, info.TargetPlayerIdx, isSkip );
    }

    /// <summary>点滅能力を設定</summary>
    public void SetBlinkAbility( BattleLogInfoAbility info,
                               CBUIBattleLog uiLog,
                               BattleDeckInfo player1_DeckInfo,
                               CBUIAtkCard player1_Card,
                               BattleDeckInfo player2_DeckInfo,
                               CBUIAtkCard player2_Card,
                               bool isSkip)
    {
        SetAbilityLog( info, player1_DeckInfo, player2_DeckInfo, uiLog );

        // Blink plays on the user's card; the effect ID comes from the ability definition rather
        // than the log entry and plays on the user's side.
        if (info.PlayerIdx == BattleDefine.EBattlePlayer.ePlayer1 )
        {
            player1_Card.SetBlink( isSkip );
        }
        else
        {
            player2_Card.SetBlink( isSkip );
        }

        m_EffectMng.AddEffect3D( info.AbilityInfo.EffectId1, info.PlayerIdx, isSkip );
    }

    /// <summary>しかばね能力を設定</summary>
    public void SetDeathEffect(BattleLogInfoAbility info,
                               CBUIBattleLog uiLog,
                               BattleDeckInfo player1_DeckInfo,
                               CBUIAtkCard player1_Card,
                               BattleDeckInfo player2_DeckInfo,
                               CBUIAtkCard player2_Card,
                               bool isSkip)
    {
        SetAbilityLog( info, player1_DeckInfo, player2_DeckInfo, uiLog );
        m_EffectMng.AddEffect3D(info.AbilityEffectID1, info.TargetPlayerIdx, isSkip);
    }

    /// <summary>リレイズ能力を設定</summary>
    public void SetReraiseEffect(BattleLogInfoAbility info,
                               CBUIBattleLog uiLog,
                               BattleDeckInfo player1_DeckInfo,
                               CBUIAtkCard player1_Card,
                               BattleDeckInfo player2_DeckInfo,
                               CBUIAtkCard player2_Card,
                               bool isSkip)
    {
        // Reraise only writes the log line; no effect or animation is queued.
        SetAbilityLog( info, player1_DeckInfo, player2_DeckInfo, uiLog );
    }

    /// <summary>ダメージ演出</summary>
    public void SetDamageEffect( BattleLogData info, bool isSkip)
    {
        // Constant heal events get no hit effect. Otherwise only critical and block results play
        // an effect, on the event's player.
        if ( info.BattleEvent == (int)Const.BATTLE_EVENT_TYPE.CONSTANT_HEAL )
            return;

        switch ( info.Attack_Result )
        {
        case BattleDefine.EAttackResultType.eCritical : // クリならエフェクト
            SetEffect( info.Player_Index, BattleEffectDefine.EBattleEffectID.eCritical, isSkip, 0 );
            break;
        case BattleDefine.EAttackResultType.eBlock : // ブロックはエフェクト
            SetEffect( info.Player_Index, BattleEffectDefine.EBattleEffectID.eBlock, isSkip, 0 );
            break;
        default :
            // 何もしない
            break;
        }
    }

    public void SetDamageEffect_DeadOrDamage( BattleLogData info, bool isSkip)
    {
        // Success overrides the attack result and always plays the critical effect; otherwise
        // block and critical results play their own effect and all other results play none.
        if ( info.isSuccess == true  )
        {
            SetEffect( info.Player_Index, BattleEffectDefine.EBattleEffectID.eCritical, isSkip, 0 );
            return;            
        }

        switch ( info.Attack_Result )
        {
        case BattleDefine.EAttackResultType.eBlock : // ブロックはエフェクト
            SetEffect( info.Player_Index, BattleEffectDefine.EBattleEffectID.eBlock, isSkip, 0 );
            break;
        case BattleDefine.EAttackResultType.eCritical : // クリならエフェクト
            SetEffect( info.Player_Index, BattleEffectDefine.EBattleEffectID.eCritical, isSkip, 0 );
            break;
        default :
            // 何もしない
            break;
        }
    }

    public void SetDamageEffect_Success( BattleLogData info, bool isSkip)
    {
        // Two outcomes only: success plays critical, and anything else plays block.
        if ( info.isSuccess == true  )
        {
            SetEffect( info.Player_Index, BattleEffectDefine.EBattleEffectID.eCritical, isSkip, 0 );
            return;
        }
        else
        {
            SetEffect( info.Player_Index, BattleEffectDefine.EBattleEffectID.eBlock, isSkip, 0 );
        }
    }



    public void SetEffect( BattleDefine.EBattlePlayer playerIdx, BattleEffectDefine.EBattleEffectID effId, bool isSkip, int playCount = 0 )
    {
        // Casts the player enum to EEffectPos by its number, so the position is whichever
        // EEffectPos member has that value.
        m_EffectMng.AddEffect3D((int)effId, (BattleDefine.EEffectPos)playerIdx, isSkip, playCount);
    }

    public void Start2DEffect( BattleDefine.EEffect2DType type, BattleDefine.EBattlePlayer playerIdx, bool isQuick, int effectId)
    {
        m_EffectMng.StartEffect2D( type, playerIdx, isQuick, effectId );
    }

    public void SetRepaetEffect( BattleLogInfoRepeat info,
                                     BattleDeckInfo player1,
                                     CBUIAtkCard player1_Card,
                                     BattleDeckInfo player2,
                                     CBUIAtkCard player2_Card,
                                     CBUIBattleLog uiLog,
                                     bool isSkip)
    {
        if (info == null )
            return;

        // The play count is AttackCount - 1. For example, 3 hits passes 2 and a single hit passes
        // 0, the same as SetEffect's default.
        m_EffectMng.AddEffect3D( info.abilityInfo.EffectId1, info.TargetIdx, isSkip, info.AttackCount - 1 );

        uiLog.RepeatAttack( info.AttackCount );

        // Config for the same effect ID is passed to the attacker's card animation.
        EffectConfigInfo effInfo = m_EffectMng.Config.GetInfo( info.abilityInfo.EffectId1 );

        if (info.PlayerIdx == BattleDefine.EBattlePlayer.ePlayer1 )
        {
            player1_Card.AtkAnim( isSkip, info.abilityInfo, effInfo );
        }
        else
        {
            player2_Card.AtkAnim( isSkip, info.abilityInfo, effInfo );
        }
    }

    public void SetAbilityLog( BattleLogInfoAbility info,
                                 BattleDeckInfo player1_deck,
                                 BattleDeckInfo player2_deck,
                                 CBUIBattleLog uiLog)
    {
        // The name comes from the user's deck; any index other than ePlayer1 logs player 2's
        // fighter.
        if (info.PlayerIdx == BattleDefine.EBattlePlayer.ePlayer1 )
        {
            uiLog.Ability(player1_deck.FighterName ,info.AbilityInfo.Name); // ログ追加
        }
        else
        {
            uiLog.Ability(player2_deck.FighterName ,info.AbilityInfo.Name); // ログ追加
        }


    }



}
