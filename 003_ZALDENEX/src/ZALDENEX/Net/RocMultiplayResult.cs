/*
 * Parses a multiplayer result reply, which arrives as nested positional object arrays, into three
 * classes. RocMultiplayResult holds the top-level fields and builds arrays of
 * RocMultiplayResultReward and RocMultiplayResultPlayer by passing sub-arrays to
 * MsgPackHelper.ParseArrayList. Each class keeps its int fields in private backing fields that
 * hold the value XORed with XOR_BIT32. Properties XOR the stored bits again on read, so a read
 * returns what was written. Parse reads fixed indexes and assigns through the setters, so parsed
 * values are masked too, and the properties only hold real data after Parse has run.
 */
using System;
using MessagePack;

namespace ZALDENEX.Net
{
    /// <summary>
    /// マルチプレイリザルト.
    /// </summary>
    public class RocMultiplayResult : IMsgPack
    {
        /// <summary>
        /// Every class in this file declares its own copy of these masks, and its int fields use
        /// XOR_BIT32. XOR_BIT32 is below int.MaxValue, so the (int) cast in each accessor keeps its
        /// bits without overflow.
        /// </summary>
        protected const byte   XOR_BIT8 = 125;
        protected const ushort XOR_BIT16 = 32125;
        protected const uint   XOR_BIT32 = 2105376125;
        protected const ulong  XOR_BIT64 = 9042521604759584125;

        /// <summary>
        /// This field holds ClassCode XORed with XOR_BIT32, never the plain value. A new instance
        /// starts with 0 here, so the getter returns the mask itself rather than 0 until the setter
        /// or Parse runs. The same holds for every masked field in this file.
        /// </summary>
        private int _ClassCode;   //< クラスコード
        /// <summary>
        /// クラスコードを取得・設定.
        /// </summary>
        public int ClassCode
        {
            // The getter XORs with the same mask the setter used. Since (v ^ m) ^ m equals v for
            // any v, a value set as 7 reads back as 7. Every masked property below uses the same
            // pair of steps, so changing the mask in only one accessor would corrupt the value.
            get { return _ClassCode ^ (int)XOR_BIT32; }
            set { _ClassCode = value ^ (int)XOR_BIT32; }
        }

        private int _ClearTimeRecordFlg;           //< クリアしたのが最短時間記録かどうか
        /// <summary>
        /// クリアしたのが最短時間記録かどうかを取得・設定.
        /// @note クリア時間を表示する際にハイスコア枠表示出すため
        /// </summary>
        public int ClearTimeRecordFlg
        {
            // Parse fills this from obj[1]. Nothing limits it to 0 or 1; any int that converts is
            // stored.
            get { return _ClearTimeRecordFlg ^ (int)XOR_BIT32; }
            set { _ClearTimeRecordFlg = value ^ (int)XOR_BIT32; }
        }

        /// <summary>
        /// マルチプレイ報酬リストを取得・設定.
        /// </summary>
        public RocMultiplayResultReward[] MultiplayResultRewardList { get; protected set; }

        /// <summary>
        /// マルチプレイプレイヤーリストを取得・設定.
        /// </summary>
        public RocMultiplayResultPlayer[] MultiplayResultPlayerList { get; protected set; }

        /// <summary>
        /// The value is stored as delivered and never compared with the length of
        /// MultiplayResultPlayerList.
        /// </summary>
        private int _MultiplayResultFriendLimitCnt;          //< フレンド上限がある場合、Myチーム内でフレンド枠が空いている人数.
        /// <summary>
        /// フレンド上限がある場合、Myチーム内でフレンド枠が空いている人数を取得・設定.
        /// </summary>
        public int MultiplayResultFriendLimitCnt
        {
            get { return _MultiplayResultFriendLimitCnt ^ (int)XOR_BIT32; }
            set { _MultiplayResultFriendLimitCnt = value ^ (int)XOR_BIT32; }
        }

        private int _MultiplayResultFirstClearFlg;          //< 初クリアフラグ（1：初クリア）.
        /// <summary>
        /// 初クリアフラグ（1：初クリア）を取得・設定.
        /// </summary>
        public int MultiplayResultFirstClearFlg
        {
            get { return _MultiplayResultFirstClearFlg ^ (int)XOR_BIT32; }
            set { _MultiplayResultFirstClearFlg = value ^ (int)XOR_BIT32; }
        }

