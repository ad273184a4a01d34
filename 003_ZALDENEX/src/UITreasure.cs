/*
 * Drives the treasure reward presentation. MTreasureItemIcon shows the reward icon: Init starts a
 * rotation animation and a fade-in that is copied onto every card panel. It then picks either a
 * generic icon, when more than one reward is set, or the icon of the first recognised reward.
 * Dispose fades the icon out and destroys it from onFadeEnd, while SkipEnd jumps straight to the
 * final state. MTreasureV2 loads the treasure model asynchronously, freezes all its animation
 * states, and plays the appear, touch and open clips on request.
 */
using UnityEngine;
using System;

public class MTreasureItemIcon : MonoBehaviour, IDisposable
{
    public System.Action DidEnd;
    [SerializeField]
    private UIPanel[]      _CardObjects = new UIPanel[0];
    [SerializeField]
    private YRotAnimation  m_Anim;
    [SerializeField]
    private TweenAlpha     m_twAlpha;
    [SerializeField]
    private TweenPosition  m_twPosition;
    public bool isAnim { get { return m_Anim.isAnim; } }
    //--------------------------------------------------
    public static MTreasureItemIcon Open( ItemIconAtlas atlas, MissionFloorArea floor )
    {
        GameObject treP   = MCSceneAssets.Load( "Mission/UITreasureItemIcon" );
        GameObject treObj = UnityEngine.Object.Instantiate( treP ) as GameObject;
        MTreasureItemIcon result = treObj.GetComponent<MTreasureItemIcon>();
        result.Init( atlas, floor );
        return result;
    }

    public void Dispose()
    {
        // The first TweenAlpha under the icon is reused for the fade-out at half its current
        // duration. Destruction waits for onFadeEnd, when that tween finishes.
        TweenAlpha tw = transform.GetComponentInChildren<TweenAlpha>();
        tw.eventReceiver    = gameObject;
        tw.callWhenFinished = "onFadeEnd";
        tw.from  = 1.0f;
        tw.to    = 0.0f;
        tw.delay = 0.0f;
        tw.enabled = true;
        tw.duration = tw.duration * 0.5f;
        tw.Reset();
        tw.Play(true);
        SetExtObjectsTween( m_twAlpha, true );
    }

    /// <summary>
    /// アニメーションをスキップして、終了時の表示にします。
    /// </summary>
    public void SkipEnd()
    {
        // Going from 1 to 1 leaves the icon fully visible at once while the tween still runs, and
        // the card panels get the same copy.
        m_twAlpha.enabled = true;
        m_twAlpha.from = 1.0f;
        m_twAlpha.to = 1.0f;
        m_twAlpha.Reset();
        m_twAlpha.Play(true);
        SetExtObjectsTween(m_twAlpha, true);

        // The position tween is skipped by placing the transform at its end value and disabling
        // it.
        m_twPosition.transform.localPosition = m_twPosition.to;
        m_twPosition.enabled = false;
        m_Anim.setEnded();
    }

    private void Init( ItemIconAtlas atlas, MissionFloorArea floor )
    {
        m_Anim._eventReceiver = gameObject;
        m_Anim._callWhenEnd   = "onAnimEnd";
        m_Anim.Play();

        m_twAlpha.enabled = true;
        m_twAlpha.from = 0.0f;
        m_twAlpha.to   = 1.0f;
        m_twAlpha.Reset();
        m_twAlpha.Play(true);

        // Card panels receive the fade-in but are hidden right after; only an eCard reward makes
        // them active again.
        SetExtObjectsTween( m_twAlpha, true );
        ExtObjectActivation( false );
        // Example: with rewards 1 and 3 set the count is 2, so the generic item_normalitem icon is
        // shown and no card panels appear.
        if ( IsNormalItemIcon( floor ) )
        {
            UISprite icon = transform.GetComponentInChildren<UISprite>();
            atlas.SetSprite( icon, "item_normalitem" );
            return;
        }
        // With at most one reward set, the slots are tried in order 1 to 4 and the first
        // recognised type sets the icon. When all four are eNone, none matches and the icon stays
        // as the prefab has it.
        if ( SetSprite( atlas, floor.Treasure_Reware1, floor.Treasure_Reware1TemplateID ) ) return;
        if ( SetSprite( atlas, floor.Treasure_Reware2, floor.Treasure_Reware2TemplateID ) ) return;
        if ( SetSprite( atlas, floor.Treasure_Reware3, floor.Treasure_Reware3TemplateID ) ) return;
        if ( SetSprite( atlas, floor.Treasure_Reware4, floor.Treasure_Reware4TemplateID ) ) return;
    }

    private void ExtObjectActivation( bool isActive )
    {
        foreach ( var cardObj in _CardObjects )
        {
            cardObj.gameObject.SetActive(isActive);
        }
    }

    private void SetExtObjectsTween( TweenAlpha src, bool isPlay = true )
    {
        foreach ( var cardObj in _CardObjects )
        {
            TweenAlpha tw = UITweenerExt.CopyTweener( src, cardObj.gameObject );
            tw.enabled = isPlay;
            if ( tw.enabled )
            {
                tw.Reset();
                tw.Play( true );
            }
        }
    }


