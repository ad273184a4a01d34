/*
 * Describes one item bonus event, the element type of RocCoinBonusEvent.BonusEventItem. Parse
 * reads six slots and decodes slot 3 from UTF-8 bytes into CoinBonusImg, the only property kept
 * unmasked. The other values are stored XOR-masked, with EndDatetime under the 64-bit mask.
 */
using System;
using System.Text;


namespace ZALDENEX.Net
{
    /// <summary>
    /// アイテムボーナスイベント情報
    /// </summary>
    public class RocCoinBonusEventItem : IMsgPack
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
        /// テンプレートID
        /// </summary>
        private Int32 _BonusItemEventTemplateId;

        /// <summary>
        /// 終了日付
        /// </summary>
        private UInt64 _EndDatetime;

        /// <summary>
        /// 現在の購入アイテムの回数
        /// </summary>
        private Int32 _NextIndex;

        /// <summary>
        /// 現在の購入アイテムに対する必要購入金(XOR)
        /// </summary>
        private Int32 _NextPurchase;
        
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
        /// テンプレートID
        /// </summary>
        public Int32 BonusItemEventTemplateId
        {
            get { return (Int32)(_BonusItemEventTemplateId ^ XOR_BIT32); }
            set { _BonusItemEventTemplateId = (Int32)value ^ (Int32)XOR_BIT32; }
        }

        /// <summary>
        /// 終了日付
        /// </summary>
        public UInt64 EndDatetime
        {
            get { return (UInt64)(_EndDatetime ^ XOR_BIT64); }
            set { _EndDatetime = (UInt64)value ^ (UInt64)XOR_BIT64; }
        }

        /// <summary>
        /// コインボーナス画像
        /// </summary>
        public String CoinBonusImg { get; protected set; }

        /// <summary>
        /// 現在の購入アイテム回数
        /// </summary>
        public Int32 NextIndex
        {
            get { return (Int32)(_NextIndex ^ XOR_BIT32); }
            set { _NextIndex = (Int32)value ^ (Int32)XOR_BIT32; }
        }

        /// <summary>
        /// 現在の購入アイテムに対する必要購入金
        /// </summary>
        public Int32 NextPurchase
        {
            get { return (Int32)(_NextPurchase ^ XOR_BIT32); }
            set { _NextPurchase = (Int32)value ^ (Int32)XOR_BIT32; }
        }


        #endregion //プロパティ



        #region メソッド

        /// <summary>
        /// パース
        /// </summary>
        public void Parse(object[] obj)
        {
        	// obj must have at least six elements, and a null numeric slot becomes 0.
        	ClassCode = Convert.ToInt32(obj[0]);
        	BonusItemEventTemplateId = Convert.ToInt32(obj[1]);
        	// EndDatetime goes through Convert.ToUInt64, which throws OverflowException on a
        	// negative value.
        	EndDatetime = Convert.ToUInt64(obj[2]);
        	// The as cast gives null unless slot 3 is a byte[] (a string slot included), and
        	// Encoding.UTF8.GetString then throws ArgumentNullException. By then ClassCode, the
        	// template ID and EndDatetime are set, while NextIndex and NextPurchase keep their old
        	// values.
        	CoinBonusImg = Encoding.UTF8.GetString( obj[3] as byte[] );
        	// NextIndex and NextPurchase arrive as a pair in slots 4 and 5 and are stored
        	// independently; nothing here checks them against each other.
        	NextIndex = Convert.ToInt32(obj[4]);
        	NextPurchase = Convert.ToInt32(obj[5]);
        }

        #endregion //メソッド
    }
}
