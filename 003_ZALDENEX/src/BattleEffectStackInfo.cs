/*
 * Holds one queued request for BattleEffectMng: either a 3D effect or a stat-change entry. A 3D
 * entry carries an id, position, skip flag and play count. A stat-change entry carries a type, up
 * to two text ids, a player, an optional effect id and whether to show its 2D text. is3DEffect
 * reports which constructor built the entry, and PopEffect branches on it. isCreate2D is the only
 * value writable after construction; BattleEffectMng sets it when StartLateEffect releases a held
 * entry's text.
 */
using UnityEngine;

using static BattleDefine;

public class BattleEffectStackInfo
{
    /// <summary>
    /// 演出タイプ
    /// </summary>
    private enum EEffectType
    {
        e3DEffect,
        e2DEffect,
    }
    private EEffectType m_Type;

    /// <summary>
    /// 3DEffect用の情報
    /// </summary>
    private int m_iEffectId;

    /// <summary>
    /// 2DEffect用
    /// </summary>
    private EEffectPos                      m_Pos;
    private EBattleEnhanceTypeId            m_EnhanceType;
    /// <summary>
    /// eNone is kept when an entry carries no text.
    /// </summary>
    private EBattleEnhanceTextId            m_EnhanceText1  = EBattleEnhanceTextId.eNone;
    private EBattleEnhanceTextId            m_EnhanceText2  = EBattleEnhanceTextId.eNone;


    // =========================================================== //
    //
    //      初期化
    //
    // =========================================================== //
    
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="effectId"></param>
    /// <param name="pos"></param>
    /// <param name="bSkip"></param>
    public BattleEffectStackInfo( int effectId, EEffectPos pos, bool bSkip, int playCount )
    {
        m_Type          = EEffectType.e3DEffect;
        m_iEffectId     = effectId;
        m_Pos            = pos;
        isSkip          = bSkip;
        isCreate2D      = true;
        PlayCount       = playCount;
    }

    public BattleEffectStackInfo( EBattleEnhanceTypeId type, EBattleEnhanceTextId text1, EBattleEnhanceTextId text2, EBattlePlayer pos, bool bSkip , int effectId , bool isDisp2d , int playCount )
    {
        m_Type              = EEffectType.e2DEffect;
        m_EnhanceType       = type;
        m_EnhanceText1      = text1;
        m_EnhanceText2      = text2;
        // The player is stored by its numeric value as an EEffectPos, and casting it back to
        // EBattlePlayer restores the same value.
        m_Pos                = (EEffectPos)pos;
        isSkip              = bSkip;
        // For enhance entries this is optional: -1 makes BattleEffectMng pick a fixed 3D effect by
        // type.
        m_iEffectId         = effectId;
        //通常時はtrueで固定化時だったらconfigに依存する
        isCreate2D          = isDisp2d;
        PlayCount           = playCount;
    }


    // =========================================================== //
    //
    //      設定/取得
    //
    // =========================================================== //

    /// <summary>
    /// データが３Dか
    /// </summary>
    public bool is3DEffect
    {
        get { return m_Type == EEffectType.e3DEffect; } 
    }

    /// <summary>
    /// スキップモードか
    /// </summary>
    public bool isSkip { get; private set; }

    /// <summary>
    /// 演出起動用のフラグ
    /// </summary>
    public bool isCreate2D { get; set; }

    public EEffectPos Pos
    {
        get { return m_Pos; }
    }

    public int Eff3D_EffectId
    {
        get { return m_iEffectId; }
    }

    public EBattleEnhanceTypeId Enhance_Type
    {
        get { return m_EnhanceType; }
    }

    public EBattleEnhanceTextId Enhance_Text1
    {
        get { return m_EnhanceText1; }
    }

    public EBattleEnhanceTextId Enhance_Text2
    {
        get { return m_EnhanceText2; }
    }

    /// <summary>
    /// 繰り返し回数
    /// </summary>
    public int PlayCount { get; private set; }
}