    /// <summary>
    /// Maps a reward type to a ServerDefine value. It returns false for any type not listed, eNone
    /// included, so the caller moves on to the next slot.
    /// </summary>
    private bool SetSprite( ItemIconAtlas atlas, QuestDefine.EReward rewardType, int templateId )
    {
        switch ( rewardType )
        {
            // eCard is the only type that shows the card panels.
            case QuestDefine.EReward.eCard:             ExtObjectActivation( true); SetSprite( atlas, ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_CONSTRAINT, templateId ); break;
            case QuestDefine.EReward.eItem:             SetSprite( atlas, ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_DENIED,    templateId ); break;
            case QuestDefine.EReward.eMoney:            SetSprite( atlas, ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_TRANSFER,  templateId ); break;
            case QuestDefine.EReward.eHuntTicket:       SetSprite( atlas, ZALDENEX.Net.ServerDefine.DLG_MAINTENANCE,          templateId ); break;
            case QuestDefine.EReward.eSpecialHuntTicket:SetSprite( atlas, ZALDENEX.Net.ServerDefine.NODLG_BOOT,               templateId ); break;
            case QuestDefine.EReward.eColosseumTicket:  SetSprite( atlas, ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_INT,        templateId ); break;
            case QuestDefine.EReward.eEquip:            SetSprite( atlas, ZALDENEX.Net.ServerDefine.PRESENT_TYPE_EQUIP,       templateId ); break;
            default:
                return false;
        }
        return true;
    }
    
    private void SetSprite( ItemIconAtlas atlas, ZALDENEX.Net.ServerDefine presentType, int templateId )
    {
        UISprite icon = transform.GetComponentInChildren<UISprite>();
        // Only ACCOUNT_STATUS_CONSTRAINT, reached from eCard, passes the icon as the second
        // argument with null first; every other type passes it first.
        if ( presentType == ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_CONSTRAINT )
        {
            atlas.SetSprite( null, icon, (int)presentType, templateId, CardResourceDefine.ESpriteType.eIcon );
            return;
        }
        atlas.SetSprite( icon, null, (int)presentType, templateId, CardResourceDefine.ESpriteType.eIcon );
    }

    private bool IsNormalItemIcon( MissionFloorArea floor )
    {
        // Counts the reward slots not set to eNone; the result is true only when more than one is
        // set.
        int count = 0;
        if ( floor.Treasure_Reware1 != QuestDefine.EReward.eNone )
        {
            count++;
        }
        if ( floor.Treasure_Reware2 != QuestDefine.EReward.eNone )
        {
            count++;
        }
        if ( floor.Treasure_Reware3 != QuestDefine.EReward.eNone )
        {
            count++;
        }
        if ( floor.Treasure_Reware4 != QuestDefine.EReward.eNone )
        {
            count++;
        }
        return (count > 1);
    }

    void onFadeEnd()
    {
        GameObject.Destroy( gameObject );
    }

    void onAnimEnd()
    {
        if ( DidEnd != null )
        {
            DidEnd();
        }
        SoundMng.Inst.SE.Play( SoundDefine.SE.SND1018 );
        // After DidEnd and the sound, the receiver is cleared, so the rotation animation no longer
        // names this object.
        m_Anim._eventReceiver = null;
    }
}
/// <summary>
/// Wraps the TreasureV2 model; its animation states stay frozen until a Play method sets a clip's
/// speed to 1.
/// </summary>
public class MTreasureV2 : MonoBehaviour
{
    private Animation m_Anim;
    public bool isAnim { get { return m_Anim.isPlaying; } }
    //--------------------------------------------------
    public static void Create(Action<MTreasureV2> didLoad,bool failedRetry = false)
    {
        // GC.Collect(1) collects generations 0 and 1 before the model load starts.
        GC.Collect(1);
        ZALDENEXApp.SharedInstance.ModelAssets.LoadModelPrefab(
            0,"TreasureV2",
            (arg1, prefab) =>
            {
                // A failed load still calls didLoad, with null, so callers must handle a missing
                // treasure.
                if (prefab == null)
                {
                    if(didLoad != null)
                        didLoad(null);
                    return;
                }

                GameObject newObj = GameObject.Instantiate<GameObject>(prefab);
                MTreasureV2 result =
                    newObj.AddComponent<MTreasureV2>();
                result.Init();
                // didLoad receives the treasure only after Init and the shader reattachment have
                // run.
                ReApplyShaders.ShaderReattachForEditor(newObj);

                if(didLoad!=null)
                    didLoad(result);
            });
    }
    
    public static void Close()
    {
        // Destroys every MTreasureV2 in the scene, not just one.
        MTreasureV2[] _trs = GameObject.FindObjectsOfType( typeof(MTreasureV2)) as MTreasureV2[];
        foreach ( MTreasureV2 _tr in _trs )
        {
            GameObject.Destroy( _tr.gameObject );
        }
    }

    private void Init()
    {
        m_Anim = transform.GetComponentInChildren<Animation>();
        m_Anim.playAutomatically = false;
        // Each state is set to speed 0 and stopped, so nothing plays until PlayAppear, PlayTouch
        // or PlayOpen is called.
        foreach ( AnimationState state in m_Anim )
        {
            state.speed = 0.0f;
            m_Anim.Stop(state.name);
        }
    }

    public void PlayAppear()
    {
        m_Anim[ "treasure" ].speed = 1.0f;
        m_Anim.Play( "treasure" );
    }
    public void PlayTouch()
    {
        // Rewinding to 0 lets repeated touches restart the clip; PlayAppear and PlayOpen leave the
        // clip time as it is.
        m_Anim[ "treasure_touch" ].time  = 0.0f;
        m_Anim[ "treasure_touch" ].speed = 1.0f;
        m_Anim.Play( "treasure_touch" );
    }
    public void PlayOpen()
    {
        m_Anim[ "treasure_open" ].speed = 1.0f;
        m_Anim.Play( "treasure_open" );
    }
}
