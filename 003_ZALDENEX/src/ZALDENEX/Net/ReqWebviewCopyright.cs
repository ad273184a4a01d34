using Ionic.Zlib;

namespace ZALDENEX.Net
{
    public class ReqWebviewCopyright : ReqWebviewBase
    {
        public ReqWebviewCopyright() : base()
        {
        }

        // API固有名
        public override string ApiName
        {
            // Endpoint name for this request.
            get { return "copyright"; }
        }

        // コマンド種別
        public override bool IsSync
        {
            get { return false; }
        }
    }
}
