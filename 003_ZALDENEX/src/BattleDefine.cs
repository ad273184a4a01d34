using UnityEngine;

public class BattleDefine
{
    public const int BATTLE_SKIP_LEVEL_MIN = 5;

	public static readonly string SETTING_FILE = "_0eff";
	
    /// 演出2Dタイプ.
    public enum EEffect2DType
    {
        GUARD,			/// ガード.
        None,			/// なし.
    }

    /// 演出2D動作タイプ.
    public enum Effect2DActType
    {
        Scale,
        None,
    }
    
    /// 演出中に強化・弱化・アビリティ通知テキスト処理を行う際の、対象の種類.
    public enum EBattleEnhanceTypeId
    {
    	eEnhance,
    	eWeak,

    	eUp = eEnhance,
    	eDown = eWeak,
    }
    
    public enum EBattleEnhanceTextId
    {
    	eATK,  //ATK (COMMON_CARD_STATUS_ATK)
    	eDEF,  //DEF (COMMON_CARD_STATUS_DEF)
    	eINT,  //INT (COMMON_CARD_STATUS_INT)
    	eSPD,  //SPD (COMMON_CARD_STATUS_SPD)
    	eALL,  //ALL (COMMON_ABILITY_TARGET_06)
    	eNone,
    }
    
	/// どちらかのプレイヤー位置.
	public enum EEffectPos
	{
		ePlayer1,
		ePlayer2,
		eCenter,
	}

	/// バトルのログイベント種別.
	public enum EBattleEvent
	{
		eCardIn,
		eAttack,
		eAbility,
		eRepeat,
		ePoison,
		eResult,
		eTurnOver,
		eEnd,
	}
	/// バトルログのリザルトで使用する、ログ内容の種類
	public enum EBattleLogInfoItemType
	{
		eNone = 0,
		
		// LogData
		LogData,
		
		// Damage
		eDamag_Card,
		
		// EventResult
		eResult_Attack,
		eResult_Buf,
		eResult_Heal,
		eResult_Drain,
		eResult_Reraise,
		eResult_Death,
		eResult_Save,
		eResult_MpSuck,
		eResult_AttackOrDeath,
		eResult_SwapHealth,
		eResult_Tolerance,
	};

    /// 攻撃の結果.
    public enum EAttackResultType
    {
        eNormal,
        eCritical,
        eBlock,
    }


    /// 演出で使用する、どちらのプレイヤーかを指し示す序数.
    public enum EBattlePlayer
    {
        ePlayer1,
        ePlayer2,

        PLAYER_1 = ePlayer1,
        P1 = ePlayer1,
        P2 = ePlayer2,
    }

    /// When a battle log entry fires.
    public enum EBattleEventTrriger
    {
        eCardIn,
        eAttack,
        ePassive,
        eQuick,
        eSupport,
        eReaction,
        eResult,
    }

    /// What an ability entry's result does.
    public enum EBattleEventResultType
    {
        eNone,
        eDamage,
        eStatus,
        eHealing,
        eDrain,
        eReraise,
        eDeath,
        eSave,
        eAvoid,
        eBlink,
    }

    /// Ability types (AbilityInfo.Type) that mix a direction with the effect.
    public enum EBattleMixEffect
    {
        Ability_Skill_02 = 2,
        Ability_Skill_03 = 3,
        Ability_Skill_07 = 7,
        Ability_Skill_20 = 20,
        Ability_Skill_21 = 21,
        Ability_Skill_32 = 32,
        Ability_Skill_35 = 35,
    }

    /// Card reactions of an ability (BattleEffectDefine.EDefenceEffectID values).
    public enum EAbilityReaction
    {
        None = (int)BattleEffectDefine.EDefenceEffectID.eNone,
        Damage = (int)BattleEffectDefine.EDefenceEffectID.eDamage_01,
    }

    /// 3D effect of a plain attack.
    public enum EBattleType
    {
        eNone,
        eBash,
        eSlash,
    }

    /// Attack kind of a card (BaseCardData.AtkEffect).
    public enum EAttackType
    {
        ePhysic,
        eMagic,
    }

    /// カードの状態.
    public enum ECardStateFlag : uint
    {
        /// <summary>
        /// The top bit marks a debuff, and the low bits name the status. For example, ATK_DOWN
        /// 0x80000001 is DEBUF_STATE (0x80000000) combined with the ATK_UP bit (0x00000001).
        /// </summary>
        Empty = 0,
        
        /// <summary>
        /// Debuff attack.
        /// </summary>
        ATK_DOWN = 0x80000001,

        /// <summary>
        /// Debuff defense.
        /// </summary>
        DEF_DOWN = 0x80000002,

        /// <summary>
        /// Debuff speed.
        /// </summary>
        SPD_DOWN = 0x80000004,

