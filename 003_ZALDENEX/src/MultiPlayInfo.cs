/*
 * Holds the client-side state of multiplay sessions: each wave's enemies and their pre-assigned
 * rewards, the player's ammunition with time-based recovery, and the result data sent after a run.
 * MultiPlayInfo owns the room, hunt, result and operation-list objects. Init runs Reset, which
 * nulls them, and then ReCreate, which builds fresh ones, so the UpdateFrom overloads that forward
 * to them only work after ReCreate. Each UpdateFrom copies one server response into this state.
 * Ammunition recovery is derived on read from ServerTime and AmmunitionHealingDate at one point
 * per 540 elapsed units, and AmmunitionHealingActionTime folds it back into the stored values.
 */
using System.Collections.Generic;
using UnityEngine;
using ZALDENEX.Net;

////////////////////////////////////////////////////////////////////////////////////

public class MultiPlayWaveInfo
{
    /// <summary>
    /// Walks enemyList in order and hands out rewardList entries one by one, only to enemies whose
    /// DropRewardFlg is 1; flagged enemies left once rewards run out get no reward. Example: flags
    /// 1,0,1,1 with two rewards give the first enemy reward 0, the third reward 1 and the fourth
    /// none.
    /// </summary>
    public MultiPlayWaveInfo(int wavePaternIndex, RocMultiplayEnemy[] enemyList, RocMultiplayReward[] rewardList)
    {
        _GetEnemyIndex = 0;
        _EnemyList = new List<MultiPlayEnemyInfo>();
        // The wave pattern row supplies the enemy count and coincident-enemy values exposed by the
        // properties below.
        _WavePattern = ZALDENEXApp.SharedInstance.ParamManager.GetTmMultiplayWavePaternList((int)wavePaternIndex);

        int rewardNum = 0;

        foreach (RocMultiplayEnemy enemy in enemyList) {
            if (enemy.DropRewardFlg != 1) {
                _EnemyList.Add(new MultiPlayEnemyInfo(enemy, null));
                continue;
            }

            if (rewardNum >= rewardList.Length) {
                _EnemyList.Add(new MultiPlayEnemyInfo(enemy, null));
            }
            else {
                _EnemyList.Add(new MultiPlayEnemyInfo(enemy, rewardList[rewardNum++]));
            }
        }
    }

    /// <summary>
    /// Counts PopEnemyLesser calls made with isIncrement; it is not a position in _EnemyList.
    /// </summary>
    private int _GetEnemyIndex;
    private List<MultiPlayEnemyInfo> _EnemyList;
    private Tm_multiplay_wave_patern_list _WavePattern;

    //--- Property ---
    public int CurrentEnemyIndex { get { return _GetEnemyIndex; } }

    //--- Property WavePattern ---
    public int PaternID { get { return _WavePattern.wave_patern_id; } }
    public int EnemyCount { get { return _WavePattern.enemy_cnt; } }

    public int CoincidentEnemy1 { get { return _WavePattern.coincident_enemy_1; } }
    public int ConversionCount1 { get { return _WavePattern.conversion_cnt_1; } }
    public int MessageId1 { get { return _WavePattern.message_id_1; } }

    public int CoincidentEnemy2 { get { return _WavePattern.coincident_enemy_2; } }
    public int ConversionCount2 { get { return _WavePattern.conversion_cnt_2; } }
    public int MessageId2 { get { return _WavePattern.message_id_2; } }

    public int CoincidentEnemy3 { get { return _WavePattern.coincident_enemy_3; } }

    //--- Method ---
    public void Dispose()
    {
        // After Dispose the list is null, so PopEnemyLesser must not be called again.
        _GetEnemyIndex = 0;
        _WavePattern = null;
        if (_EnemyList != null) {
            _EnemyList.Clear();
            _EnemyList = null;
        }
    }

