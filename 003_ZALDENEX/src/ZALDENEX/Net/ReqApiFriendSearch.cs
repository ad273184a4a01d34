/*
 * Builds the friend_search request carrying one string, player_name. IsValid checks it after the
 * base, and ToPostData appends it as a query pair. Pack adds the string after the base array, and
 * Unpack decodes it back from a UTF-8 byte array.
 */
namespace ZALDENEX.Net
{
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// API連接リクエスト. プレイヤー検索
    /// </summary>
    public class ReqApiFriendSearch : ReqApiBase
    {
        /// <summary>
        /// player_name is null until set, and ToPostData then posts "player_name=" with an empty
        /// value.
        /// </summary>
        public ReqApiFriendSearch() { }

        /// <summary>
        /// GAE: API名
        /// </summary>
        public override string ApiName { get { return "friend_search"; } }

        /// <summary>
        /// GAE: 同期
        /// </summary>
        public override bool IsSync { get { return false; } }

        /// <summary>
        /// 検索ワード
        /// </summary>
        public string player_name { get; set; }

        #region func

        /// <summary>
        /// 必須パラメータのチェック
        /// </summary>
        /// <returns>true:OK</returns>
        public override bool IsValid()
        {
            if (!base.IsValid()) { return false; }
            if (!IsValid_string(this.player_name, true)) { return false; }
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
            // A separator is added only when the base text is non-empty, so the name pair either
            // starts the query or follows exactly one '&'.
            if (postData.Length > 0) { postData.Append("&"); }
            postData.Append("player_name=" + this.player_name);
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
            lst.Add(this.player_name);
            return lst.ToArray();
        }

        /// <summary>
        /// (受信用) META情報を除いたデータのアンパッキング.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            base.Unpack(obj, ref count);
            // The element is expected as a byte array decoded as UTF-8. Any other type makes 'as'
            // yield null and GetString throw ArgumentNullException.
            this.player_name = System.Text.Encoding.UTF8.GetString(obj[count++] as byte[]);
        }

        #endregion
    }
}
