/*
 * Holds one present entry. It has masked numeric fields for the index, the register and delete
 * times, the unread flag, the type, the message text id, four generic parameters and the chat
 * flag. It also holds three UTF-8 strings and a RocPresentEntry list. Each int is stored XORed
 * with 0x7D7D7D7D and each ulong with 0x7D7D7D7D7D7D7D7D, and only its property unmasks it. Parse
 * fills the object from a MessagePack array by E_PRESENTINFO positions, assigning through the
 * properties so the masking applies. The strings and EntryList are not masked.
 */
using System;
using System.Text;

namespace ZALDENEX.Net
{
    /// <summary>
    /// プレゼント一覧
    /// </summary>
    public class RocPresentInfo: IMsgPack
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
        /// RocPresentInfoクラスコード
        /// </summary>
        private int _ClassCode;

        /// <summary>
        /// インデックス
        /// </summary>
        private int _Index;

        /// <summary>
        /// プレゼント登録日
        /// </summary>
        private ulong _RegisterDate;

        /// <summary>
        /// プレゼント削除日
        /// </summary>
        private ulong _DeleteDate;

        /// <summary>
        /// 未開封
        /// </summary>
        private int _IsNew;

        /// <summary>
        /// 内容物の種類（プレゼント　or　オプションパーツ）
        /// </summary>
        private int _Type;

        /// <summary>
        /// 送信者の名前を送らない仕様のメッセージの文字列ID
        /// </summary>
        private int _MessageTextId;

        /// <summary>
        /// パラメータ0
        /// </summary>
        private int _Value0;

        /// <summary>
        /// パラメータ1
        /// </summary>
        private int _Value1;

        /// <summary>
        /// パラメータ2
        /// </summary>
        private int _Value2;

        /// <summary>
        /// パラメータ3
        /// </summary>
        private int _Value3;

        /// <summary>
        /// プレゼントが送信者側からお返しが出来るかどうか
        /// </summary>
        private int _ChatDisabled;
        
