/*
 * Asynchronous "index" request that adds account_id after the base fields. IsValid leaves it
 * unchecked, so null or empty passes.
 */
using System.Collections.Generic;
using System.Text;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
    public class ReqWebviewIndex : ReqWebviewBase
    {
        public ReqWebviewIndex() : base()
        {
        }

        // API固有名
        public override string ApiName
        {
            get { return "index"; }
        }

        // コマンド種別
        public override bool IsSync
        {
            get { return false; }
        }

        // アカウントID。
        public string account_id { get; set; }
        
        // パラメータが不正じゃないかチェック
        public override bool IsValid()
        {
            // 親
            if (!base.IsValid()) return false;

            return true;
        }

        // URLクエリ変換
        public override string ToURLQuery()
        {
            StringBuilder sb = new StringBuilder();
            // 親
            sb.Append( base.ToURLQuery() );
            // account_id follows the base query after '&'. A null value gives "account_id=" with
            // nothing after it.
            if (sb.Length > 0)
            {
                sb.Append("&");
            }
            else
            {
                sb.Append("?");
            }
            // アカウントID。
            sb.Append("account_id=" + account_id);
            return sb.ToString();
        }

        // バイナリにパッキング
        public override object[] Pack()
        {
			// account_id is entry 20 and is read back in Unpack from a UTF-8 byte array.
			List<object> list = new List<object>();
            // 親
            list.AddRange(base.Pack());
            // アカウントID。
            list.Add(account_id);
            return list.ToArray();
        }

        // バイナリからアンパッキング
        public override void Unpack(object[] obj, ref int count)
        {
            // 親
            base.Unpack(obj, ref count);
            // アカウントID。
            account_id = Encoding.UTF8.GetString(obj[count++] as byte[]);
        }

    }
}