    /// <summary>
    /// Looks the enemy up by its EnemyIndex, not by list position, and leaves it in the list. When
    /// no entry matches, List.Find returns a default MultiPlayEnemyInfo with EnemyIndex 0, no
    /// reward and no status row. The counter rises even when the lookup fails.
    /// </summary>
    public MultiPlayEnemyInfo PopEnemyLesser(int enemyIndex, bool isIncrement = true)
    {
        if (isIncrement == true) {
            _GetEnemyIndex++;
        }

        return _EnemyList.Find(p => p.EnemyIndex == enemyIndex);
    }
}

////////////////////////////////////////////////////////////////////////////////////

public struct MultiPlayEnemyInfo
{
    /// <summary>
    /// Chaining to this() zero-fills every field first, which C# requires before a struct
    /// constructor may assign its auto-properties. Without a reward, IsValidReward is false and
    /// RewardIndex and Rarity stay 0.
    /// </summary>
    public MultiPlayEnemyInfo(RocMultiplayEnemy rocEnemy, RocMultiplayReward rocReward) : this()
    {
        // The cast keeps only the low 8 bits, so an index of 256 becomes 0.
        EnemyIndex = (byte)rocEnemy.EnemyIndex;
        EnemyID = (int)rocEnemy.EnemyId;

        _Status = ZALDENEXApp.SharedInstance.ParamManager.GetTmMultiplayEnemyStatusList(EnemyID);
        // The AI row is keyed by the status row's ai_id, so the status lookup has to come first.
        _AI = ZALDENEXApp.SharedInstance.ParamManager.GetTmMultiplayEnemyAIList(_Status.ai_id);

        IsValidReward = (rocReward == null) ? false : true;
        if (IsValidReward == true) {
            RewardIndex = (int)rocReward.RewardIndex;
            Rarity = rocReward.Rarity;
        }

        Dump();
    }

    private Tm_multiplay_enemy_status_list _Status;
    private Tm_multiplay_enemy_ai_list _AI;

    //--- enemy ---
    public byte EnemyIndex { get; private set; }
    public int EnemyID { get; private set; }

    //--- Property _Status ---
    public int SilhouetteID { get { return _Status.silhouette; } }

    //--- Property _AI --- 
    public bool IsShortest { get { return (_AI.movement == 0); } }

    //--- reward ---
    public bool IsValidReward { get; private set; }
    public int RewardIndex { get; private set; }
    public int Rarity { get; private set; }

    //--- Method ---
    public void Dispose()
    {
        // 0xFF and -1 mark a cleared entry, distinct from the zeros a default value holds.
        EnemyIndex = 0xFF;
        EnemyID = -1;

        IsValidReward = false;
        RewardIndex = -1;
        Rarity = -1;

        _Status = null;
        _AI = null;
    }
    public void Dump()
    {
    }
}

////////////////////////////////////////////////////////////////////////////////////

// MultiPlayInfo クラス
//
// マルチプレイ系

public class MultiPlayInfo
{
    private string m_CustomTokenKey;

    private List<MultiPlayOperationInfo> m_OperationInfo = null;
    public List<MultiPlayOperationInfo> OperationInfo { get { return m_OperationInfo; } }

    // 弾薬関連
    public int AmmunitionNow { get; private set; }
    public int AmmunitionMax { get; private set; }
    public ulong AmmunitionHealingDate { get; private set; }
    /// <summary>
    /// Also true when AmmunitionNow exceeds AmmunitionMax; it compares stored values only, without
    /// time-based recovery.
    /// </summary>
    public bool IsFullRecoveryOfActionPoint { get { return (AmmunitionNow >= AmmunitionMax); } }