        /// <summary>
        /// Debuff intelligence.
        /// </summary>
        INT_DOWN = 0x80000008,


        /// <summary>
        /// Poison.
        /// </summary>
        POISON = 0x80000010,

        /// <summary>
        /// 重圧.
        /// </summary>
        PRESSURE = 0x80000020,

        /// <summary>
        /// 行動禁止.
        /// </summary>
        PREVENT_ACT = 0x80000040,

        /// <summary>
        /// 混乱.
        /// </summary>
        CONFUSE = 0x80000080,


        /// <summary>
        /// Buff attack.
        /// </summary>
        ATK_UP = 0x00000001,

        /// <summary>
        /// Buff defense.
        /// </summary>
        DEF_UP = 0x00000002,

        /// <summary>
        /// Buff speed.
        /// </summary>
        SPD_UP = 0x00000004,

        /// <summary>
        /// Buff intelligence.
        /// </summary>
        INT_UP = 0x00000008,


        /// <summary>
        /// 眩く.
        /// </summary>
        BLINK = 0x00000010,

        /// <summary>
        /// 先制ガード.
        /// </summary>
        QUICK_GUARD = 0x00000020,

        /// <summary>
        /// リジェネ.
        /// </summary>
        REGENERATION = 0x00000040,

        /// <summary>
        /// バーンアップ.
        /// </summary>
        BURN_UP = 0x00000080,

        /// <summary>
        /// コールドアップ.
        /// </summary>
        CHILL_UP = 0x00000100,

        /// <summary>
        /// スラッシュアップ.
        /// </summary>
        SLASH_UP = 0x00000200,

        /// <summary>
        /// ショックアップ.
        /// </summary>
        SHOCK_UP = 0x00000400,

        /// <summary>
        /// スクリームアップ.
        /// </summary>
        SCREAM_UP = 0x00000800,

        /// <summary>
        /// スピットアップ.
        /// </summary>
        SPIT_UP = 0x00001000,

        /// <summary>
        /// チャームアップ.
        /// </summary>
        CHARM_UP = 0x00002000,

        /// <summary>
        /// リーチアップ.
        /// </summary>
        LEECH_UP = 0x00004000,

        /// <summary>
        /// 瞑想.
        /// </summary>
        MEDITATION = 0x00008000,


        /// <summary>
        /// バフ.
        /// </summary>
        BUF_STATE = 0x00000000,

        /// <summary>
        /// デバフ.
        /// </summary>
        DEBUF_STATE = 0x80000000,
    }

    /// <summary>
    /// バフ詳細.
    /// </summary>
    public class BufDetail
    {
        public BufDetail(EBattleEnhanceTextId id, int val)
        {
            m_EnhanceType = id;
            m_Val = val;
        }

        /// <summary>
        /// バフ. eg. eATK.
        /// </summary>
        public EBattleEnhanceTextId TextId
        {
            get { return m_EnhanceType; }
        }

        //ローカライズ文字列
        public string Text
        {
            get
            {
                switch(this.TextId)
                {
                case EBattleEnhanceTextId.eATK: return Localization.Localize("COMMON_CARD_STATUS_ATK");
                case EBattleEnhanceTextId.eDEF: return Localization.Localize("COMMON_CARD_STATUS_DEF");
                case EBattleEnhanceTextId.eSPD: return Localization.Localize("COMMON_CARD_STATUS_SPD");
                case EBattleEnhanceTextId.eINT: return Localization.Localize("COMMON_CARD_STATUS_INT");
                case EBattleEnhanceTextId.eALL: return Localization.Localize("COMMON_ABILITY_TARGET_06");
                case EBattleEnhanceTextId.eNone:
                // eNone shows a single space rather than a label.
                default: return " ";
                }
            }
        }

        /// <summary>
        /// Vは負の値で下降.
        /// </summary>
        public int Val
        {
            get { return m_Val; }
        }

        private int m_Val = 0;
    	private EBattleEnhanceTextId m_EnhanceType = EBattleEnhanceTextId.eNone;
    }

    //EBattleEnhanceTextId から AbilityDefine.EStatus に変換する
    public static AbilityDefine.EStatus ToADStatus(EBattleEnhanceTextId text)
    {
        switch (text)
        {
        case EBattleEnhanceTextId.eATK: return AbilityDefine.EStatus.eAtk;
        case EBattleEnhanceTextId.eDEF: return AbilityDefine.EStatus.eDef;
        case EBattleEnhanceTextId.eINT: return AbilityDefine.EStatus.eInt;
        case EBattleEnhanceTextId.eSPD: return AbilityDefine.EStatus.eSpd;
        }
        // Values without a mapping, such as eALL and eNone, fall back to eAtk.
        return AbilityDefine.EStatus.eAtk;
    }
}
