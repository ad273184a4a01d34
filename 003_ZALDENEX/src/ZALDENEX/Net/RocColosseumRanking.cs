/*
 * Holds one row of the colosseum ranking. Parse reads nine positional slots, decoding slots 4 and
 * 8 from UTF-8 byte arrays into PlayerName and PsnOnlineId and storing the seven Int32 values
 * XOR-masked. The two strings are the only properties kept unmasked. Their setters are protected,
 * so only Parse or a subclass assigns them.
 */
using System;
using System.Text;


namespace ZALDENEX.Net
{
    /// <summary>
    /// コロシアムランキングデータ
	/// </summary>
    public class RocColosseumRanking : IMsgPack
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
        /// リーグ内での順位
        /// </summary>
        private Int32 _Rank;
        /// <summary>
        /// その時点での点数
        /// </summary>
        private Int32 _Point;
        /// <summary>
        /// プレイヤID
        /// </summary>
        private Int32 _PlayerId;
        /// <summary>
        /// プレイヤアイコン
        /// </summary>
        private Int32 _Icon;
        /// <summary>
        /// コロシアム伝説者フラグ
        /// </summary>
        private Int32 _IsColosseumLegend;
        /// <summary>
        /// コロシアムチャットオフ
        /// </summary>
        private Int32 _ChatDisabled;
        #endregion //変数宣言


        #region プロパティ

        /// <summary>
        /// クラスコード
        /// </summary>
        public Int32 ClassCode
        {
            get { return (Int32)(_ClassCode ^ XOR_BIT32); }
            set { _ClassCode = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// リーグ内での順位
        /// </summary>
        public Int32 Rank
        {
            // Rank and Point are separate slots; this class does not sort rows or derive Rank from
            // Point.
            get { return (Int32)(_Rank ^ XOR_BIT32); }
            set { _Rank = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// その時点での点数
        /// </summary>
        public Int32 Point
        {
            get { return (Int32)(_Point ^ XOR_BIT32); }
            set { _Point = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// プレイヤID
        /// </summary>
        public Int32 PlayerId
        {
            // PlayerId is masked like the other Int32 values and is not tied to PlayerName here.
            get { return (Int32)(_PlayerId ^ XOR_BIT32); }
            set { _PlayerId = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// プレイヤ名
        /// </summary>
        public String PlayerName { get; protected set; }
        /// <summary>
        /// プレイヤアイコン
        /// </summary>
        public Int32 Icon
        {
            get { return (Int32)(_Icon ^ XOR_BIT32); }
            set { _Icon = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// コロシアム伝説者フラグ
        /// </summary>
        public Int32 IsColosseumLegend
        {
            // IsColosseumLegend and ChatDisabled are Int32 flags copied as sent; the class does
            // not turn them into booleans.
            get { return (Int32)(_IsColosseumLegend ^ XOR_BIT32); }
            set { _IsColosseumLegend = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// コロシアムチャットオフ
        /// </summary>
        public Int32 ChatDisabled
        {
            get { return (Int32)(_ChatDisabled ^ XOR_BIT32); }
            set { _ChatDisabled = (Int32)value ^ (Int32)XOR_BIT32; }
        }
        /// <summary>
        /// PSNUID
        /// </summary>
        public String PsnOnlineId { get; protected set; }

        #endregion //プロパティ



        #region メソッド

        /// <summary>
        /// パース
        /// </summary>
        public void Parse(object[] obj)
        {
        	// obj needs at least nine elements, with byte arrays at indexes 4 and 8 and numbers
        	// elsewhere.
        	ClassCode = Convert.ToInt32(obj[0]);
        	Rank = Convert.ToInt32(obj[1]);
        	Point = Convert.ToInt32(obj[2]);
        	PlayerId = Convert.ToInt32(obj[3]);
        	// If slot 4 is not a byte[], the as cast gives null and Encoding.UTF8.GetString throws
        	// ArgumentNullException. ClassCode, Rank, Point and PlayerId are then set, and the
        	// later properties stay unchanged.
        	PlayerName = Encoding.UTF8.GetString( obj[4] as byte[] );
        	Icon = Convert.ToInt32(obj[5]);
        	IsColosseumLegend = Convert.ToInt32(obj[6]);
        	ChatDisabled = Convert.ToInt32(obj[7]);
        	// Slot 8 is read last, so a bad value here fails after every other property has been
        	// replaced. Invalid UTF-8 sequences are replaced rather than rejected by
        	// Encoding.UTF8.
        	PsnOnlineId = Encoding.UTF8.GetString( obj[8] as byte[] );
        }

        #endregion //メソッド
    }
}
