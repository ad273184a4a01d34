/*
 * Parses another player's profile from an eight-element positional array. The ID, icon, level,
 * friend state and chat flag are ints stored XORed with XOR_BIT32. The player name and OnlineId
 * are decoded from UTF-8 bytes and stored as plain strings.
 */
using System;
using MessagePack;

namespace ZALDENEX.Net
{
    /// <summary>
    /// 他プレイヤークラス.
    /// </summary>
    public class RocOtherPlayer : IMsgPack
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
            // Reading any masked property here before Parse returns the mask rather than 0,
            // because the backing fields start at 0.
            get { return _ClassCode ^ (int)XOR_BIT32; }
            set { _ClassCode = value ^ (int)XOR_BIT32; }
        }

        private int _PlayerId;   //< プレイヤーID
        /// <summary>
        /// プレイヤーIDを取得・設定.
        /// </summary>
        public int PlayerId
        {
            get { return _PlayerId ^ (int)XOR_BIT32; }
            set { _PlayerId = value ^ (int)XOR_BIT32; }
        }

        /// <summary>
        /// プレイヤー名を取得・設定.
        /// </summary>
        public string PlayerName { get; protected set; }

        private int _PlayerIcon;   //< プレイヤーアイコン
        /// <summary>
        /// プレイヤーアイコンを取得・設定.
        /// </summary>
        public int PlayerIcon
        {
            get { return _PlayerIcon ^ (int)XOR_BIT32; }
            set { _PlayerIcon = value ^ (int)XOR_BIT32; }
        }

        private int _Level;   //< プレイヤーレベル
        /// <summary>
        /// プレイヤーレベルを取得・設定.
        /// </summary>
        public int Level
        {
            get { return _Level ^ (int)XOR_BIT32; }
            set { _Level = value ^ (int)XOR_BIT32; }
        }

        private int _NowFriend;   //<フレンド状態
        /// <summary>
        /// フレンド状態を取得・設定.
        /// 0：なし
        /// 1：リクエスト中
        /// 2：承認待ち
        /// 3：フレンド
        /// </summary>
        public int NowFriend
        {
            get { return _NowFriend ^ (int)XOR_BIT32; }
            set { _NowFriend = value ^ (int)XOR_BIT32; }
        }

        /// <summary>
        /// オンラインIDを取得・設定.
        /// </summary>
        public string OnlineId { get; protected set; }

        private int _ChatDisabled;   //< チャット禁止 0：許可 1：禁止
        /// <summary>
        /// チャット禁止 0：許可 1：禁止を取得・設定.
        /// </summary>
        public int ChatDisabled
        {
            get { return _ChatDisabled ^ (int)XOR_BIT32; }
            set { _ChatDisabled = value ^ (int)XOR_BIT32; }
        }

        /// <summary>
        /// オブジェクトを解析して格納.
        /// </summary>
        /// <param name="obj"> 解析したオブジェクト </param>
        public void Parse(object[] obj)
        {
            // Indexes 2 and 6 must be byte arrays, and the rest are integers. A null integer
            // element converts to 0.
            ClassCode = Convert.ToInt32(obj[0]);

            PlayerId = Convert.ToInt32(obj[1]);
            
            // The name is decoded as UTF-8. A non-byte[] element throws ArgumentNullException from
            // GetString, with ClassCode and PlayerId already set.
            PlayerName = System.Text.Encoding.UTF8.GetString(obj[2] as byte[]);
            
            PlayerIcon = Convert.ToInt32(obj[3]);
            
            Level = Convert.ToInt32(obj[4]);

            // Any int that converts is stored, not only the four codes listed on NowFriend.
            NowFriend = Convert.ToInt32(obj[5]);

            // OnlineId is decoded the same way and kept unmasked.
            OnlineId = System.Text.Encoding.UTF8.GetString(obj[6] as byte[]);

            // Index 7 is the last element read, so the array needs at least eight entries.
            ChatDisabled = Convert.ToInt32(obj[7]);
        }
    }
}
