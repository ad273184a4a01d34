/*
 * Builds the friend_get_request_list request from an offset and a count. IsValid checks them after
 * the base, giving count the bounds 0 and 40. Both values go after the base data in ToPostData and
 * Pack, and come back in the same order through Unpack.
 */
namespace ZALDENEX.Net
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// API連接リクエスト. 受付一覧取得
    /// </summary>
    public class ReqApiFriendGetRequestList : ReqApiBase
    {
        public ReqApiFriendGetRequestList() { }

        /// <summary>
        /// GAE: API名
        /// </summary>
        public override string ApiName { get { return "friend_get_request_list"; } }

        /// <summary>
        /// GAE: 同期
        /// </summary>
        public override bool IsSync { get { return false; } }

        /// <summary>
        /// 取得オフセット
        /// </summary>
        public int offset { get; set; }

        /// <summary>
        /// 取得数
        /// </summary>
        public int count { get; set; }

        #region func

        /// <summary>
        /// 必須パラメータのチェック
        /// </summary>
        /// <returns>true:OK</returns>
        public override bool IsValid()
        {
            if (!base.IsValid()) { return false; }
            if (!IsValid_int(this.offset, true, Int32.MinValue, Int32.MaxValue)) { return false; }
            // Unlike offset, whose bounds span all ints, count is passed 0 and 40 as its bounds.
            if (!IsValid_int(this.count, true, 0, 40)) { return false; }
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
            // The separator follows only non-empty base text. Offset 40 and count 40 with an empty
            // base post "offset=40&count=40".
            if (postData.Length > 0) { postData.Append("&"); }
            postData.Append("offset=" + this.offset);
            postData.Append("&count=" + this.count);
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
            lst.Add(this.offset);
            lst.Add(this.count);
            return lst.ToArray();
        }

        /// <summary>
        /// (受信用) META情報を除いたデータのアンパッキング.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            this.offset = Convert.ToInt32(obj[count++]);
            // The parameter count shadows the property of the same name. count++ here advances the
            // read index, and only this.count receives the value.
            this.count = Convert.ToInt32(obj[count++]);
        }

        #endregion
    }
}
