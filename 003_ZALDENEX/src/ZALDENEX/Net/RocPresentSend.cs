/*
 * Holds a present-send message: a target player id, the target's online id, and a DisposeList of
 * RocValueInfo values. The class code and player id are stored XORed with 0x7D7D7D7D, while the
 * string and the list are stored as parsed. Parse fills everything from a MessagePack array by
 * E_PRESENTSEND positions, going through the setters so the masking applies.
 */
using System;
using System.Text;

namespace ZALDENEX.Net
{
    /// <summary>
    /// プレゼント送信要求
    /// </summary>
    public class RocPresentSend: IMsgPack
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
        /// RocPresentSendクラスコード
        /// </summary>
        private int _ClassCode;

        /// <summary>
        /// プレゼント送信先プレイヤーのID
        /// </summary>
        private int _TargetPlayerId;

        /// <summary>
        /// プレゼント送信要求
        /// </summary>
        public RocPresentSend()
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
            get { return this._ClassCode ^ (int)0x7D7D7D7D; }
            set { this._ClassCode = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// プレゼント送信先プレイヤーのID
        /// </summary>
        public int TargetPlayerId
        {
            // Uses the same mask as ClassCode: callers always see the plain id, and the backing
            // field never holds it.
            get { return this._TargetPlayerId ^ (int)0x7D7D7D7D; }
            set { this._TargetPlayerId = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// プレゼント送信先プレイヤーのオンラインID
        /// </summary>
        public string TargetOnlineId { get ; protected set; }

        /// <summary>
        /// プレゼントで送る予定のコインやジュエル。いつもはプレゼント内容リストに含まれていますが、受取者がブロックしてたらこのほうに入っているのでコインやジュエルが減ったことをクライアントに通知してください
        /// </summary>
        public RocValueInfo[] DisposeList { get ; protected set; }

        //-------------------------------------------------------
        // メッセージパック処理
        //-------------------------------------------------------
        /// <summary>
        /// パース
        /// </summary>
        /// <param name="obj">渡されたオブジェクト</param>
        public void Parse(object[] obj)
        {
            ClassCode = Convert.ToInt32(obj[(int)E_PRESENTSEND.CLASSCODE_____]);
            TargetPlayerId = Convert.ToInt32(obj[(int)E_PRESENTSEND.TARGETPLAYERID_] as object);
            // A slot that is not a byte array becomes null and makes GetString throw
            // ArgumentNullException; an empty byte array gives an empty string.
            TargetOnlineId = Encoding.UTF8.GetString(obj[(int)E_PRESENTSEND.TARGETONLINEID] as byte[]);
            // The RocValueInfo list is built by MsgPackHelper, kept unmasked, and stays null until
            // Parse runs.
            DisposeList = MsgPackHelper.ParseArrayList<RocValueInfo>(obj[(int)E_PRESENTSEND.DISPOSELIST___] as object[]);
        }
    }
}
