/*
 * Asynchronous request for the "census" API with no fields of its own, so validation, query, POST
 * body and packing all come from the base.
 */
using Ionic.Zlib;

namespace ZALDENEX.Net
{
    public class ReqWebviewCensus : ReqWebviewBase
    {
        public ReqWebviewCensus() : base()
        {
        }

        // API固有名
        public override string ApiName
        {
            get { return "census"; }
        }

        // コマンド種別
        public override bool IsSync
        {
            get { return false; }
        }
    }
}
