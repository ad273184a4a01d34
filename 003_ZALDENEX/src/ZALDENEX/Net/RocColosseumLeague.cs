/*
 * Holds a player's colosseum league standing from a sixteen-slot array. Parse walks slots 0 to 15
 * in order and writes each through its property, which keeps the value XOR-masked in a private
 * field. Fifteen values are Int32 under XOR_BIT32, and LeastChain in slot 14 is the only UInt64,
 * using XOR_BIT64. Win, Lose and Chain hold normal-match counts, while EventWin, EventLose and
 * EventChain hold event-match counts.
 */
using System;


namespace ZALDENEX.Net
{
    /// <summary>
    /// コロシアムリーグ情報
	/// </summary>
    public class RocColosseumLeague : IMsgPack
    {
        #region 変数宣言
        protected const byte XOR_BIT8 = 125;
        protected const ushort XOR_BIT16 = 32125;
        protected const uint XOR_BIT32 = 2105376125;
        protected const ulong XOR_BIT64 = 9042521604759584125;

        /// <summary>
        /// クラスコード
        /// </summary>
        private Int32 _ClassCode;
        /// <summary>
        /// コロシアムテンプレートID
        /// </summary>
        private Int32 _ColosseumTemplateId;
        /// <summary>
        /// リーグ番号
        /// </summary>
        private Int32 _LeagueIndex;
        /// <summary>
        /// 今現在の状態
        /// </summary>
        private Int32 _State;
        /// <summary>
        /// 現在所持しているリーグポイント
        /// </summary>
        private Int32 _Point;
        /// <summary>
        /// 争っているマッチ中のプレイヤーの順位
        /// </summary>
        private Int32 _Rank;
        /// <summary>
        /// リーグ戦期間内での予想順位
        /// </summary>
        private Int32 _InterimRank;
        /// <summary>
        /// マッチでの勝利数     通常
        /// </summary>
        private Int32 _Win;
        /// <summary>
        /// マッチでの敗北数     通常
        /// </summary>
        private Int32 _Lose;
        /// <summary>
        /// マッチでの連勝数     通常
        /// </summary>
        private Int32 _Chain;
        /// <summary>
        /// 最小値
        /// </summary>
        private Int32 _Least;
        /// <summary>
        /// マッチでの勝利数     イベント
        /// </summary>
        private Int32 _EventWin;
        /// <summary>
        /// マッチでの敗北数     イベント
        /// </summary>
        private Int32 _EventLose;
        /// <summary>
        /// マッチでの連勝数     イベント
        /// </summary>
        private Int32 _EventChain;
        /// <summary>
        /// 最小連勝数
        /// </summary>
        private UInt64 _LeastChain;
        /// <summary>
        /// プレイヤー数
        /// </summary>
        private Int32 _PlayerCount;
        #endregion //変数宣言


        #region プロパティ

