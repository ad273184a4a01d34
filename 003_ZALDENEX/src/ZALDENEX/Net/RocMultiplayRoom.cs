/*
 * Parses one cooperative room listing from a fourteen-element positional array. Integer fields are
 * stored XORed with XOR_BIT32 and unmasked by their getters. The leader name, server address and
 * room id are decoded from UTF-8 bytes and kept as plain strings. Parse assigns each field through
 * its setter in array order, so the masking applies to parsed values.
 */
using System;
using MessagePack;

namespace ZALDENEX.Net
{
    /// <summary>
    /// マルチプレイ協力ルームモデルクラス.
    /// </summary>
    public class RocMultiplayRoom : IMsgPack
    {
        protected const byte   XOR_BIT8 = 125;
        protected const ushort XOR_BIT16 = 32125;
        protected const uint   XOR_BIT32 = 2105376125;
        protected const ulong  XOR_BIT64 = 9042521604759584125;

        /// <summary>
        /// This field starts at 0, so before Parse the getter returns the mask rather than 0. The
        /// same holds for every masked int in this class.
        /// </summary>
        private int _ClassCode;   //< クラスコード
        /// <summary>
        /// クラスコードを取得・設定.
        /// </summary>
        public int ClassCode
        {
            get { return _ClassCode ^ (int)XOR_BIT32; }
            set { _ClassCode = value ^ (int)XOR_BIT32; }
        }

        private int _OperationTemplateId;         //< オペレーションテンプレートID
        /// <summary>
        /// オペレーションテンプレートIDを取得・設定.
        /// </summary>
        public int OperationTemplateId
        {
            get { return _OperationTemplateId ^ (int)XOR_BIT32; }
            set { _OperationTemplateId = value ^ (int)XOR_BIT32; }
        }

        private int _LeaderPlayerId;         //< リーダーのマスターID
        /// <summary>
        /// リーダーのマスターIDを取得・設定.
        /// </summary>
        public int LeaderPlayerId
        {
            get { return _LeaderPlayerId ^ (int)XOR_BIT32; }
            set { _LeaderPlayerId = value ^ (int)XOR_BIT32; }
        }

        /// <summary>
        /// The value is kept as a 32-bit int, so Convert.ToInt32 in Parse throws OverflowException
        /// for any incoming number above int.MaxValue.
        /// </summary>
        private int _OpenDatetime;         //< ルームを公開した時刻(Jsonで送られてくるとき、漣ライブラリ側でタイムスタンプに変換する)
        /// <summary>
        /// ルームを公開した時刻(Jsonで送られてくるとき、漣ライブラリ側でタイムスタンプに変換する)を取得・設定.
        /// </summary>
        public int OpenDatetime
        {
            get { return _OpenDatetime ^ (int)XOR_BIT32; }
            set { _OpenDatetime = value ^ (int)XOR_BIT32; }
        }

        private int _LeaderPlayerIcon;         //< リーダーのアイコンのクラスコード
        /// <summary>
        /// リーダーのアイコンのクラスコードを取得・設定.
        /// </summary>
        public int LeaderPlayerIcon
        {
            get { return _LeaderPlayerIcon ^ (int)XOR_BIT32; }
            set { _LeaderPlayerIcon = value ^ (int)XOR_BIT32; }
        }

        /// <summary>
        /// リーダーのプレイヤー名を取得・設定.
        /// </summary>
        public string LeaderPlayerName { get; protected set; }

        private int _Trend;         //< 表示項目(0:標準、1:挑戦、2:練習)
        /// <summary>
        /// 表示項目(0:標準、1:挑戦、2:練習)を取得・設定.
        /// </summary>
        public int Trend
        {
            get { return _Trend ^ (int)XOR_BIT32; }
            set { _Trend = value ^ (int)XOR_BIT32; }
        }

        private int _Target;         //< 表示項目(0:全滅、1:ボス、2:殲滅)
        /// <summary>
        /// 表示項目(0:全滅、1:ボス、2:殲滅)を取得・設定.
        /// </summary>
        public int Target
        {
            get { return _Target ^ (int)XOR_BIT32; }
            set { _Target = value ^ (int)XOR_BIT32; }
        }

