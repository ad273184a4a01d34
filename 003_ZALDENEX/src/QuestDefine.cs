using UnityEngine;

public class QuestDefine {
    public enum EType {
        eHunt,
        eMission,

        eMax,

        none = -1,	// クエストなし
    };

    public enum EQuestCategory
    {
        eNormal,
        eSub,
        eLimited,
        eDaily,

        eNum,

        /// <summary>Lowest and highest category of the quest table.</summary>
        eMain = eNormal,
        eEvent = eDaily,
    };

    /// <summary>
    /// Category of a quest read as its rank: normal and hard quests, extreme quests, then event
    /// story quests (same numbers as EQuestCategory).
    /// </summary>
    public enum ECategory
    {
        eNormal = (int)EQuestCategory.eNormal,
        eHard = (int)EQuestCategory.eSub,
        eExtreme = (int)EQuestCategory.eLimited,
        eEvStory = (int)EQuestCategory.eDaily,
    };

    public enum EState {
        eOccur,
        eCheck,
        eExec,
        eSuspend,
        eClear,
        eComplete,
        eFailed,
        eTimerOver,

        eMax,

        eNew = eOccur,		// 出現したばかり.
        eOrder = eCheck,	// 受注前の最後の状態.
    };

	public enum EArrowMode{
		eNone,
		eInactive,
		eActive,
		eChampaign,
	}

	public enum EBuilding {
		eTower,
		eBank,
		eTerminal,
		eHunt,
	};

	public enum EBuildingState {
		eNoApp,
		eNoActive,
		eActive,
	};

	public enum EReward {
        eNone,
        eCard,
        eItem,
        eMoney,
        eHuntTicket,
        eSpecialHuntTicket,
        eColosseumTicket,
        eIcon,
        eCoin,
        eLimitbreakHP,
	    /// <summary>
	    /// Values between eLimitbreakHP and 12 are skipped, so eMax equals 13.
	    /// </summary>
	    eEquip = 12,

        eMax,

        eChara = eIcon,	// キャラ (アイコン)
	};

	public enum EMissionClearCond {
		eWounded,			// 撤退、被弾
		eItem,				// アイテム取得
		eNPC,				// NPCを守る
		eEnemy,				// 敵を倒す
	}

	public enum EQuestClearType {
		eComplete,			// 1匹討伐すれば、クリア
		eSum,				// 複数回討伐することで、クリア

		eIndependent = eComplete,	// 目標ごとに個別にクリア
	}
    public const int QUEST_HUNT_INVALID_MISS_SHOT_DATA = -1;

    public static string HOME_MAP_DATA_FILE_PATH = "HomeMap/00000";

};
