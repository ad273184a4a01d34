/// <summary>
/// Base for equipment list filtering. Generate maps an EFilterType value to a private subclass
/// whose IsMatch tests one EquipInfo. The list-state filters (all, new, favorite, equipped,
/// unequipped) read flags on EquipInfo. The five effect-category filters pass their own enum value
/// to EquipEffect.IsMatchFilterType, so an equipment matches when any of its loaded effects has
/// that category. Values with no case, such as eMax, get a filter that matches nothing.
/// </summary>
public abstract class EquipFilter
{
    // フィルターのマッチング判定
    public abstract bool IsMatch(EquipInfo equip);

    /// <summary>
    /// Each call returns a new instance. None of the subclasses holds state, so callers may keep
    /// one instance or ask for a new one each time.
    /// </summary>
    public static EquipFilter Generate(EquipDefine.EFilterType filter)
    {
        switch (filter)
        {
            case EquipDefine.EFilterType.eAll: return new EquipFilter_All();
            case EquipDefine.EFilterType.eNew: return new EquipFilter_New();
            case EquipDefine.EFilterType.eFavorite: return new EquipFilter_Favorite();
            case EquipDefine.EFilterType.eEquipped: return new EquipFilter_Equiped();
            case EquipDefine.EFilterType.eUnequipped: return new EquipFilter_Unequipe();
            case EquipDefine.EFilterType.eStatusUp: return new EquipFilter_StatusUp();
            case EquipDefine.EFilterType.eTolerance: return new EquipFilter_Tolerance();
            case EquipDefine.EFilterType.eConsumption: return new EquipFilter_Consumption();
            case EquipDefine.EFilterType.eEffectiveness: return new EquipFilter_Effectiveness();
            case EquipDefine.EFilterType.eOther: return new EquipFilter_Other();
        }

        // 未設定
        return new EquipFilter_Null();
    }

    // null フィルター
    private class EquipFilter_Null : EquipFilter
    {
        /// <summary>
        /// Because it rejects everything, an unknown filter value empties the list instead of
        /// showing all equipment.
        /// </summary>
        public override bool IsMatch(EquipInfo equip) { return false; }
    }
    // All
    private class EquipFilter_All : EquipFilter
    {
        public override bool IsMatch(EquipInfo equip) { return true; }
    }

    private class EquipFilter_New : EquipFilter
    {
        public override bool IsMatch(EquipInfo equip) { return equip.IsNew; }
    }
    private class EquipFilter_Favorite : EquipFilter
    {
        public override bool IsMatch(EquipInfo equip) { return equip.IsFavorite; }
    }
    private class EquipFilter_Equiped : EquipFilter
    {
        public override bool IsMatch(EquipInfo equip) { return equip.IsEquippedCard; }
    }
    private class EquipFilter_Unequipe : EquipFilter
    {
        /// <summary>
        /// This is the exact complement of the equipped filter, so together the two filters cover
        /// every item exactly once.
        /// </summary>
        public override bool IsMatch(EquipInfo equip) { return (equip.IsEquippedCard == false); }
    }

    // 上昇要素ありフィルター
    private class EquipFilter_StatusUp : EquipFilter
    {
        /// <summary>
        /// The enum value is compared as an int with the FilterType read from each effect master.
        /// For example, eStatusUp (0) matches effects whose filter_type is 0.
        /// </summary>
        public override bool IsMatch(EquipInfo equip) { return equip.EquipEffect.IsMatchFilterType((int)EquipDefine.EFilterType.eStatusUp); }
    }
    // 耐性上昇要素ありフィルター
    private class EquipFilter_Tolerance : EquipFilter
    {
        public override bool IsMatch(EquipInfo equip) { return equip.EquipEffect.IsMatchFilterType((int)EquipDefine.EFilterType.eTolerance); }
    }
    // 消費上昇要素ありフィルター
    private class EquipFilter_Consumption : EquipFilter
    {
        public override bool IsMatch(EquipInfo equip) { return equip.EquipEffect.IsMatchFilterType((int)EquipDefine.EFilterType.eConsumption); }
    }
    // 効果上昇要素ありフィルター
    private class EquipFilter_Effectiveness : EquipFilter
    {
        public override bool IsMatch(EquipInfo equip) { return equip.EquipEffect.IsMatchFilterType((int)EquipDefine.EFilterType.eEffectiveness); }
    }
    // その他上昇要素ありフィルター
    private class EquipFilter_Other : EquipFilter
    {
        public override bool IsMatch(EquipInfo equip) { return equip.EquipEffect.IsMatchFilterType((int)EquipDefine.EFilterType.eOther); }
    }
}