        /// <summary>
        /// オブジェクトを解析して格納.
        /// </summary>
        /// <param name="obj"> 解析したオブジェクト </param>
        public void Parse(object[] obj)
        {
            // Parse reads elements by position: indexes 0 to 5 must follow the server's array
            // order, and nothing checks their names or types. An array shorter than six elements
            // throws IndexOutOfRangeException partway through, and the properties assigned before
            // that keep their new values. Convert.ToInt32 turns a null element into 0 and throws
            // OverflowException for numbers outside the int range.
            ClassCode = Convert.ToInt32(obj[0]);

            ClearTimeRecordFlg = Convert.ToInt32(obj[1]);

            // The as cast yields null instead of throwing when obj[2] is not an object array, so
            // what happens with a malformed element is decided by MsgPackHelper.ParseArrayList.
            // The array it returns is stored as-is, without masking.
            MultiplayResultRewardList = MsgPackHelper.ParseArrayList<RocMultiplayResultReward>(obj[2] as object[]);

            // This uses the same pattern as the reward list, reading index 3 and typing the
            // entries as RocMultiplayResultPlayer.
            MultiplayResultPlayerList = MsgPackHelper.ParseArrayList<RocMultiplayResultPlayer>(obj[3] as object[]);

            // Indexes 4 and 5 come after both nested lists, so inserting another field earlier in
            // the array would shift these positions.
            MultiplayResultFriendLimitCnt = Convert.ToInt32(obj[4]);

            MultiplayResultFirstClearFlg = Convert.ToInt32(obj[5]);
        }
    }

    /// <summary>
    /// マルチプレイリザルトプレイヤークラス.
    /// </summary>
    public class RocMultiplayResultPlayer : IMsgPack
    {
        /// <summary>
        /// This class has its own copy of the masks and applies XOR_BIT32 to each of its ints, so
        /// the getters undo the setters.
        /// </summary>
        protected const byte   XOR_BIT8 = 125;
        protected const ushort XOR_BIT16 = 32125;
        protected const uint   XOR_BIT32 = 2105376125;
        protected const ulong  XOR_BIT64 = 9042521604759584125;

        private int _ClassCode;   //< クラスコード
        /// <summary>
        /// クラスコードを取得・設定.
        /// </summary>
        public int ClassCode
        {
            // A getter read before Parse returns the mask rather than 0, because the backing field
            // starts at 0.
            get { return _ClassCode ^ (int)XOR_BIT32; }
            set { _ClassCode = value ^ (int)XOR_BIT32; }
        }

        private int _PlayerId;            //< プレイヤーID
        /// <summary>
        /// プレイヤーIDを取得・設定.
        /// </summary>
        public int PlayerId
        {
            get { return _PlayerId ^ (int)XOR_BIT32; }
            set { _PlayerId = value ^ (int)XOR_BIT32; }
        }

        private int _IconId;           //< アイコンクラスコード
        /// <summary>
        /// アイコンクラスコードを取得・設定.
        /// </summary>
        public int IconId
        {
            get { return _IconId ^ (int)XOR_BIT32; }
            set { _IconId = value ^ (int)XOR_BIT32; }
        }

        /// <summary>
        /// プレイヤーネームを取得・設定.
        /// </summary>
        public string PlayerName { get; protected set; }

        private int _PlayerLevel;         //< レベル
        /// <summary>
        /// レベルを取得・設定
        /// </summary>
        public int PlayerLevel
        {
            get { return _PlayerLevel ^ (int)XOR_BIT32; }
            set { _PlayerLevel = value ^ (int)XOR_BIT32; }
        }

        private int _FriendState;         //< フレンド状態
        /// <summary>
        /// フレンド状態を取得・設定
        /// 0：フレンドじゃない
        /// 1：リクエスト中
        /// 2：承認通知中
        /// 3：フレンド
        /// </summary>
        public int FriendState
        {
            get { return _FriendState ^ (int)XOR_BIT32; }
            set { _FriendState = value ^ (int)XOR_BIT32; }
        }

        private int _FriendLimitFlg;         //< フレンド上限フラグ
        /// <summary>
        /// フレンド上限フラグを取得・設定
        ///  0：上限にはかかっていない
        ///  1：フレンド上限にかかっている。呼び出すクライアント側で自チーム・敵チーム問わず、フレンド上限にかかっていたらフレンド申請させない
        /// </summary>
        public int FriendLimitFlg
        {
            get { return _FriendLimitFlg ^ (int)XOR_BIT32; }
            set { _FriendLimitFlg = value ^ (int)XOR_BIT32; }
        }

        private int _OnetimeMatchFlg;         //< 直近のマッチングでの出来事
        /// <summary>
        /// 直近のマッチングでの出来事を取得・設定
        /// ボーナス付与の抽選に成功したか、通常付与に成功したら、クライアント側でメッセージを出すフラグ
        /// 0：失敗　1：成功
        /// </summary>
        public int OnetimeMatchFlg
        {
            get { return _OnetimeMatchFlg ^ (int)XOR_BIT32; }
            set { _OnetimeMatchFlg = value ^ (int)XOR_BIT32; }
        }

        private int _OnetimeMatchBonus;         //< 直近のマッチング結果からの報酬権利付与 0:未獲得 1:獲得
        /// <summary>
        /// 直近のマッチング結果からの報酬権利付与 0:未獲得 1:獲得を取得・設定
        /// </summary>
        public int OnetimeMatchBonus
        {
            get { return _OnetimeMatchBonus ^ (int)XOR_BIT32; }
            set { _OnetimeMatchBonus = value ^ (int)XOR_BIT32; }
        }

