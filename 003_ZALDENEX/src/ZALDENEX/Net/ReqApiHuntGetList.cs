namespace ZALDENEX.Net
{
    /// <summary>
    /// API連接リクエスト. ハント一覧取得
    /// </summary>
    public class ReqApiHuntGetList : ReqApiBase
    {
        /// <summary>
        /// Sends no fields beyond those of ReqApiBase; all behaviour comes from the base class.
        /// </summary>
        public ReqApiHuntGetList() { }

        /// <summary>
        /// GAE: API名
        /// </summary>
        public override string ApiName { get { return "hunt_get_list"; } }

        /// <summary>
        /// GAE: 同期
        /// </summary>
        public override bool IsSync { get { return false; } }
    }
}
