/*
 * Wraps one equipment effect master row and works out its three effect values for the equipment's
 * level. The constructor looks up the row by template id. If no row is found, the row stays null,
 * IsValid and EffectListCheck report false, and reading any property that uses the row throws
 * NullReferenceException.
 */
using UnityEngine;
using ZALDENEX.Net;

/// @brief 装備効果情報
public class EquipEffectInfo
{
    private int m_EquipLevel;
    private ZALDENEX.Net.Tm_equip_effect_list m_Tm_equip_effect_list;

    // 装備効果マスタが取得できない場合はインスタンスのみ作成する
    public EquipEffectInfo(int equipLevel, int equipEffectTempleteID)
    {
        // パラメータを保存
        m_EquipLevel = equipLevel;

        // 効果リストのマスタを取得
        m_Tm_equip_effect_list = ZALDENEXApp.SharedInstance.ParamManager.GetTmEquipEffectList(equipEffectTempleteID);

        // 処理を抜ける
        if (m_Tm_equip_effect_list == null)
        {
            // When the row is missing, the three CalcResult values keep their default of 0.
            return;
        }

        // 計算結果を取得
        Effect_0_CalcResult = (m_Tm_equip_effect_list.effect_0_init + ((m_EquipLevel - 1) * m_Tm_equip_effect_list.effect_0_diff)) / 100f;
        Effect_1_CalcResult = (m_Tm_equip_effect_list.effect_1_init + ((m_EquipLevel - 1) * m_Tm_equip_effect_list.effect_1_diff)) / 100f;
        Effect_2_CalcResult = (m_Tm_equip_effect_list.effect_2_init + ((m_EquipLevel - 1) * m_Tm_equip_effect_list.effect_2_diff)) / 100f;
    }

    public int EffectTempleteID
    {
        get { return m_Tm_equip_effect_list.equip_effect_template_id; }
    }
    public int FilterType
    {
        get { return m_Tm_equip_effect_list.filter_type; }
    }
    public int Type
    {
        get { return m_Tm_equip_effect_list.type; }
    }
    public int Target
    {
        get { return m_Tm_equip_effect_list.target; }
    }
    public int Effect_0_Init
    {
        get { return m_Tm_equip_effect_list.effect_0_init; }
    }
    public int Effect_0_Diff
    {
        get { return m_Tm_equip_effect_list.effect_0_diff; }
    }
    public int Effect_1_Init
    {
        get { return m_Tm_equip_effect_list.effect_1_init; }
    }
    public int Effect_1_Diff
    {
        get { return m_Tm_equip_effect_list.effect_1_diff; }
    }
    public int Effect_2_Init
    {
        get { return m_Tm_equip_effect_list.effect_2_init; }
    }
    public int Effect_2_Diff
    {
        get { return m_Tm_equip_effect_list.effect_2_diff; }
    }

    public float Effect_0_CalcResult { get; private set; }
    public float Effect_1_CalcResult { get; private set; }
    public float Effect_2_CalcResult { get; private set; }

    public bool IsValid
    {
        get { return (m_Tm_equip_effect_list != null); }
    }

    /// <summary>
    /// After this call IsValid and EffectListCheck return false, and the properties that read the
    /// row can no longer be used.
    /// </summary>
    public void Dispose()
    {
        // マスタインスタンスをヌルに変更
        m_Tm_equip_effect_list = null;
    }

    /// @brief 装備効果マスタインスタンスの有効無効チェック
    public bool EffectListCheck()
    {
        if (m_Tm_equip_effect_list == null)
        {
            return false;
        }

        return true;
    }
}
