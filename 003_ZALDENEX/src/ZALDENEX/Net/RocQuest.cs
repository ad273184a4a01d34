/*
 * Holds one quest's state as received: template id, two times, progress state, lock flag, two
 * counts, eight event counters, eight enemy counters, and open and close times. Each int is stored
 * XORed with 0x7D7D7D7D and each ulong with 0x7D7D7D7D7D7D7D7D, while the Hunt and Mission arrays
 * are kept unmasked. Parse fills every field from a MessagePack array by E_QUEST positions, going
 * through the setters so the masking applies. SetRocQuestWithoutProgress later merges another
 * RocQuest into this one. It copies only some fields and leaves State alone once it has reached
 * DONEALL, so the result depends on what Parse or an earlier merge left here.
 */
using System;

namespace ZALDENEX.Net
{
    /// <summary>
    /// クエスト状態
    /// </summary>
    public class RocQuest: IMsgPack
    {
        /// <summary>
        /// 1バイト数値読み書き時のXORパターン
        /// </summary>
        protected const byte XOR_BIT8 = 0x7D;

        /// <summary>
        /// 2バイト数値読み書き時のXORパターン
        /// </summary>
        protected const ushort XOR_BIT16 = 0x7D7D;

        /// <summary>
        /// 4バイト数値読み書き時のXORパターン
        /// </summary>
        protected const uint XOR_BIT32 = 0x7D7D7D7D;

        /// <summary>
        /// 8バイト数値読み書き時のXORパターン
        /// </summary>
        protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;

        /// <summary>
        /// RocQuestクラスコード
        /// </summary>
        private int _ClassCode;

        /// <summary>
        /// クエストのマスタicc_quest_template_pkey
        /// </summary>
        private int _QuestTemplateId;

        /// <summary>
        /// バナー出現時刻
        /// </summary>
        private ulong _StartDate;

        /// <summary>
        /// 最速クリアタイム(ミリ秒)
        /// </summary>
        private ulong _LeastTime;

        /// <summary>
        /// クエスト進行状態
        /// </summary>
        private int _State;

        /// <summary>
        /// 解禁されているかどうか
        /// </summary>
        private int _LevelLocked;

        /// <summary>
        /// Ｓ+のクリア回数
        /// </summary>
        private int _ClearCount;

        /// <summary>
        /// 見た目は完了 ｓ～Ｓ，達成した回数
        /// </summary>
        private int _ArchiveCount;

        /// <summary>
        /// イベントID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        private int _ClearEventCount0;

        /// <summary>
        /// イベントID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        private int _ClearEventCount1;

        /// <summary>
        /// イベントID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        private int _ClearEventCount2;

        /// <summary>
        /// イベントID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        private int _ClearEventCount3;

        /// <summary>
        /// イベントID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        private int _ClearEventCount4;

        /// <summary>
        /// イベントID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        private int _ClearEventCount5;

        /// <summary>
        /// イベントID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        private int _ClearEventCount6;

        /// <summary>
        /// イベントID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        private int _ClearEventCount7;

        /// <summary>
        /// 敵ID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        private int _ClearEnemyCount0;

        /// <summary>
        /// 敵ID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        private int _ClearEnemyCount1;

        /// <summary>
        /// 敵ID指定、攻撃時回避時カウントイベント用、個別カウント0～7
        /// </summary>
        private int _ClearEnemyCount2;

        /// <summary>
        /// 敵ID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        private int _ClearEnemyCount3;

        /// <summary>
        /// 敵ID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        private int _ClearEnemyCount4;

        /// <summary>
        /// 敵ID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        private int _ClearEnemyCount5;

        /// <summary>
        /// 敵ID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        private int _ClearEnemyCount6;

        /// <summary>
        /// 敵ID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        private int _ClearEnemyCount7;

        /// <summary>
        /// 公開状態を切り替える日時
        /// </summary>
        private ulong _DatetimeOpen;

        /// <summary>
        /// 非公開状態を切り替える日時
        /// </summary>
        private ulong _DatetimeClose;

        /// <summary>
        /// クエスト状態
        /// </summary>
        public RocQuest()
        {
        }