        /// <summary>
        /// プレゼント一覧
        /// </summary>
        public RocPresentInfo()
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
            // Every masked field here makes the same round trip: stored = value ^ pattern and read
            // = stored ^ pattern; e.g. 1 is stored as 0x7D7D7D7C and read back as 1.
            get { return this._ClassCode ^ (int)0x7D7D7D7D; }
            set { this._ClassCode = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// インデックス
        /// </summary>
        public int Index
        {
            get { return this._Index ^ (int)0x7D7D7D7D; }
            set { this._Index = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// プレゼント登録日
        /// </summary>
        public ulong RegisterDate
        {
            // The 64-bit pattern sets bits in all eight bytes, so no byte of a time value is kept
            // as is. A fresh instance reads 0x7D7D7D7D7D7D7D7D here before Parse runs.
            get { return this._RegisterDate ^ (ulong)0x7D7D7D7D7D7D7D7D; }
            set { this._RegisterDate = value ^ (ulong)0x7D7D7D7D7D7D7D7D; }
        }

        /// <summary>
        /// プレゼント削除日
        /// </summary>
        public ulong DeleteDate
        {
            get { return this._DeleteDate ^ (ulong)0x7D7D7D7D7D7D7D7D; }
            set { this._DeleteDate = value ^ (ulong)0x7D7D7D7D7D7D7D7D; }
        }

        /// <summary>
        /// 未開封
        /// </summary>
        public int IsNew
        {
            // Held as an int, and Parse keeps whatever number was sent, so callers compare it as a
            // number rather than as a bool.
            get { return this._IsNew ^ (int)0x7D7D7D7D; }
            set { this._IsNew = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// 内容物の種類（プレゼント　or　オプションパーツ）
        /// </summary>
        public int Type
        {
            get { return this._Type ^ (int)0x7D7D7D7D; }
            set { this._Type = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// 送信者の名前を送らない仕様のメッセージの文字列ID
        /// </summary>
        public int MessageTextId
        {
            get { return this._MessageTextId ^ (int)0x7D7D7D7D; }
            set { this._MessageTextId = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// 送信プレイヤーの名前
        /// </summary>
        public string PlayerName { get ; protected set; }

        /// <summary>
        /// 送信プレイヤーのオンラインID
        /// </summary>
        public string OnlineId { get ; protected set; }

        /// <summary>
        /// 送信プレイヤーの送信するメッセージ
        /// </summary>
        public string Message { get ; protected set; }

        /// <summary>
        /// パラメータ0
        /// </summary>
        public int Value0
        {
            get { return this._Value0 ^ (int)0x7D7D7D7D; }
            set { this._Value0 = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// パラメータ1
        /// </summary>
        public int Value1
        {
            get { return this._Value1 ^ (int)0x7D7D7D7D; }
            set { this._Value1 = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// パラメータ2
        /// </summary>
        public int Value2
        {
            get { return this._Value2 ^ (int)0x7D7D7D7D; }
            set { this._Value2 = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// パラメータ3
        /// </summary>
        public int Value3
        {
            get { return this._Value3 ^ (int)0x7D7D7D7D; }
            set { this._Value3 = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// プレゼントの詳細情報
        /// </summary>
        public RocPresentEntry[] EntryList { get ; protected set; }

        /// <summary>
        /// プレゼントが送信者側からお返しが出来るかどうか
        /// </summary>
        public int ChatDisabled
        {
            get { return this._ChatDisabled ^ (int)0x7D7D7D7D; }
            set { this._ChatDisabled = value ^ (int)0x7D7D7D7D; }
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
            ClassCode = Convert.ToInt32(obj[(int)E_PRESENTINFO.CLASSCODE_]);
            // as object is a no-op here. Convert.ToInt32 on null yields 0, so a nil slot becomes 0
            // rather than an error.
            Index = Convert.ToInt32(obj[(int)E_PRESENTINFO.INDEX________] as object);
            // Convert.ToUInt64 throws OverflowException if the unpacked time is negative.
            RegisterDate = Convert.ToUInt64(obj[(int)E_PRESENTINFO.REGISTERDATE__] as object);
            DeleteDate = Convert.ToUInt64(obj[(int)E_PRESENTINFO.DELETEDATE_____] as object);
            IsNew = Convert.ToInt32(obj[(int)E_PRESENTINFO.ISNEW_______] as object);
            Type = Convert.ToInt32(obj[(int)E_PRESENTINFO.TYPE_________] as object);
            MessageTextId = Convert.ToInt32(obj[(int)E_PRESENTINFO.MESSAGETEXTID_] as object);
            // as byte[] gives null when the slot is nil or not raw bytes, and
            // Encoding.UTF8.GetString throws ArgumentNullException on null. Each of the three
            // string slots must therefore carry bytes; an empty byte array yields an empty string.
            PlayerName = Encoding.UTF8.GetString(obj[(int)E_PRESENTINFO.PLAYERNAME___] as byte[]);
            OnlineId = Encoding.UTF8.GetString(obj[(int)E_PRESENTINFO.ONLINEID______] as byte[]);
            Message = Encoding.UTF8.GetString(obj[(int)E_PRESENTINFO.MESSAGE________] as byte[]);
            Value0 = Convert.ToInt32(obj[(int)E_PRESENTINFO.VALUE0_________] as object);
            Value1 = Convert.ToInt32(obj[(int)E_PRESENTINFO.VALUE1_________] as object);
            Value2 = Convert.ToInt32(obj[(int)E_PRESENTINFO.VALUE2_________] as object);
            Value3 = Convert.ToInt32(obj[(int)E_PRESENTINFO.VALUE3_________] as object);
            // MsgPackHelper builds the RocPresentEntry objects from nested arrays. as object[]
            // passes null along when the slot is not an array.
            EntryList = MsgPackHelper.ParseArrayList<RocPresentEntry>(obj[(int)E_PRESENTINFO.ENTRYLIST_____] as object[]);
            // This is the last slot read. If an earlier conversion throws, fields already assigned
            // keep their new values and the rest keep their old ones.
            ChatDisabled = Convert.ToInt32(obj[(int)E_PRESENTINFO.CHATDISABLED__] as object);
        }
    }
}
