/*
 * Shared constants and enums for the equipment screens: the number of effect slots, list sizing,
 * the selection mode, the sprite kind, sort orders and the filter kinds.
 */
using UnityEngine;

public class EquipDefine
{
    public const int EQUIP_EFFECT_MAX = 6;              // 装備効果の最大数
    public const int LIST_VIEW_COUNT_MAX = 15;          // リストに表示されている装備の数
    public const int LIST_CURSOR_INDEX_HEAD = 100;      // リストの先頭

    public enum ESelectedMode
    {
        eSingle,    // シングルモード
        eMulti,     // マルチモード
        eMax,
    }

    public enum ESpriteType
    {
        eIcon,          // アイコンスプライト
        eLoginBonus,    // ログインボーナススプライト
    }

    public enum ESortMode
    {
        eSort,      // ソート
        eFilter,    // フィルター
    }

    public enum ESortType
    {
        eIdHi,
        eIdLow,
        eLvHi,
        eLvLow,
        eNew,
        eOld,
        eMax,
    }
    public enum EFilterType
    {
        eStatusUp,
        eTolerance,
        eConsumption,
        eEffectiveness,
        eOther,
        eMax,

        /// <summary>
        /// Values below eMax are compared as ints with an effect's FilterType in
        /// EquipEffect.IsMatchFilterType. The list-state filters start at 100, so their values
        /// cannot equal those effect categories.
        /// </summary>
        eAll = 100,
        eNew,
        eFavorite,
        eEquipped,
        eUnequipped,
    }
}