        //-------------------------------------------------------
        // Get/Set アクセッサ
        //-------------------------------------------------------
        /// <summary>
        /// クラスコード
        /// </summary>
        /// 説明：クラスの競合をチェックするためのID
        public int ClassCode
        {
            // Each accessor pair below uses this scheme: the setter stores value ^ pattern and the
            // getter XORs again. For example, State = 2 stores 0x7D7D7D7F and reads back 2.
            get { return this._ClassCode ^ (int)0x7D7D7D7D; }
            set { this._ClassCode = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// クエストのマスタicc_quest_template_pkey
        /// </summary>
        public int QuestTemplateId
        {
            // A new RocQuest has every backing field at 0, so this reads 0x7D7D7D7D (2105376125)
            // until Parse or a merge sets it. A test for 0 on a fresh object will not match.
            get { return this._QuestTemplateId ^ (int)0x7D7D7D7D; }
            set { this._QuestTemplateId = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// バナー出現時刻
        /// </summary>
        public ulong StartDate
        {
            // The ulong pattern flips bits in all eight bytes; e.g. a stored 0 reads as
            // 0x7D7D7D7D7D7D7D7D.
            get { return this._StartDate ^ (ulong)0x7D7D7D7D7D7D7D7D; }
            set { this._StartDate = value ^ (ulong)0x7D7D7D7D7D7D7D7D; }
        }

        /// <summary>
        /// 最速クリアタイム(ミリ秒)
        /// </summary>
        public ulong LeastTime
        {
            // The merge copies this outright, so the incoming value replaces the current one even
            // when it is larger; the smaller of the two is not kept.
            get { return this._LeastTime ^ (ulong)0x7D7D7D7D7D7D7D7D; }
            set { this._LeastTime = value ^ (ulong)0x7D7D7D7D7D7D7D7D; }
        }

        /// <summary>
        /// クエスト進行状態
        /// </summary>
        public int State
        {
            // This is the only field the merge guards: once it reads E_QUEST_STATE.DONEALL,
            // SetRocQuestWithoutProgress leaves it unchanged. Parse, by contrast, always
            // overwrites it.
            get { return this._State ^ (int)0x7D7D7D7D; }
            set { this._State = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// 解禁されているかどうか
        /// </summary>
        public int LevelLocked
        {
            // Held as an int, and the merge copies it without any check.
            get { return this._LevelLocked ^ (int)0x7D7D7D7D; }
            set { this._LevelLocked = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// プレイヤーの狩猟達成状況
        /// </summary>
        public RocHuntQuest[] Hunt { get ; protected set; }

        /// <summary>
        /// プレイヤーの任務達成状況
        /// </summary>
        public RocMission[] Mission { get ; protected set; }

        /// <summary>
        /// Ｓ+のクリア回数
        /// </summary>
        public int ClearCount
        {
            // The merge overwrites this with the incoming count, even if the incoming value is
            // lower.
            get { return this._ClearCount ^ (int)0x7D7D7D7D; }
            set { this._ClearCount = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// 見た目は完了 ｓ～Ｓ，達成した回数
        /// </summary>
        public int ArchiveCount
        {
            // The merge also replaces this count wholesale, with no comparison.
            get { return this._ArchiveCount ^ (int)0x7D7D7D7D; }
            set { this._ArchiveCount = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// イベントID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        public int ClearEventCount0
        {
            // From here on, the sixteen event and enemy counters are filled only by Parse.
            // SetRocQuestWithoutProgress never touches them, so after a merge they still hold what
            // was last parsed into this object.
            get { return this._ClearEventCount0 ^ (int)0x7D7D7D7D; }
            set { this._ClearEventCount0 = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// イベントID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        public int ClearEventCount1
        {
            get { return this._ClearEventCount1 ^ (int)0x7D7D7D7D; }
            set { this._ClearEventCount1 = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// イベントID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        public int ClearEventCount2
        {
            get { return this._ClearEventCount2 ^ (int)0x7D7D7D7D; }
            set { this._ClearEventCount2 = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// イベントID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        public int ClearEventCount3
        {
            get { return this._ClearEventCount3 ^ (int)0x7D7D7D7D; }
            set { this._ClearEventCount3 = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// イベントID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        public int ClearEventCount4
        {
            get { return this._ClearEventCount4 ^ (int)0x7D7D7D7D; }
            set { this._ClearEventCount4 = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// イベントID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        public int ClearEventCount5
        {
            get { return this._ClearEventCount5 ^ (int)0x7D7D7D7D; }
            set { this._ClearEventCount5 = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// イベントID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        public int ClearEventCount6
        {
            get { return this._ClearEventCount6 ^ (int)0x7D7D7D7D; }
            set { this._ClearEventCount6 = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// イベントID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        public int ClearEventCount7
        {
            get { return this._ClearEventCount7 ^ (int)0x7D7D7D7D; }
            set { this._ClearEventCount7 = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// 敵ID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        public int ClearEnemyCount0
        {
            // The enemy counters use the same int mask as the event counters, so a parsed 0 is
            // stored as 0x7D7D7D7D.
            get { return this._ClearEnemyCount0 ^ (int)0x7D7D7D7D; }
            set { this._ClearEnemyCount0 = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// 敵ID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        public int ClearEnemyCount1
        {
            get { return this._ClearEnemyCount1 ^ (int)0x7D7D7D7D; }
            set { this._ClearEnemyCount1 = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// 敵ID指定、攻撃時回避時カウントイベント用、個別カウント0～7
        /// </summary>
        public int ClearEnemyCount2
        {
            get { return this._ClearEnemyCount2 ^ (int)0x7D7D7D7D; }
            set { this._ClearEnemyCount2 = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// 敵ID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        public int ClearEnemyCount3
        {
            get { return this._ClearEnemyCount3 ^ (int)0x7D7D7D7D; }
            set { this._ClearEnemyCount3 = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// 敵ID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        public int ClearEnemyCount4
        {
            get { return this._ClearEnemyCount4 ^ (int)0x7D7D7D7D; }
            set { this._ClearEnemyCount4 = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// 敵ID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        public int ClearEnemyCount5
        {
            get { return this._ClearEnemyCount5 ^ (int)0x7D7D7D7D; }
            set { this._ClearEnemyCount5 = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// 敵ID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        public int ClearEnemyCount6
        {
            get { return this._ClearEnemyCount6 ^ (int)0x7D7D7D7D; }
            set { this._ClearEnemyCount6 = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// 敵ID指定、攻撃時回避時カウントイベント用、イベント個別回数
        /// </summary>
        public int ClearEnemyCount7
        {
            get { return this._ClearEnemyCount7 ^ (int)0x7D7D7D7D; }
            set { this._ClearEnemyCount7 = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// 公開状態を切り替える日時
        /// </summary>
        public ulong DatetimeOpen
        {
            // The open and close times are likewise set only by Parse, and they survive a merge
            // unchanged.
            get { return this._DatetimeOpen ^ (ulong)0x7D7D7D7D7D7D7D7D; }
            set { this._DatetimeOpen = value ^ (ulong)0x7D7D7D7D7D7D7D7D; }
        }

        /// <summary>
        /// 非公開状態を切り替える日時
        /// </summary>
        public ulong DatetimeClose
        {
            get { return this._DatetimeClose ^ (ulong)0x7D7D7D7D7D7D7D7D; }
            set { this._DatetimeClose = value ^ (ulong)0x7D7D7D7D7D7D7D7D; }
        }

        //-------------------------------------------------------
        // メッセージパック処理
        //-------------------------------------------------------
        /// <summary>
        /// パース
        /// </summary>
        /// <param name="obj">渡されたオブジェクト</param>
        public void Parse(object[] obj)
        {
            // Slots are read by E_QUEST position, and each assignment goes through a setter, so
            // the value is masked as it is stored.
            ClassCode = Convert.ToInt32(obj[(int)E_QUEST.CLASSCODE_________]);
            // as object is a no-op. A nil slot converts to 0, stored as 0x7D7D7D7D, and a value
            // outside int range throws OverflowException.
            QuestTemplateId = Convert.ToInt32(obj[(int)E_QUEST.QUESTTEMPLATEID_____] as object);
            // Convert.ToUInt64 throws OverflowException on a negative unpacked value.
            StartDate = Convert.ToUInt64(obj[(int)E_QUEST.STARTDATE__________] as object);
            LeastTime = Convert.ToUInt64(obj[(int)E_QUEST.LEASTTIME__________] as object);
            State = Convert.ToInt32(obj[(int)E_QUEST.STATE________________] as object);
            LevelLocked = Convert.ToInt32(obj[(int)E_QUEST.LEVELLOCKED_______] as object);
            // MsgPackHelper builds Hunt and Mission from nested arrays, and they are kept
            // unmasked. as object[] hands null to the helper when the slot is not an array.
            Hunt = MsgPackHelper.ParseArrayList<RocHuntQuest>(obj[(int)E_QUEST.HUNT_______________] as object[]);
            Mission = MsgPackHelper.ParseArrayList<RocMission>(obj[(int)E_QUEST.MISSION____________] as object[]);
            ClearCount = Convert.ToInt32(obj[(int)E_QUEST.CLEARCOUNT________] as object);
            ArchiveCount = Convert.ToInt32(obj[(int)E_QUEST.ARCHIVECOUNT______] as object);
            // The counters are read in index order 0 to 7, each from its own slot; none is derived
            // from another.
            ClearEventCount0 = Convert.ToInt32(obj[(int)E_QUEST.CLEAREVENTCOUNT0__] as object);
            ClearEventCount1 = Convert.ToInt32(obj[(int)E_QUEST.CLEAREVENTCOUNT1__] as object);
            ClearEventCount2 = Convert.ToInt32(obj[(int)E_QUEST.CLEAREVENTCOUNT2__] as object);
            ClearEventCount3 = Convert.ToInt32(obj[(int)E_QUEST.CLEAREVENTCOUNT3__] as object);
            ClearEventCount4 = Convert.ToInt32(obj[(int)E_QUEST.CLEAREVENTCOUNT4__] as object);
            ClearEventCount5 = Convert.ToInt32(obj[(int)E_QUEST.CLEAREVENTCOUNT5__] as object);
            ClearEventCount6 = Convert.ToInt32(obj[(int)E_QUEST.CLEAREVENTCOUNT6__] as object);
            ClearEventCount7 = Convert.ToInt32(obj[(int)E_QUEST.CLEAREVENTCOUNT7__] as object);
            ClearEnemyCount0 = Convert.ToInt32(obj[(int)E_QUEST.CLEARENEMYCOUNT0__] as object);
            ClearEnemyCount1 = Convert.ToInt32(obj[(int)E_QUEST.CLEARENEMYCOUNT1__] as object);
            ClearEnemyCount2 = Convert.ToInt32(obj[(int)E_QUEST.CLEARENEMYCOUNT2__] as object);
            ClearEnemyCount3 = Convert.ToInt32(obj[(int)E_QUEST.CLEARENEMYCOUNT3__] as object);
            ClearEnemyCount4 = Convert.ToInt32(obj[(int)E_QUEST.CLEARENEMYCOUNT4__] as object);
            ClearEnemyCount5 = Convert.ToInt32(obj[(int)E_QUEST.CLEARENEMYCOUNT5__] as object);
            ClearEnemyCount6 = Convert.ToInt32(obj[(int)E_QUEST.CLEARENEMYCOUNT6__] as object);
            ClearEnemyCount7 = Convert.ToInt32(obj[(int)E_QUEST.CLEARENEMYCOUNT7__] as object);
            DatetimeOpen = Convert.ToUInt64(obj[(int)E_QUEST.DATETIMEOPEN______] as object);
            // If a conversion throws partway, the fields before it already hold new values and the
            // rest keep their old ones, which leaves the object mixed.
            DatetimeClose = Convert.ToUInt64(obj[(int)E_QUEST.DATETIMECLOSE_____] as object);
        }

        /// <summary>
        /// Merges inputRQ into this quest. It copies class code, template id, start time, least
        /// time, lock flag, clear count and achieve count. It leaves Hunt, Mission, all counters
        /// and both open and close times as they were, and copies State only while this quest's
        /// State is not DONEALL. A null inputRQ throws NullReferenceException on the first read.
        /// </summary>
        public void SetRocQuestWithoutProgress(RocQuest inputRQ)
        {
            // Each value is unmasked by inputRQ's getter and re-masked by this object's setter
            // with the same pattern, so the stored bits end up equal to inputRQ's.
            ClassCode = inputRQ.ClassCode;
            QuestTemplateId = inputRQ.QuestTemplateId;
            StartDate = inputRQ.StartDate;
            LeastTime = inputRQ.LeastTime;
            LevelLocked = inputRQ.LevelLocked;
            ClearCount = inputRQ.ClearCount;
            ArchiveCount = inputRQ.ArchiveCount;
            // The test reads this object's current State before any change. A quest already at
            // DONEALL therefore stays there even when inputRQ reports a different state.
            if ( State == (int)E_QUEST_STATE.DONEALL)
            {
                //ノータッチ
            }
            else
            {
                // Any other current state takes inputRQ's State as is, including a move back to an
                // earlier state.
                State = inputRQ.State;
            }
        }

    }
}
