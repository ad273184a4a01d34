/*
 * Parses a news list reply: a masked class code, an object array that MsgPackHelper.ParseArrayList
 * turns into RocNews entries, and a total count masked with XOR_BIT32.
 */
using System;
using MessagePack;

namespace ZALDENEX.Net
{
    /// <summary>
    /// ニュース一覧.
    /// </summary>
    public class RocNewsList : IMsgPack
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

        /// <summary>
        /// ニュースデータリストを取得・設定.
        /// </summary>
        public RocNews[] NewsList { get; protected set; }

        private int _NewsTotalCount;   //< 件数.
        /// <summary>
        /// 件数を取得・設定.
        /// </summary>
        public int NewsTotalCount
        {
            // The count is stored as delivered, and Parse never compares it with the length of
            // NewsList.
            get { return _NewsTotalCount ^ (int)XOR_BIT32; }
            set { _NewsTotalCount = value ^ (int)XOR_BIT32; }
        }

        /// <summary>
        /// オブジェクトを解析して格納.
        /// </summary>
        /// <param name="obj"> 解析したオブジェクト </param>
        public void Parse(object[] obj)
        {
            ClassCode = Convert.ToInt32(obj[0]);

            // The as cast passes null when obj[1] is not an object array, and what happens then is
            // left to ParseArrayList.
            NewsList = MsgPackHelper.ParseArrayList<RocNews>(obj[1] as object[]);

            // The count comes after the list, at index 2.
            NewsTotalCount = Convert.ToInt32(obj[2]);
        }
    }
}