    /// <summary>
    /// 回復ありの計算をしたアクションポイントを取得する
    /// </summary>
    public int AmmunitionPointWithRecovery
    {
        get
        {
            // Whole recovery steps elapsed since AmmunitionHealingDate; integer division drops the
            // partial step. Example: 1200 units elapsed gives 2, so 3 of 10 reads as 5, while 9 of
            // 10 is capped at 10.
            int actionPointHealingNum = (int)(ZALDENEXNetManager.SharedInstance.ServerTime - AmmunitionHealingDate) / 540;
            if (AmmunitionNow <= AmmunitionMax) {
                return Mathf.Clamp(AmmunitionNow + actionPointHealingNum, 0, AmmunitionMax);
            }
            else {
                // Above the maximum no recovery is added; the stored value is only clamped to
                // 0..999.
                return Mathf.Clamp(AmmunitionNow, 0, 999);
            }
        }
    }

    /// <summary>
    /// 弾薬がMaxになる日時
    /// </summary>
    public ulong AmmunitionFullRecoveryTimeOfActionPoint
    {
        get {
            // Example: max 10 and now 7 put full recovery at AmmunitionHealingDate + 3 * 540, that
            // is +1620; when exactly full it is AmmunitionHealingDate itself.
            ulong time = (ulong)((AmmunitionMax - AmmunitionNow) * 540);
            return AmmunitionHealingDate + time;
        }
    }

    /// <summary>
    /// 経過時間で回復した分だけ回復基準日時を進める
    /// </summary>
    public void AmmunitionHealingActionTime()
    {
        int actionPointHealingNum = (int)(ZALDENEXNetManager.SharedInstance.ServerTime - AmmunitionHealingDate) / 540;
        if (AmmunitionNow < AmmunitionMax) {
            // Recovery must be read before the date moves below; once the date has moved, the
            // elapsed step count would be 0 and the recovered points would be lost.
            AmmunitionNow = AmmunitionPointWithRecovery;
        }
        // Advances by whole steps only, so the partial step stays counted toward the next point;
        // the date moves even when ammunition is already full.
        AmmunitionHealingDate += (ulong)(actionPointHealingNum * 540);
    }

    /// <summary>
    /// 次の回復までの時間(秒)
    /// </summary>
    public float AmmunitionRecoverySec
    {
        get
        {
            ulong fullRecoveryTime = AmmunitionFullRecoveryTimeOfActionPoint;
            ulong currentTime = ZALDENEXNetManager.SharedInstance.ServerTime;
            // Once the full recovery time has passed, nothing is pending.
            if (fullRecoveryTime < currentTime) {
                return 0f;
            }

            // The full time lies a whole number of steps after AmmunitionHealingDate, so the
            // remainder is the time until the next point. Example: 1000 units to full gives 1000 %
            // 540 = 460; an exact multiple gives 0.
            return (int)(fullRecoveryTime - currentTime) % 540;
        }
    }

    // カスタムCustomTokenKey
    public string CumstomTokenKey { get { return m_CustomTokenKey; } }

    /// <summary>
    /// ルーム関連のみインスタンスをもたせる
    /// </summary>
    private MultiPlayRoomInfo m_RoomInfo;
    public MultiPlayRoomInfo RoomInfo { get { return m_RoomInfo; } }

    /// <summary>
    /// 進行状況関連
    /// </summary>
    private MultiPlayHuntInfo m_HuntInfo;
    public MultiPlayHuntInfo HuntInfo { get { return m_HuntInfo; } }

    /// <summary>
    /// プレイデータ(リザルト送信用)
    /// </summary>
    public MultiPlayData PlayData { get; set; }

    /// <summary>
    /// リザルト情報
    /// </summary>
    private MultiPlayResultInfo m_ResultInfo;
    public MultiPlayResultInfo ResultInfo { get { return m_ResultInfo; } }

    // コンストラクタ
    public MultiPlayInfo()
    {
    }

