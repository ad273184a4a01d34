/*
 * Holds the effect slots of one equipment at a given level and answers questions about them. The
 * constructor builds one EquipEffectInfo from each of the six effect template fields of the
 * equipment master row. A slot whose template has no master entry is still created, but it is
 * invalid. GetEffectCardStatus adds up the absolute and percentage bonuses for one card stat.
 * IsMatchFilterType backs the effect-category filters in EquipFilter, and GetEffectInfoStrings
 * gives one localized line per slot.
 */
using UnityEngine;
using ZALDENEX.Net;

/// @brief 装備効果
public class EquipEffect
{
    /// <summary>
    /// The array is sized by EQUIP_EFFECT_MAX, but the constructor fills exactly six entries. If
    /// the constant is raised without adding constructor lines, the extra elements stay null.
    /// </summary>
    private EquipEffectInfo[] m_EquipEffectInfo = new EquipEffectInfo[EquipDefine.EQUIP_EFFECT_MAX];

    /// <summary>
    /// Every slot gets an object even when its template id has no master entry, so the loops below
    /// can index all slots and only need to check IsValid or EffectListCheck.
    /// </summary>
    public EquipEffect(int equipLevel, ZALDENEX.Net.Tm_equip_list tm_equip_list)
    {
        int idx = 0;

        m_EquipEffectInfo[idx++] = new EquipEffectInfo(equipLevel, tm_equip_list.equip_eff_0);
        m_EquipEffectInfo[idx++] = new EquipEffectInfo(equipLevel, tm_equip_list.equip_eff_1);
        m_EquipEffectInfo[idx++] = new EquipEffectInfo(equipLevel, tm_equip_list.equip_eff_2);
        m_EquipEffectInfo[idx++] = new EquipEffectInfo(equipLevel, tm_equip_list.equip_eff_3);
        m_EquipEffectInfo[idx++] = new EquipEffectInfo(equipLevel, tm_equip_list.equip_eff_4);
        m_EquipEffectInfo[idx++] = new EquipEffectInfo(equipLevel, tm_equip_list.equip_eff_5);
    }

    // カードステータス補正
    public int GetEffectCardStatus(int target, int targetValue)
    {
        // 生存効果：カードステータス補正絶対値
        float cardStatusAbs = 0;
        // First pass: only valid effects of the absolute card-param type whose Target equals the
        // requested stat are added.
        for (int i = 0; i < m_EquipEffectInfo.Length; ++i)
        {
            if (m_EquipEffectInfo[i].IsValid == false)
            {
                continue;
            }

            if (m_EquipEffectInfo[i].Type == (int)ZALDENEX.Net.ServerDefine.EQUIP_EFFECT_TYPE_CARD_PARAM_ABS
                && m_EquipEffectInfo[i].Target == (int)target)
            {
                cardStatusAbs += m_EquipEffectInfo[i].Effect_0_CalcResult;
            }
        }

        // 生存効果：カードステータス補正割合
        float cardStatusRatio = 0;
        // Second pass: the same filter for the ratio type. Ratio values are percentages.
        for (int i = 0; i < m_EquipEffectInfo.Length; ++i)
        {
            if (m_EquipEffectInfo[i].IsValid == false)
            {
                continue;
            }

            if (m_EquipEffectInfo[i].Type == (int)ZALDENEX.Net.ServerDefine.EQUIP_EFFECT_TYPE_CARD_PARAM_RATIO
                && m_EquipEffectInfo[i].Target == (int)target)
            {
                // The result is only the bonus, not the stat plus the bonus. Example: targetValue
                // 1000, a ratio sum of 5.5 and an absolute sum of 12.3 give 1000 * 0.055 + 12.3 =
                // 67.3, which is floored to 67. With no matching effects the result is 0.
                cardStatusRatio += m_EquipEffectInfo[i].Effect_0_CalcResult;
            }
        }

        // 小数点を切り捨てるため、Floorで整数化
        return (int)Mathf.Floor(targetValue * (cardStatusRatio / 100) + cardStatusAbs);
    }

