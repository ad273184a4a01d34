namespace ZALDENEX.Net
{
    /// <summary>
    /// API連接リクエスト. いいねポイント消費
    /// </summary>
    public class ReqApiFriendConsumePoint : ReqApiBase
    {
        /// <summary>
        /// Sends no fields beyond those of ReqApiBase; validation and serialization come entirely
        /// from the base.
        /// </summary>
        public ReqApiFriendConsumePoint() { }

        /// <summary>
        /// GAE: API名
        /// </summary>
        public override string ApiName { get { return "friend_consume_point"; } }

        /// <summary>
        /// GAE: 同期
        /// </summary>
        public override bool IsSync { get { return false; } }
    }
}