        private int _IsColosseumLegend;         // コロシアムレジェンドフラグ
        /// <summary>
        /// コロシアムレジェンドフラグを取得・設定
        /// </summary>
        public int IsColosseumLegend
        {
            get { return _IsColosseumLegend ^ (int)XOR_BIT32; }
            set { _IsColosseumLegend = value ^ (int)XOR_BIT32; }
        }

        /// <summary>
        /// オブジェクトを解析して格納.
        /// </summary>
        /// <param name="obj"> 解析したオブジェクト </param>
        public void Parse(object[] obj)
        {
            // A player entry has ten elements: index 3 is the name as raw bytes, and all the
            // others are integers read with Convert.ToInt32.
            ClassCode = Convert.ToInt32(obj[0]);

            PlayerId = Convert.ToInt32(obj[1]);
            
            IconId = Convert.ToInt32(obj[2]);

            // The name is decoded from UTF-8 bytes and is not masked, unlike the ints. If obj[3]
            // is not a byte[], the as cast gives null and Encoding.GetString throws
            // ArgumentNullException, so Parse stops with only ClassCode, PlayerId and IconId set.
            PlayerName = System.Text.Encoding.UTF8.GetString(obj[3] as byte[]);

            PlayerLevel = Convert.ToInt32(obj[4]);

            FriendState = Convert.ToInt32(obj[5]);

            FriendLimitFlg = Convert.ToInt32(obj[6]);

            OnetimeMatchFlg = Convert.ToInt32(obj[7]);

            OnetimeMatchBonus = Convert.ToInt32(obj[8]);

            // This is the last element read, so a nine-element array fails here with the other
            // nine properties already set.
            IsColosseumLegend = Convert.ToInt32(obj[9]);
        }
    }

    /// <summary>
    /// マルチプレイヤー報酬クラス.
    /// </summary>
    public class RocMultiplayResultReward : IMsgPack
    {
        /// <summary>
        /// The reward class repeats the same masks and uses XOR_BIT32 for all seven of its int
        /// fields.
        /// </summary>
        protected const byte   XOR_BIT8 = 125;
        protected const ushort XOR_BIT16 = 32125;
        protected const uint   XOR_BIT32 = 2105376125;
        protected const ulong  XOR_BIT64 = 9042521604759584125;

        private int _ClassCode;   //< クラスコード
        /// <summary>
        /// クラスコードを取得・設定.
        /// </summary>
        public int ClassCode
        {
            get { return _ClassCode ^ (int)XOR_BIT32; }
            set { _ClassCode = value ^ (int)XOR_BIT32; }
        }

        private int _RewardType;         //< 報酬タイプ
        /// <summary>
        /// 報酬タイプを取得・設定
        /// </summary>
        public int RewardType
        {
            get { return _RewardType ^ (int)XOR_BIT32; }
            set { _RewardType = value ^ (int)XOR_BIT32; }
        }

        private int _RewardIndex;         //< 報酬マスターindex
        /// <summary>
        /// 報酬マスターindexを取得・設定
        /// </summary>
        public int RewardIndex
        {
            get { return _RewardIndex ^ (int)XOR_BIT32; }
            set { _RewardIndex = value ^ (int)XOR_BIT32; }
        }

        private int _Rarity;         //< レアリティ
        /// <summary>
        /// レアリティを取得・設定
        /// </summary>
        public int Rarity
        {
            get { return _Rarity ^ (int)XOR_BIT32; }
            set { _Rarity = value ^ (int)XOR_BIT32; }
        }

        private int _Type;         //< タイプ
        /// <summary>
        /// タイプを取得・設定
        /// </summary>
        public int Type
        {
            get { return _Type ^ (int)XOR_BIT32; }
            set { _Type = value ^ (int)XOR_BIT32; }
        }

        private int _TemplateId;         //< テンプレートID
        /// <summary>
        /// テンプレートIDを取得・設定
        /// </summary>
        public int TemplateId
        {
            get { return _TemplateId ^ (int)XOR_BIT32; }
            set { _TemplateId = value ^ (int)XOR_BIT32; }
        }

        private int _Value;         //< 報酬数
        /// <summary>
        /// 報酬数を取得・設定
        /// </summary>
        public int Value
        {
            get { return _Value ^ (int)XOR_BIT32; }
            set { _Value = value ^ (int)XOR_BIT32; }
        }

        /// <summary>
        /// オブジェクトを解析して格納.
        /// </summary>
        /// <param name="obj"> 解析したオブジェクト </param>
        public void Parse(object[] obj)
        {
            // A reward entry is seven integers in a fixed order, from ClassCode at index 0 to
            // Value at index 6. A null element converts to 0 instead of throwing.
            ClassCode = Convert.ToInt32(obj[0]);

            RewardType = Convert.ToInt32(obj[1]);

            RewardIndex = Convert.ToInt32(obj[2]);

            Rarity = Convert.ToInt32(obj[3]);

            Type = Convert.ToInt32(obj[4]);

            TemplateId = Convert.ToInt32(obj[5]);

            // Value is read last, from index 6, so the array needs at least seven elements.
            Value = Convert.ToInt32(obj[6]);
        }
    }
}
