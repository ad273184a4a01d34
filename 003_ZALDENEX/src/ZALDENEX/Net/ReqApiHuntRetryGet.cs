namespace ZALDENEX.Net
{
    /// <summary>
    /// API連接リクエスト. ハントリトライ
    /// </summary>
    public class ReqApiHuntRetryGet : ReqApiBase
    {
        /// <summary>
        /// Sends no fields beyond those of ReqApiBase; all behaviour comes from the base class.
        /// </summary>
        public ReqApiHuntRetryGet() { }

        /// <summary>
        /// GAE: API名
        /// </summary>
        public override string ApiName { get { return "hunt_retry_get"; } }

        /// <summary>
        /// GAE: 同期
        /// </summary>
        public override bool IsSync { get { return false; } }
    }
}
