/*
 * Asynchronous request for the "error_maintenance" API that adds no fields and inherits all
 * validation and serialization from the base.
 */
using Ionic.Zlib;

namespace ZALDENEX.Net
{
    public class ReqWebviewErrorMaintenance : ReqWebviewBase
    {
        public ReqWebviewErrorMaintenance() : base()
        {
        }

        // API固有名
        public override string ApiName
        {
            get { return "error_maintenance"; }
        }

        // コマンド種別
        public override bool IsSync
        {
            get { return false; }
        }
    }
}
