/*
 * Builds the friend_cheer request around a single target_player_id. The id is checked after the
 * base fields, appended after the base text in ToPostData and after the base array in Pack, and
 * read back by Unpack from the index the base leaves.
 */
namespace ZALDENEX.Net
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// API連接リクエスト. いいね
    /// </summary>
    public class ReqApiFriendCheer : ReqApiBase
    {
        /// <summary>
        /// With no property set, target_player_id is 0 and is posted as "target_player_id=0".
        /// </summary>
        public ReqApiFriendCheer() { }

        /// <summary>
        /// GAE: API名
        /// </summary>
        public override string ApiName { get { return "friend_cheer"; } }

        /// <summary>
        /// GAE: 同期
        /// </summary>
        public override bool IsSync { get { return false; } }

        /// <summary>
        /// 応援対象プレイヤーID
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
            // Adds '&' only after non-empty base text, so the pair is never preceded by a stray
            // separator.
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
            // Consumes one element at count and advances it. Convert.ToInt32 yields 0 for a null
            // element.
            this.target_player_id = Convert.ToInt32(obj[count++]);
        }

        #endregion
    }
}
