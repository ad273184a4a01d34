/*
 * Carries the friend_answer request: a target player id, a long register_date and an int answer.
 * IsValid checks them, ToPostData writes them as query text, Pack writes them as an array, and
 * Unpack restores them. Pack and Unpack both put the base data first and then these three values
 * in one fixed order, which is the only link between array positions and properties.
 */
namespace ZALDENEX.Net
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// API連接リクエスト. いいねの回答
    /// </summary>
    public class ReqApiFriendAnswer : ReqApiBase
    {
        public ReqApiFriendAnswer() { }

        /// <summary>
        /// GAE: API名
        /// </summary>
        public override string ApiName { get { return "friend_answer"; } }

        /// <summary>
        /// GAE: 同期
        /// </summary>
        public override bool IsSync { get { return false; } }

        /// <summary>
        /// 回答対象プレイヤーID
        /// </summary>
        public int target_player_id { get; set; }

        /// <summary>
        /// 申請日時
        /// </summary>
        public long register_date { get; set; }

        /// <summary>
        /// 回答
        /// </summary>
        public int answer { get; set; }

        #region func

        /// <summary>
        /// 必須パラメータのチェック
        /// </summary>
        /// <returns>true:OK</returns>
        public override bool IsValid()
        {
            if (!base.IsValid()) { return false; }
            if (!IsValid_int(this.target_player_id, true, Int32.MinValue, Int32.MaxValue)) { return false; }
            // register_date is a long, so it goes through IsValid_long with the full long bounds
            // rather than through the int check.
            if (!IsValid_long(this.register_date, true, Int64.MinValue, Int64.MaxValue)) { return false; }
            if (!IsValid_int(this.answer, true, Int32.MinValue, Int32.MaxValue)) { return false; }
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
            // The '&' is added only when the base produced text. With an empty base and all
            // defaults, the result is "target_player_id=0&register_date=0&answer=0".
            if (postData.Length > 0) { postData.Append("&"); }
            postData.Append("target_player_id=" + this.target_player_id);
            postData.Append("&register_date=" + this.register_date);
            postData.Append("&answer=" + this.answer);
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
            lst.Add(this.answer);
            return lst.ToArray();
        }

        /// <summary>
        /// (受信用) META情報を除いたデータのアンパッキング.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            this.target_player_id = Convert.ToInt32(obj[count++]);
            // Convert.ToInt64 matches the long type, so a date beyond the int range is kept whole.
            // The id before it and the answer after it are read as ints, in the same order Pack
            // added them.
            this.register_date = Convert.ToInt64(obj[count++]);
            this.answer = Convert.ToInt32(obj[count++]);
        }

        #endregion
    }
}
