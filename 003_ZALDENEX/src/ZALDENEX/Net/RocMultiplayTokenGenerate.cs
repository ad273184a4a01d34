/*
 * Parses a token issue reply: a class code at index 0, stored XORed with XOR_BIT32, and a token at
 * index 1, decoded from UTF-8 bytes into a plain string.
 */
using System;
using MessagePack;

namespace ZALDENEX.Net
{
    /// <summary>
    /// マルチプレイトークン発行クラス.
    /// </summary>
    public class RocMultiplayTokenGenerate : IMsgPack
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
        /// トークンを取得・設定.
        /// </summary>
        public string Token { get; protected set; }

        /// <summary>
        /// オブジェクトを解析して格納.
        /// </summary>
        /// <param name="obj"> 解析したオブジェクト </param>
        public void Parse(object[] obj)
        {
            ClassCode = Convert.ToInt32(obj[0]);

            // The token is kept unmasked. A null or non-byte[] element makes the as cast return
            // null, and GetString then throws ArgumentNullException after ClassCode has been set.
            Token = System.Text.Encoding.UTF8.GetString(obj[1] as byte[]);
        }
    }
}