        /// <summary>
        /// The value is stored as any int that converts; nothing here limits it to 0 or 1.
        /// </summary>
        private int _NeedPassword;         //< パスワードが必要かどうか
        /// <summary>
        /// パスワードが必要かどうかを取得・設定.
        /// </summary>
        public int NeedPassword
        {
            get { return _NeedPassword ^ (int)XOR_BIT32; }
            set { _NeedPassword = value ^ (int)XOR_BIT32; }
        }

        /// <summary>
        /// The count is stored as delivered; this class puts no upper or lower bound on it.
        /// </summary>
        private int _PartyPlayerCount;         //< 現在の接続者数
        /// <summary>
        /// 現在の接続者数を取得・設定.
        /// </summary>
        public int PartyPlayerCount
        {
            get { return _PartyPlayerCount ^ (int)XOR_BIT32; }
            set { _PartyPlayerCount = value ^ (int)XOR_BIT32; }
        }

        /// <summary>
        /// Photonのアドレスを取得・設定.
        /// </summary>
        public string PhotonUrl { get; protected set; }

        private int _IsValidCustomAuth;         //< 暗号化有無
        /// <summary>
        /// 暗号化有無を取得・設定.
        /// </summary>
        public int IsValidCustomAuth
        {
            get { return _IsValidCustomAuth ^ (int)XOR_BIT32; }
            set { _IsValidCustomAuth = value ^ (int)XOR_BIT32; }
        }

        /// <summary>
        /// PhotonRoomIdを取得・設定.
        /// </summary>
        public string PhotonRoomId { get; protected set; }

        private int _LeaderIsColosseumLegend;         //< リーダーがコロシアムレジェンドかどうか
        /// <summary>
        /// リーダーがコロシアムレジェンドかどうかを取得・設定.
        /// </summary>
        public int LeaderIsColosseumLegend
        {
            get { return _LeaderIsColosseumLegend ^ (int)XOR_BIT32; }
            set { _LeaderIsColosseumLegend = value ^ (int)XOR_BIT32; }
        }
        
        /// <summary>
        /// オブジェクトを解析して格納.
        /// </summary>
        /// <param name="obj"> 解析したオブジェクト </param>
        public void Parse(object[] obj)
        {
            // Indexes 0 to 4 are integers, 5 is bytes, 6 to 9 are integers, 10 is bytes, 11 is an
            // integer, 12 is bytes and 13 is an integer. Each byte position must hold a byte[], or
            // the as cast yields null and GetString throws ArgumentNullException.
            ClassCode = Convert.ToInt32(obj[0]);

            OperationTemplateId = Convert.ToInt32(obj[1]);

            LeaderPlayerId = Convert.ToInt32(obj[2]);

            OpenDatetime = Convert.ToInt32(obj[3]);

            LeaderPlayerIcon = Convert.ToInt32(obj[4]);

            // The leader name is decoded as UTF-8 and stored unmasked, unlike the integer fields
            // around it.
            LeaderPlayerName = System.Text.Encoding.UTF8.GetString(obj[5] as byte[]);

            Trend = Convert.ToInt32(obj[6]);

            Target = Convert.ToInt32(obj[7]);

            NeedPassword = Convert.ToInt32(obj[8]);

            PartyPlayerCount = Convert.ToInt32(obj[9]);

            // The address string is decoded the same way. A failure here leaves the fields from
            // indexes 0 to 9 already set.
            PhotonUrl = System.Text.Encoding.UTF8.GetString(obj[10] as byte[]);

            IsValidCustomAuth = Convert.ToInt32(obj[11]);

            PhotonRoomId = System.Text.Encoding.UTF8.GetString(obj[12] as byte[]);

            // Index 13 is the final element, so the array needs at least fourteen entries.
            LeaderIsColosseumLegend = Convert.ToInt32(obj[13]);
        }
    }
}
