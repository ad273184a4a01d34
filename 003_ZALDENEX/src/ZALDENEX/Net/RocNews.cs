/*
 * Parses one news item from an eight-element positional array. The index, type and three generic
 * parameters are integers stored XORed with XOR_BIT32. The title and text are decoded from UTF-8
 * bytes and stored as plain strings. Parse assigns through the setters in array order, so each
 * integer is masked as it is read.
 */
using System;
using MessagePack;

namespace ZALDENEX.Net
{
    /// <summary>
    /// ニュース.
    /// </summary>
    public class RocNews : IMsgPack
    {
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

        private int _Index;   //< ナンバリング
        /// <summary>
        /// ナンバリングを取得・設定.
        /// </summary>
        public int Index
        {
            // The getter XORs with the same mask as the setter, so an Index set to 3 reads back as
            // 3.
            get { return _Index ^ (int)XOR_BIT32; }
            set { _Index = value ^ (int)XOR_BIT32; }
        }

        /// <summary>
        /// タイトルを取得・設定.
        /// </summary>
        public string Title { get; protected set; }

        /// <summary>
        /// テキストを取得・設定.
        /// </summary>
        public string Text { get; protected set; }

        private int _Type;   //< タイプ
        /// <summary>
        /// タイプを取得・設定.
        /// </summary>
        public int Type
        {
            get { return _Type ^ (int)XOR_BIT32; }
            set { _Type = value ^ (int)XOR_BIT32; }
        }

        /// <summary>
        /// Value0 to Value2 get no interpretation in this class; they are stored and returned
        /// exactly as delivered.
        /// </summary>
        private int _Value0;   //< パラメータ0
        /// <summary>
        /// パラメータ0を取得・設定.
        /// </summary>
        public int Value0
        {
            get { return _Value0 ^ (int)XOR_BIT32; }
            set { _Value0 = value ^ (int)XOR_BIT32; }
        }

        private int _Value1;   //< パラメータ1
        /// <summary>
        /// パラメータ1を取得・設定.
        /// </summary>
        public int Value1
        {
            get { return _Value1 ^ (int)XOR_BIT32; }
            set { _Value1 = value ^ (int)XOR_BIT32; }
        }

        private int _Value2;   //< パラメータ2
        /// <summary>
        /// パラメータ2を取得・設定.
        /// </summary>
        public int Value2
        {
            get { return _Value2 ^ (int)XOR_BIT32; }
            set { _Value2 = value ^ (int)XOR_BIT32; }
        }

        /// <summary>
        /// オブジェクトを解析して格納.
        /// </summary>
        /// <param name="obj"> 解析したオブジェクト </param>
        public void Parse(object[] obj)
        {
            ClassCode = Convert.ToInt32(obj[0]);

            Index = Convert.ToInt32(obj[1]);

            // Title and text must both be byte arrays. If either is not, the as cast yields null
            // and GetString throws ArgumentNullException.
            Title = System.Text.Encoding.UTF8.GetString(obj[2] as byte[]);

            Text = System.Text.Encoding.UTF8.GetString(obj[3] as byte[]);

            Type = Convert.ToInt32(obj[4]);

            Value0 = Convert.ToInt32(obj[5]);

            Value1 = Convert.ToInt32(obj[6]);

            // Value2 is read from index 7, so the array needs at least eight elements.
            Value2 = Convert.ToInt32(obj[7]);
        }
    }
}
