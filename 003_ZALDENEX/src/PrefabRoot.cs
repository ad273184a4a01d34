public class PrefabRoot {
    /// <summary>
    /// Every localized path below is picked on each access from the starting language, so it
    /// follows that setting, not the current one.
    /// </summary>
    public static bool isEnglish { get { return Localization.instance.StartingLanguage == NCLanguage.English; } }
    /// <summary>
    /// リソース使用するPrefabのパスルート
    /// </summary>
    /// <returns> パス </returns>
    static string SceneRoot { get { return "Scene/"; } }

    /// <summary>
    /// ゲーム課題の媒体
    /// </summary>
    static public string MissionTextDir { get { return isEnglish == false ? "Mission/Direction/" : "Mission/Direction/Eng/"; } }

    /// <summary>
    /// 闘技場のUI
    /// </summary>
    static public string Boneyard { get { return "Colosseum/"; } }
    /// <summary>
    /// English assets live in an "Eng/" subfolder of the same root, for example "Colosseum/"
    /// becomes "Colosseum/Eng/".
    /// </summary>
    static public string BoneyardLoc { get { return isEnglish == false ? Boneyard : Boneyard + "Eng/"; } }

    /// <summary>
    /// 戦闘シーンのUI
    /// </summary>
    /// <returns> パス </returns>
    static public string Battle { get { return SceneRoot + "CardBattle/"; } }
    /// <summary>
    /// Gives "Scene/CardBattle/" or, for English, "Scene/CardBattle/Eng/".
    /// </summary>
    static public string BattleLoc { get { return isEnglish == false ? Battle : Battle + "Eng/"; } }

    /// <summary>
    /// 共通のRoot
    /// </summary>
    static public string Common { get { return "Common/"; } }

    /// <summary>
    /// デッキ編集の共通のRoot
    /// </summary>
    static public string EditRoot { get { return "DeckEdit/"; } }

    /// <summary>
    /// クエストのRoot
    /// </summary>
    static public string Quest { get { return "Quest/"; } }
    /// <summary>
    /// Same rule as BoneyardLoc: "Quest/" or "Quest/Eng/".
    /// </summary>
    static public string QuestLoc { get { return isEnglish == false ? Quest : Quest + "Eng/"; } }

    /// <summary>
    /// キャンペーンのRoot
    /// </summary>
    static public string Campaign { get { return "Campaign/"; } }
    /// <summary>
    /// Gives "Campaign/" or "Campaign/Eng/".
    /// </summary>
    static public string CampaignDir { get { return isEnglish == false ? Campaign : Campaign + "Eng/"; } }

    /// <summary>
    /// Inventory背景
    /// </summary>
    static public string UIZombieMenuBG { get { return "At_UIbg_ZombieMergeEmpower"; } }

    /// <summary>
    /// ハント結果通知画面背景
    /// </summary>
    static public string UIHuntResultBG { get { return "At_UIbg_HuntResult"; } }

    /// <summary>
    /// ハントマップ選択背景L
    /// </summary>
    static public string UIHuntSelectL { get { return "At_UIbg_HuntSelectMap_L"; } }

    /// <summary>
    /// ハントマップ選択背景R
    /// </summary>
    static public string UIHuntSelectR { get { return "At_UIbg_HuntSelectMap_R"; } }

    /// <summary>
    /// 戦闘時のUI 『mission』
    /// </summary>
    static public string UIBattleMission { get { return "At_Battle_mission"; } }

    /// <summary>
    /// 戦闘時のUI 『Replay』
    /// </summary>
    static public string UIBattleReplay { get { return "At_Battle_Replay"; } }

    /// <summary>
    /// アリーナ背景
    /// </summary>
    static public string UIAreanaBG { get { return "At_UIbg_Coliseum"; } }

    /// <summary>
    /// クエスト背景
    /// </summary>
    static public string UIQuestBG { get { return "At_UIbg_QuestSelection"; } }

    /// <summary>
    /// チーム選択背景
    /// </summary>
    static public string UITeamBG { get { return "AT_UIbg_Campaign"; } }

    /// <summary>
    /// 対戦記録背景
    /// </summary>
    static public string UICollection { get { return "At_UIbg_Zukan"; } }

    /// <summary>
    /// 対戦記録のインデックス
    /// </summary>
    static public string UICollectionIndex { get { return "At_BattleCareer_Index"; } }

    /// <summary>
    /// 対戦記録のインデックスのエリア名
    /// </summary>
    static public string UICollectionIndexName { get { return "At_BattleCareer_AreaName"; } }

    /// <summary>
    /// スクープ結果通知画面
    /// </summary>
    static public string UIHuntScoop { get { return "At_Hunt_Scoop"; } }

    /// <summary>
    /// ギミック捜索状態のスクープ演出
    /// </summary>
    static public string UIHuntGimmickScoop { get { return "At_Hunt_Scoop_ver2_3"; } }

    /// <summary>
    /// 捜索のチュートリアル結果のキャプション
    /// </summary>
    static public string UIHuntTutorialCap { get { return "At_Tutorial_HuntCap"; } }

    /// <summary>
    /// 捜索時の図鑑
    /// </summary>
    static public string UIHuntZukanWindow { get { return "At_BattleCareer_bg"; } }

    /// <summary>
    /// ゾンビ選択時のフレーム
    /// </summary>
    static public string UIZombieSelectMenu { get { return "At_ZombieSelectMenu"; } }

    /// <summary>
    /// クエスト初期ポップアップのフレーム
    /// </summary>
    static public string UIQuestFront { get { return "AT_SELDsSelect"; } }

}
