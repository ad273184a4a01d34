namespace ZALDENEX.Net
{
    /// <summary>
    /// API連接リクエスト. おすすめプレイヤー検索
    /// </summary>
    public class ReqApiFriendSearchRecommended : ReqApiBase
    {
        /// <summary>
        /// Sends no fields beyond those of ReqApiBase; all behaviour comes from the base class.
        /// </summary>
        public ReqApiFriendSearchRecommended() { }

        /// <summary>
        /// GAE: API名
        /// </summary>
        public override string ApiName { get { return "friend_search_recommended"; } }

        /// <summary>
        /// GAE: 同期
        /// </summary>
        public override bool IsSync { get { return false; } }
    }
}
