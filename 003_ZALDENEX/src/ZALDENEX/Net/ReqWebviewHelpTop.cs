/*
 * Asynchronous request for the "help_top" API that adds no fields and relies wholly on the base
 * class.
 */
using Ionic.Zlib;

namespace ZALDENEX.Net
{
    public class ReqWebviewHelpTop : ReqWebviewBase
    {
        public ReqWebviewHelpTop() : base()
        {
        }

        // API固有名
        public override string ApiName
        {
            get { return "help_top"; }
        }

        // コマンド種別
        public override bool IsSync
        {
            get { return false; }
        }
    }
}