    /// <summary>
    /// Returns true at the first slot with a loaded master whose filter category equals filterType.
    /// Slots without a master are skipped. If no slot matches, the result is false.
    /// </summary>
    public bool IsMatchFilterType(int filterType)
    {
        for (int i = 0; i < m_EquipEffectInfo.Length; i++)
        {
            if (m_EquipEffectInfo[i].EffectListCheck() == false) continue;
            if (m_EquipEffectInfo[i].FilterType == filterType) return true;
        }
        return false;
    }

    public void GetEffectText(int idx)
    {
        if (idx >= EquipDefine.EQUIP_EFFECT_MAX)
        {
            return;
        }

        if (m_EquipEffectInfo[idx].IsValid == false)
        {
            return;
        }

        switch ((ZALDENEX.Net.ServerDefine)m_EquipEffectInfo[idx].Type)
        {
            case ZALDENEX.Net.ServerDefine.EQUIP_EFFECT_TYPE_CARD_PARAM_ABS:         /* 生存効果：カードステータス補正絶対値 */
                break;

            case ZALDENEX.Net.ServerDefine.EQUIP_EFFECT_TYPE_CARD_PARAM_RATIO:       /* 生存効果：カードステータス補正割合 */
                break;

            case ZALDENEX.Net.ServerDefine.EQUIP_EFFECT_TYPE_CARD_TOLERANCE_ABS:     /* 生存効果：カード耐性補正絶対値 */
                break;

            case ZALDENEX.Net.ServerDefine.EQUIP_EFFECT_TYPE_ABILITY_DAMAGE_RATIO:   /* 活動、戦闘効果：威力補正割合 */
                break;

            case ZALDENEX.Net.ServerDefine.EQUIP_EFFECT_TYPE_ABILITY_COST_RATIO:     /* 活動、戦闘効果：スキルコスト補正割合 */
                break;

            case ZALDENEX.Net.ServerDefine.EQUIP_EFFECT_TYPE_ABILITY_COUNT:          /* 活動、戦闘効果：回数補正絶対値 */
                break;

            case ZALDENEX.Net.ServerDefine.EQUIP_EFFECT_TYPE_ABILITY_LEFT_HP_MIN:    /* 戦闘効果：攻撃時HP最低値保証 */
                break;

            case ZALDENEX.Net.ServerDefine.EQUIP_EFFECT_TYPE_ABILITY_LEFT_HP_MAX:    /* 戦闘効果：攻撃時HP最大値保証 */
                break;

            case ZALDENEX.Net.ServerDefine.EQUIP_EFFECT_TYPE_ABILITY_LEFT_HP_RATE_MIN:   /* 戦闘効果：攻撃時HP割合最低補正 */
                break;

            case ZALDENEX.Net.ServerDefine.EQUIP_EFFECT_TYPE_ABILITY_LEFT_HP_RATE_MAX:   /* 戦闘効果：攻撃時HP割合最大補正 */
                break;

            case ZALDENEX.Net.ServerDefine.EQUIP_EFFECT_TYPE_ABILITY_SUCCESS_ABS:    /* 活動、戦闘効果：成功率絶対値 */
                break;

            case ZALDENEX.Net.ServerDefine.EQUIP_EFFECT_TYPE_ABILITY_EFF_ABS:        /* 戦闘効果：効果値絶対値 */
                break;
        }
    }

    /// <summary>
    /// The result has one entry per slot, in slot order. Slots without a master get an empty
    /// string, so each array position matches its slot index.
    /// </summary>
    public string[] GetEffectInfoStrings()
    {
        string[] strings = new string[m_EquipEffectInfo.Length];

        for (int i =0; i < m_EquipEffectInfo.Length; ++i)
        {
            if (m_EquipEffectInfo[i].EffectListCheck() == false)
            {
                strings[i] = string.Empty;
            }
            else
            {
                // The key is EQUIP_EFFECT_INFO_ followed by the template id as eight lowercase hex
                // digits; for example, id 255 gives EQUIP_EFFECT_INFO_000000ff. Only
                // Effect_0_CalcResult is passed as a format argument.
                strings[i] = Localization.Localize("EQUIP_EFFECT_INFO_" + m_EquipEffectInfo[i].EffectTempleteID.ToString("x8"), m_EquipEffectInfo[i].Effect_0_CalcResult);
            }
        }

        return strings;
    }
}
