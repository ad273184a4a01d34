/*
 * Holds a present-return message: a target player id, the target's online id as a UTF-8 string,
 * and the index of the present being returned. The class code, player id and index are stored
 * XORed with 0x7D7D7D7D and unmasked only by their getters. Parse fills all four from a
 * MessagePack array by E_PRESENTRETURN positions, assigning through the properties so the masking
 * applies.
 */
using System;
using System.Text;

namespace ZALDENEX.Net
{
    /// <summary>
    /// プレゼントお返し
    /// </summary>
    public class RocPresentReturn: IMsgPack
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
        /// RocPresentReturnクラスコード
        /// </summary>
        private int _ClassCode;

        /// <summary>
        /// プレゼント受取者プレイヤーID
        /// </summary>
        private int _TargetPlayerId;

        /// <summary>
        /// お返しするプレゼントのインデックス
        /// </summary>
        private int _ReturnPresentIndex;

        /// <summary>
        /// プレゼントお返し
        /// </summary>
        public RocPresentReturn()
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
            // Reads before any set return 0x7D7D7D7D, since the constructor leaves the backing
            // fields at 0.
            get { return this._ClassCode ^ (int)0x7D7D7D7D; }
            set { this._ClassCode = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// プレゼント受取者プレイヤーID
        /// </summary>
        public int TargetPlayerId
        {
            // e.g. setting 1000 stores 1000 ^ 0x7D7D7D7D and reading gives 1000 back. Because the
            // pattern is nonzero, the stored bits always differ from the plain id.
            get { return this._TargetPlayerId ^ (int)0x7D7D7D7D; }
            set { this._TargetPlayerId = value ^ (int)0x7D7D7D7D; }
        }

        /// <summary>
        /// プレゼント受取者オンラインID
        /// </summary>
        public string TargetOnlineId { get ; protected set; }

        /// <summary>
        /// お返しするプレゼントのインデックス
        /// </summary>
        public int ReturnPresentIndex
        {
            get { return this._ReturnPresentIndex ^ (int)0x7D7D7D7D; }
            set { this._ReturnPresentIndex = value ^ (int)0x7D7D7D7D; }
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
            // Each slot is picked by its E_PRESENTRETURN position. Convert.ToInt32 throws
            // OverflowException for values outside int range.
            ClassCode = Convert.ToInt32(obj[(int)E_PRESENTRETURN.CLASSCODE_______]);
            TargetPlayerId = Convert.ToInt32(obj[(int)E_PRESENTRETURN.TARGETPLAYERID____] as object);
            // TargetOnlineId stays unmasked. A nil or non-byte slot turns into null through as
            // byte[], and Encoding.UTF8.GetString then throws ArgumentNullException.
            TargetOnlineId = Encoding.UTF8.GetString(obj[(int)E_PRESENTRETURN.TARGETONLINEID___] as byte[]);
            // The index is read last, so a failure on an earlier slot leaves this field at its
            // previous value.
            ReturnPresentIndex = Convert.ToInt32(obj[(int)E_PRESENTRETURN.RETURNPRESENTINDEX] as object);
        }
    }
}