    /// <summary>
    /// Reset must run before ReCreate: Reset nulls the sub-objects and ReCreate replaces them.
    /// </summary>
    public void Init()
    {
        Reset();
        ReCreate();
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    public void Reset()
    {
        // Clears the existing list before dropping it, so holders of the old reference see it
        // empty.
        if (m_OperationInfo != null) { m_OperationInfo.Clear(); }
        m_OperationInfo = null;

        AmmunitionNow = 0;
        AmmunitionMax = 0;
        AmmunitionHealingDate = 0;

        m_CustomTokenKey = null;

        // PlayData is a struct: callers must copy it out, call its setters and assign it back, or
        // the change is lost on a temporary copy. Here it starts at all zeros.
        PlayData = new MultiPlayData();

        m_RoomInfo = null;

        // Only the hunt info gets Dispose; room and result info are just dropped.
        if (m_HuntInfo != null) {
            m_HuntInfo.Dispose();
            m_HuntInfo = null;
        }

        m_ResultInfo = null;
    }

    /// <summary>
    /// ルーム情報再生成
    /// </summary>
    public void ReCreate()
    {
        // 残留チェックでキャンセルされた場合はnullのままにしておくのでここに
        m_OperationInfo = new List<MultiPlayOperationInfo>();
        m_ResultInfo = new MultiPlayResultInfo();
        m_HuntInfo = new MultiPlayHuntInfo();
        m_RoomInfo = new MultiPlayRoomInfo();
    }

    /// <summary>
    /// 破棄処理
    /// </summary>
    public void Dispose()
    {
        // Leaves the sub-objects null until ReCreate or Init runs again.
        Reset();
    }

    // ROC更新
    public void UpdateFrom(RocMultiplayPlayerSync roc)
    {
        // Overwrites all three ammunition values, so recovery is computed afresh from the server's
        // healing date.
        AmmunitionNow = roc.NowAmmunition;
        AmmunitionMax = roc.MaxAmmunition;
        AmmunitionHealingDate = roc.HealingAmmunitionDate;
    }

    public void UpdateFrom(RocPlayerAmmunition roc)
    {
        AmmunitionNow = roc.NowAmmunition;
        AmmunitionMax = roc.MaxAmmunition;
        AmmunitionHealingDate = roc.HealingAmmunitionDate;
    }

    public void UpdateFrom(RocMultiplayMainmenu roc)
    {
        // Replaces the whole list with one entry per server operation, in server order; an empty
        // server list gives an empty list, not null.
        m_OperationInfo = null;
        m_OperationInfo = new List<MultiPlayOperationInfo>();
        for (int i = 0; i < roc.OperationInfoList.Length; ++i) {
            m_OperationInfo.Add(MultiPlayOperationInfo.Create(roc.OperationInfoList[i]));
        }
    }

    public void UpdateFrom(RocMultiplayStart roc)
    {
        // Reads the operation ID from RoomInfo, so room data must be set before the start response
        // is applied.
        m_HuntInfo.UpdateFrom(m_RoomInfo.OperationID, roc.WaveInfo);
    }

    public void UpdateFrom(RocMultiplayResult roc)
    {
        m_ResultInfo.SetMultiplayResult(roc);
    }


    public void UpdateFrom(RocMultiplayRoomList roc)
    {
        m_RoomInfo.SetRoomList(roc.RoomList);
    }

    public void UpdateFrom(RocMultiplayRoom roc)
    {
        // Keeps the order: store the join-check response first, then run the parameterless
        // Photon-list step.
        m_RoomInfo.SetRoomJoinCheck(roc);
        m_RoomInfo.SetPhotonListInRoomJoinCheck();
    }

    public void UpdateFrom(RocMultiplayRoomPhotonList roc)
    {
        m_RoomInfo.SetRoomPhotonList(roc.PhotonList);
    }

    public void UpdateFrom(RocMultiplayRoomPhoton roc)
    {
        m_RoomInfo.SetRoomMasterPhotonList(roc);
    }

    public void UpdateFrom(RocMultiplayTokenGenerate roc)
    {
        // The token arrives as Base64-encoded UTF-8 and is stored decoded.
        m_CustomTokenKey = ZALDENEXNetAPI.UTF8Base64ToString(roc.Token);
    }

    ////////////////////////////////////////////////////////////////////////////////////

    public enum EMultiPacketRewardType
    {
        eLeaderMain,       // リーダーのみクリア 
        eLeaderComplete,   // リーダー＋メンバーの中
        eAllComplete,      // 全員クリア
        eFirstClear,       // 初回クリア

        eDrop,

        /// <summary>
        /// The aliases below are assigned explicitly, so eEnd keeps the value 5, the count of the
        /// entries before it.
        /// </summary>
        eEnd,

        // Names of the result window's groups (host basic, host success, all success, drop).
        Prev = eLeaderMain,
        Complete = eLeaderComplete,
        Mutual = eAllComplete,
        Drop = eDrop,
    }

    ////////////////////////////////////////////////////////////////////////////////////

    //マルチプレイ結果送信データ
    public struct MultiPlayData
    {
        /// <summary>
        /// A clear time of 300 seconds or more counts as not cleared.
        /// </summary>
        private const float MAX_TIME = 300.0f;

        private int _LeaderPlayerID;    
        private int _OperationID;       // 作戦ID
        private int _ClearTime;         // クリアタイム(ミリ秒)
        private int _HitCount;          // 命中数
        private int _MissCount;         // ミス数
        private int _HeadShotCount;     // ヘッドショット数
        private int[] _PlayerIdList;    // リーダーと一緒に戦ったメンバーのPlayerID

        private int _WaveIndex;

        public int LeaderPlayerID { get { return _LeaderPlayerID; } }
        public int OperationID { get { return _OperationID; } }
        public int ClearTimeDecimal { get { return _ClearTime; } }
        /// <summary>
        /// Milliseconds to seconds: 83500 becomes 83.5.
        /// </summary>
        public float ClearTime { get { return _ClearTime / 1000.0f; } }
        /// <summary>
        /// Example: 299999 ms is a clear, 300000 ms is not.
        /// </summary>
        public bool IsClear { get { return (_ClearTime < (MAX_TIME * 1000.0f)); } }
        public int ShootCount { get { return (_HitCount + _MissCount); } }
        public int HitCount { get { return _HitCount; } }
        /// <summary>
        /// Percentage of shots that hit: 30 hits and 10 misses give 75. With no shots it divides 0
        /// by 0 in float and gives NaN.
        /// </summary>
        public float HitRate { get { return (((float)_HitCount / (float)ShootCount) * 100.0f); } }
        public int HeadShotCount { get { return _HeadShotCount; } }
        public int[] PlayerIdList { get { return _PlayerIdList; } }
        public int WaveIndex { get { return _WaveIndex; } }

        public void SetID(int leaderPlayerID, int operationID)
        {
            _LeaderPlayerID = leaderPlayerID;
            _OperationID = operationID;
        }

        /// <summary>
        /// Stores the wave reached together with the clear time in milliseconds.
        /// </summary>
        public void SetClearTime(int waveIndex, int clearTime)
        {
            _WaveIndex = waveIndex;
            _ClearTime = clearTime;
        }

        public void SetPlayerList(int[] lastPlayerIdList)
        {
            // Copies element by element, so later changes to the caller's array do not reach this
            // list.
            _PlayerIdList = new int[lastPlayerIdList.Length];
            for (int i = 0; i < lastPlayerIdList.Length; i++) {
                _PlayerIdList[i] = lastPlayerIdList[i];
            }
        }

        /// <summary>
        /// Adds to the running totals instead of replacing them, so each call contributes its
        /// counts; the totals reset only with a new MultiPlayData.
        /// </summary>
        public void SetHitCount(int hitCount, int missCount, int headShotCount)
        {
            _HitCount += hitCount;
            _MissCount += missCount;
            _HeadShotCount += headShotCount;
        }

        public void Dump()
        {
        }
    }
}
