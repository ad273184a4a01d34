using ElbeRix.Unity.IO;
using UnityEngine;
using ZALDENEX.Net;


public class Define
{
    public const int		TARGET_FRAME_RATE = 60;
    public const int		BASE_SCREEN_WIDTH = 960;
    public const int		BASE_SCREEN_HEIGHT = 640;

    public const float		FADE_OUT_TIME = 0.3f;
    public const float		FADE_IN_WAIT = 0.1f;
    public const float		FADE_IN_TIME = 0.3f;
    
    /// <summary>
    /// The order must match SCENE_NAME index for index. eMax has no entry, so it is a count, not a
    /// scene.
    /// </summary>
    public enum EScene
    {
        eInterlude,
        eTitle,
        eReboot,
        eHome,
        eHuntSelect,
        eHunt,
        eHunt_AssetGrave,
        eHunt_AssetCasino,
        eHunt_AssetCarrier,
        eHunt_AssetBallPark,
        eHunt_AssetPrison,
        eHunt_AssetMetroEx,
        eHuntResult,
        eCardBattle,
        eZombieSelect,
        eZombieMergeEmpower,
        eZombieMergeResult,
        eQuest,
        eColosseum,
        eColosseumResult,
        eCharSelect,
        eDeckEdit,
		eMission,
        eAzito,
		ePay,
		eCollection,
        eCampaign,
        eAzito_AssetEN,
        eAzito_AssetJP,
        eMedalExchange,
        eEquip,
        eScrap,
        eCardBattle_Asset,
        eMultiPlay,
        eMultiPlayResult,
        eDebugMode_Asset,
        eMax
    };

    /// <summary>
    /// This is indexed by (int)EScene. Adding a scene means inserting at the same position in both,
    /// or every later scene loads the wrong name.
    /// </summary>
    public static string[] SCENE_NAME = {
        "Interlude",
        "Title",
        "Reboot",
        "Home",
        "HuntSelectV2",
        "Hunt",
        "Hunt_AssetGrave",
        "Hunt_AssetCasino",
        "Hunt_AssetCarrier",
        "Hunt_AssetBallPark",
        "Hunt_AssetPrison",
        "Hunt_AssetMetroEx",
        "HuntResult",
        "CardBattle",
        "ZombieSelect",
        "ZombieMergeEmpower",
        "ZombieMergeResult",
        "Quest",
        "Colosseum",
        "ColosseumResult",
        "CharSelect",
        "DeckOrganize",
		"Mission",
        "Azito",
		"Pay",
		"Zukan",
        "Campaign",
        "Azito_AssetEN",
        "Azito_AssetJP",
        "MedalExchange",
        "Equip",
        "Scrap",
        "CardBattle_Asset",
        "MultiPlay",
        "MultiPlayResult",
        "DScene_Assets",
    };

    /** 暗号化に使用する記述の暗号化前データ */
    public static string CRYPT_KEY = "CRYPT_KEY_PLACEHOLDER";
}
