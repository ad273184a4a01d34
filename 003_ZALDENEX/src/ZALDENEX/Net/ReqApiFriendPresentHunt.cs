/*
 * Builds the friend_present_hunt request from three ints: target_player_id, hunt_template_id and
 * hunt_card_index. IsValid checks them after the base in that order, and ToPostData writes them as
 * three query pairs. Pack and Unpack carry them after the base data in the same sequence, which
 * must match on both sides since elements are tied to properties only by position.
 */
namespace ZALDENEX.Net
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// API連接リクエスト. いいね応援の選択リアクション
    /// </summary>
    public class ReqApiFriendPresentHunt : ReqApiBase
    {
        /// <summary>
        /// All three ids start at 0, so an unset request posts
        /// "target_player_id=0&amp;hunt_template_id=0&amp;hunt_card_index=0" after any base text.
        /// </summary>
        public ReqApiFriendPresentHunt() { }

        /// <summary>
        /// GAE: API名
        /// </summary>
        public override string ApiName { get { return "friend_present_hunt"; } }

        /// <summary>
        /// GAE: 同期
        /// </summary>
        public override bool IsSync { get { return false; } }

        /// <summary>
        /// 応援対象プレイヤーID
        /// </summary>
        public int target_player_id { get; set; }

        /// <summary>
        /// ハントテンプレートID
        /// </summary>
        public int hunt_template_id { get; set; }

        /// <summary>
        /// ハントカードID
        /// </summary>
        public int hunt_card_index { get; set; }

        #region func

        /// <summary>
        /// 必須パラメータのチェック
        /// </summary>
        /// <returns>true:OK</returns>
        public override bool IsValid()
        {
            if (!base.IsValid()) { return false; }
            if (!IsValid_int(this.target_player_id, true, Int32.MinValue, Int32.MaxValue)) { return false; }
            if (!IsValid_int(this.hunt_template_id, true, Int32.MinValue, Int32.MaxValue)) { return false; }
            // The bounds on each int span the full range, and the first check to fail ends the
            // method.
            if (!IsValid_int(this.hunt_card_index, true, Int32.MinValue, Int32.MaxValue)) { return false; }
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
            if (postData.Length > 0) { postData.Append("&"); }
            postData.Append("target_player_id=" + this.target_player_id);
            postData.Append("&hunt_template_id=" + this.hunt_template_id);
            postData.Append("&hunt_card_index=" + this.hunt_card_index);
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
            lst.Add(this.hunt_template_id);
            lst.Add(this.hunt_card_index);
            return lst.ToArray();
        }

        /// <summary>
        /// (受信用) META情報を除いたデータのアンパッキング.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            // Starting from the index the base leaves, these reads use three consecutive elements.
            // If the base stops at 4, the values come from 4, 5 and 6, and count ends at 7.
            this.target_player_id = Convert.ToInt32(obj[count++]);
            this.hunt_template_id = Convert.ToInt32(obj[count++]);
            this.hunt_card_index = Convert.ToInt32(obj[count++]);
        }

        #endregion
    }
}
