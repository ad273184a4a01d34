/*
 * Builds the hunt_movie_play request with a single hunt_id. IsValid checks it after the base.
 * ToPostData and Pack place it after the base data, and Unpack reads it from the index the base
 * leaves.
 */
namespace ZALDENEX.Net
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// API連接リクエスト. ハントムービー再生
    /// </summary>
    public class ReqApiHuntMoviePlay : ReqApiBase
    {
        /// <summary>
        /// hunt_id is 0 until set, so a default request posts "hunt_id=0".
        /// </summary>
        public ReqApiHuntMoviePlay() { }

        /// <summary>
        /// GAE: API名
        /// </summary>
        public override string ApiName { get { return "hunt_movie_play"; } }

        /// <summary>
        /// GAE: 同期
        /// </summary>
        public override bool IsSync { get { return false; } }

        /// <summary>
        /// ハント登録ID
        /// </summary>
        public int hunt_id { get; set; }

        #region func

        /// <summary>
        /// 必須パラメータのチェック
        /// </summary>
        /// <returns>true:OK</returns>
        public override bool IsValid()
        {
            if (!base.IsValid()) { return false; }
            if (!IsValid_int(this.hunt_id, true, Int32.MinValue, Int32.MaxValue)) { return false; }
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
            // The '&' is written only when the base text is non-empty, so the query never opens
            // with a separator.
            if (postData.Length > 0) { postData.Append("&"); }
            postData.Append("hunt_id=" + this.hunt_id);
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
            lst.Add(this.hunt_id);
            return lst.ToArray();
        }

        /// <summary>
        /// (受信用) META情報を除いたデータのアンパッキング.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            // One element is read here and count moves one step, leaving it ready for anything
            // read afterwards.
            this.hunt_id = Convert.ToInt32(obj[count++]);
        }

        #endregion
    }
}
