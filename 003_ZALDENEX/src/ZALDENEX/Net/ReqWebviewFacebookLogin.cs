/*
 * Asynchronous "facebook_login" request that adds callback_name, callback_params, return_name and
 * return_params after the base fields. IsValid runs the base checks, then rejects the request when
 * any of the four is null or empty. The query, Pack and Unpack all keep the same four-field order.
 */
using System.Collections.Generic;
using System.Text;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
    public class ReqWebviewFacebookLogin : ReqWebviewBase
    {
        public ReqWebviewFacebookLogin() : base()
        {
        }

        // API固有名
        public override string ApiName
        {
            get { return "facebook_login"; }
        }

        // コマンド種別
        public override bool IsSync
        {
            get { return false; }
        }

        // コールバック名。
        public string callback_name { get; set; }
        // コールバックパラメータ。
        public string callback_params { get; set; }
        // 戻り先名。
        public string return_name { get; set; }
        // 戻り先パラメータ。
        public string return_params { get; set; }
        
        // パラメータが不正じゃないかチェック
        public override bool IsValid()
        {
            // 親
            if (!base.IsValid()) return false;

            // コールバック名。
            if (!IsValid_string(callback_name, true)) return false;

            // コールバックパラメータ。
            if (!IsValid_string(callback_params, true)) return false;

            // 戻り先名。
            if (!IsValid_string(return_name, true)) return false;

            // 戻り先パラメータ。
            if (!IsValid_string(return_params, true)) return false;

            // All four strings passed. A value of only spaces counts as present, because
            // IsValid_string tests only for null or empty.
            return true;
        }

        // URLクエリ変換
        public override string ToURLQuery()
        {
            StringBuilder sb = new StringBuilder();
            // 親
            sb.Append( base.ToURLQuery() );
            if (sb.Length > 0)
            {
                sb.Append("&");
            }
            else
            {
                sb.Append("?");
            }
            // コールバック名。
            sb.Append("callback_name=" + callback_name);
            // コールバックパラメータ。
            sb.Append("&callback_params=" + callback_params);
            // 戻り先名。
            sb.Append("&return_name=" + return_name);
            // 戻り先パラメータ。
            sb.Append("&return_params=" + return_params);
            return sb.ToString();
        }

        // バイナリにパッキング
        public override object[] Pack()
        {
			// Indices 20 to 23 carry the four strings, and Unpack decodes them from UTF-8 byte
			// arrays in that order. Adding a field means appending it at the same place in
			// ToURLQuery, Pack and Unpack.
			List<object> list = new List<object>();
            // 親
            list.AddRange(base.Pack());
            // コールバック名。
            list.Add(callback_name);
            // コールバックパラメータ。
            list.Add(callback_params);
            // 戻り先名。
            list.Add(return_name);
            // 戻り先パラメータ。
            list.Add(return_params);
            return list.ToArray();
        }

        // バイナリからアンパッキング
        public override void Unpack(object[] obj, ref int count)
        {
            // 親
            base.Unpack(obj, ref count);
            // コールバック名。
            callback_name = Encoding.UTF8.GetString(obj[count++] as byte[]);
            // コールバックパラメータ。
            callback_params = Encoding.UTF8.GetString(obj[count++] as byte[]);
            // 戻り先名。
            return_name = Encoding.UTF8.GetString(obj[count++] as byte[]);
            // 戻り先パラメータ。
            return_params = Encoding.UTF8.GetString(obj[count++] as byte[]);
        }

    }
}
