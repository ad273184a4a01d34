namespace ZALDENEX.Net
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// API連接リクエスト. ひとこと送信
    /// </summary>
    public class ReqApiFriendSend : ReqApiBase
    {
        /// <summary>
        /// Parameterless constructor; target_player_id and text are set afterwards.
        /// </summary>
        public ReqApiFriendSend() { }

        /// <summary>
        /// GAE: API名
        /// </summary>
        public override string ApiName { get { return "friend_send"; } }

        /// <summary>
        /// GAE: 同期
        /// </summary>
        public override bool IsSync { get { return false; } }

        /// <summary>
        /// ひとこと送信対象プレイヤーID
        /// </summary>
        public int target_player_id { get; set; }

        /// <summary>
        /// ひとことテキスト
        /// </summary>
        public string text { get; set; }

        #region func

        /// <summary>
        /// 必須パラメータのチェック
        /// </summary>
        /// <returns>true:OK</returns>
        public override bool IsValid()
        {
            // The base is checked first, then the target id (full int range, so presence only),
            // then the required text.
            if (!base.IsValid()) { return false; }
            if (!IsValid_int(this.target_player_id, true, Int32.MinValue, Int32.MaxValue)) { return false; }
            if (!IsValid_string(this.text, true)) { return false; }
            return true;
        }

        /// <summary>
        /// HTTPのPOST形式に変換する.
        /// </summary>
        /// <returns>HTTPのPOST形式</returns>
        public override string ToPostData()
        {
            // The base fields come first, with "&" only when the base wrote something.
            StringBuilder postData = new StringBuilder();
            postData.Append(base.ToPostData());
            if (postData.Length > 0) { postData.Append("&"); }
            postData.Append("target_player_id=" + this.target_player_id);
            // The text is escaped, so any "&" or "=" in it stays part of the text value.
            postData.Append("&text=" + Uri.EscapeDataString(this.text));
            return postData.ToString();
        }

        /// <summary>
        /// (送信用) META情報を除いたデータをパッキングする.
        /// </summary>
        /// <returns>データの配列</returns>
        public override object[] Pack()
        {
            // The order target_player_id, then text, must match Unpack.
            List<object> lst = new List<object>();
            lst.AddRange(base.Pack());
            lst.Add(this.target_player_id);
            lst.Add(this.text);
            return lst.ToArray();
        }

        /// <summary>
        /// (受信用) META情報を除いたデータのアンパッキング.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            this.target_player_id = Convert.ToInt32(obj[count++]);
            // The text slot is decoded from UTF-8 bytes; a slot that is not a byte[] makes
            // GetString throw.
            this.text = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
        }

        #endregion
    }
}
