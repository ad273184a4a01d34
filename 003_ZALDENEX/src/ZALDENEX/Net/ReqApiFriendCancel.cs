/*
 * Builds the friend_cancel request from target_player_id and a long register_date. IsValid checks
 * the base and then both fields. ToPostData writes them as two query pairs after the base text,
 * and Pack and Unpack carry them after the base data in the same order.
 */
namespace ZALDENEX.Net
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// API連接リクエスト. 申請キャンセル
    /// </summary>
    public class ReqApiFriendCancel : ReqApiBase
    {
        public ReqApiFriendCancel() { }

        /// <summary>
        /// GAE: API名
        /// </summary>
        public override string ApiName { get { return "friend_cancel"; } }

        /// <summary>
        /// GAE: 同期
        /// </summary>
        public override bool IsSync { get { return false; } }

        /// <summary>
        /// キャンセル対象プレイヤーID
        /// </summary>
        public int target_player_id { get; set; }

        /// <summary>
        /// 申請日時
        /// </summary>
        public long register_date { get; set; }

        #region func

        /// <summary>
        /// 必須パラメータのチェック
        /// </summary>
        /// <returns>true:OK</returns>
        public override bool IsValid()
        {
            if (!base.IsValid()) { return false; }
            if (!IsValid_int(this.target_player_id, true, Int32.MinValue, Int32.MaxValue)) { return false; }
            // The long field uses IsValid_long with the full long bounds. The first failed check
            // ends the method with false.
            if (!IsValid_long(this.register_date, true, Int64.MinValue, Int64.MaxValue)) { return false; }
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
            // The separator depends on the base text. With an empty base and default values, the
            // output is "target_player_id=0&register_date=0".
            if (postData.Length > 0) { postData.Append("&"); }
            postData.Append("target_player_id=" + this.target_player_id);
            postData.Append("&register_date=" + this.register_date);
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
            lst.Add(this.register_date);
            return lst.ToArray();
        }

        /// <summary>
        /// (受信用) META情報を除いたデータのアンパッキング.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            // The id is read before the date, matching Pack; swapping them would give each
            // property the other's value. Convert.ToInt32 throws OverflowException if it meets a
            // long above the int range.
            this.target_player_id = Convert.ToInt32(obj[count++]);
            this.register_date = Convert.ToInt64(obj[count++]);
        }

        #endregion
    }
}
