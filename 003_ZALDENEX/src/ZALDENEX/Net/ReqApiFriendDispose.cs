/*
 * Builds the friend_dispose request with one field, target_player_id. IsValid, ToPostData and Pack
 * each handle the base data first and this id after it. Unpack reads the id from the index the
 * base's own read leaves behind.
 */
namespace ZALDENEX.Net
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// API連接リクエスト. いいね解除
    /// </summary>
    public class ReqApiFriendDispose : ReqApiBase
    {
        /// <summary>
        /// Until set, target_player_id is 0, and ToPostData then emits "target_player_id=0".
        /// </summary>
        public ReqApiFriendDispose() { }

        /// <summary>
        /// GAE: API名
        /// </summary>
        public override string ApiName { get { return "friend_dispose"; } }

        /// <summary>
        /// GAE: 同期
        /// </summary>
        public override bool IsSync { get { return false; } }

        /// <summary>
        /// 解除対象プレイヤーID
        /// </summary>
        public int target_player_id { get; set; }

        #region func

        /// <summary>
        /// 必須パラメータのチェック
        /// </summary>
        /// <returns>true:OK</returns>
        public override bool IsValid()
        {
            if (!base.IsValid()) { return false; }
            if (!IsValid_int(this.target_player_id, true, Int32.MinValue, Int32.MaxValue)) { return false; }
            return true;
        }

        /// <summary>
        /// HTTPのPOST形式に変換する.
        /// </summary>
        /// <returns>HTTPのPOST形式</returns>
        public override string ToPostData()
        {
            StringBuilder postData = new StringBuilder();
            postData.Append(base.ToPostData());
            // The '&' appears only when the base string is non-empty, keeping a single separator
            // between base pairs and this one.
            if (postData.Length > 0) { postData.Append("&"); }
            postData.Append("target_player_id=" + this.target_player_id);
            return postData.ToString();
        }

        /// <summary>
        /// (送信用) META情報を除いたデータをパッキングする.
        /// </summary>
        /// <returns>データの配列</returns>
        public override object[] Pack()
        {
            List<object> lst = new List<object>();
            lst.AddRange(base.Pack());
            lst.Add(this.target_player_id);
            return lst.ToArray();
        }

        /// <summary>
        /// (受信用) META情報を除いたデータのアンパッキング.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            // The base consumes its elements first; this line then takes one more and leaves count
            // one past it.
            this.target_player_id = Convert.ToInt32(obj[count++]);
        }

        #endregion
    }
}