        /// <summary>
        /// クラスコード
        /// </summary>
        public Int32 ClassCode
        {
            // Each getter here widens int ^ uint to long and casts back. The cast is exact because
            // the mask is below 2^31, so negative values such as a Point of -5 read back as -5.
            get { return (Int32)(_ClassCode ^ XOR_BIT32); }
            set { _ClassCode = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// コロシアムテンプレートID
        /// </summary>
        public Int32 ColosseumTemplateId
        {
            // ColosseumTemplateId and LeagueIndex are stored as sent; nothing here looks them up.
            get { return (Int32)(_ColosseumTemplateId ^ XOR_BIT32); }
            set { _ColosseumTemplateId = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// リーグ番号
        /// </summary>
        public Int32 LeagueIndex
        {
            get { return (Int32)(_LeagueIndex ^ XOR_BIT32); }
            set { _LeagueIndex = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// 今現在の状態
        /// </summary>
        public Int32 State
        {
            // State is copied as sent, and this class attaches no meaning to its values.
            get { return (Int32)(_State ^ XOR_BIT32); }
            set { _State = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// 現在所持しているリーグポイント
        /// </summary>
        public Int32 Point
        {
            get { return (Int32)(_Point ^ XOR_BIT32); }
            set { _Point = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// 争っているマッチ中のプレイヤーの順位
        /// </summary>
        public Int32 Rank
        {
            // Rank and InterimRank are separate slots; neither is computed from Point or from the
            // other.
            get { return (Int32)(_Rank ^ XOR_BIT32); }
            set { _Rank = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// リーグ戦期間内での予想順位
        /// </summary>
        public Int32 InterimRank
        {
            get { return (Int32)(_InterimRank ^ XOR_BIT32); }
            set { _InterimRank = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// マッチでの勝利数     通常
        /// </summary>
        public Int32 Win
        {
            get { return (Int32)(_Win ^ XOR_BIT32); }
            set { _Win = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// マッチでの敗北数     通常
        /// </summary>
        public Int32 Lose
        {
            get { return (Int32)(_Lose ^ XOR_BIT32); }
            set { _Lose = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// マッチでの連勝数     通常
        /// </summary>
        public Int32 Chain
        {
            get { return (Int32)(_Chain ^ XOR_BIT32); }
            set { _Chain = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// 最小値
        /// </summary>
        public Int32 Least
        {
            // Least is Int32 while LeastChain is UInt64, so they take different masks and
            // different Convert calls.
            get { return (Int32)(_Least ^ XOR_BIT32); }
            set { _Least = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// マッチでの勝利数     イベント
        /// </summary>
        public Int32 EventWin
        {
            get { return (Int32)(_EventWin ^ XOR_BIT32); }
            set { _EventWin = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// マッチでの敗北数     イベント
        /// </summary>
        public Int32 EventLose
        {
            get { return (Int32)(_EventLose ^ XOR_BIT32); }
            set { _EventLose = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// マッチでの連勝数     イベント
        /// </summary>
        public Int32 EventChain
        {
            get { return (Int32)(_EventChain ^ XOR_BIT32); }
            set { _EventChain = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// 最小連勝数
        /// </summary>
        public UInt64 LeastChain
        {
            // LeastChain's getter XORs two ulongs, so it round-trips every UInt64 value. Left
            // unset, it reads as 9042521604759584125.
            get { return (UInt64)(_LeastChain ^ XOR_BIT64); }
            set { _LeastChain = (UInt64)value ^ (UInt64)XOR_BIT64; }
        }
        /// <summary>
        /// プレイヤー数
        /// </summary>
        public Int32 PlayerCount
        {
            get { return (Int32)(_PlayerCount ^ XOR_BIT32); }
            set { _PlayerCount = (Int32)value ^ (Int32)XOR_BIT32; }
        }

        #endregion //プロパティ



        #region メソッド

        /// <summary>
        /// パース
        /// </summary>
        public void Parse(object[] obj)
        {
        	// Each line consumes a fixed index, so obj needs at least sixteen elements. Inserting
        	// or reordering a line shifts every later property onto the wrong slot.
        	ClassCode = Convert.ToInt32(obj[0]);
        	ColosseumTemplateId = Convert.ToInt32(obj[1]);
        	LeagueIndex = Convert.ToInt32(obj[2]);
        	State = Convert.ToInt32(obj[3]);
        	// Convert.ToInt32 gives 0 for a null slot and rounds a fractional value to the nearest
        	// even integer, so 3.5 becomes 4.
        	Point = Convert.ToInt32(obj[4]);
        	Rank = Convert.ToInt32(obj[5]);
        	InterimRank = Convert.ToInt32(obj[6]);
        	Win = Convert.ToInt32(obj[7]);
        	Lose = Convert.ToInt32(obj[8]);
        	// Chain and EventChain are read from slots 9 and 13; nothing here ties them to Win or
        	// EventWin.
        	Chain = Convert.ToInt32(obj[9]);
        	Least = Convert.ToInt32(obj[10]);
        	// EventWin, EventLose and EventChain follow Least in slots 11 to 13, separate from the
        	// normal counts in slots 7 to 9.
        	EventWin = Convert.ToInt32(obj[11]);
        	EventLose = Convert.ToInt32(obj[12]);
        	EventChain = Convert.ToInt32(obj[13]);
        	// Slot 14 goes through Convert.ToUInt64, which throws OverflowException on a negative
        	// value. At that point slots 0 to 13 are already stored, and PlayerCount keeps its old
        	// value.
        	LeastChain = Convert.ToUInt64(obj[14]);
        	// PlayerCount, the last slot, is taken as sent and not checked against Rank.
        	PlayerCount = Convert.ToInt32(obj[15]);
        }

        #endregion //メソッド
    }
}
