/*
 * Asynchronous "facebook_callback" request that appends ten string fields after the base fields.
 * IsValid requires callback_name, callback_params, state, return_name and return_params to be
 * neither null nor empty, while code and the four error fields may hold anything. The ten fields
 * keep one order in ToURLQuery, Pack and Unpack, and Unpack decodes each from a UTF-8 byte array.
 */
using System.Collections.Generic;
using System.Text;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
    public class ReqWebviewFacebookCallback : ReqWebviewBase
    {
        public ReqWebviewFacebookCallback() : base()
        {
        }

        // API固有名
        public override string ApiName
        {
            get { return "facebook_callback"; }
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
        // 認可コード。
        public string code { get; set; }
        // 同じ状態かチェックするための推測不能な値。
        public string state { get; set; }
        // エラーコード。
        public string error { get; set; }
        // エラーコード。
        public string error_code { get; set; }
        // エラーの説明。
        public string error_description { get; set; }
        // エラーの理由。
        public string error_reason { get; set; }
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

            // 同じ状態かチェックするための推測不能な値。
            if (!IsValid_string(state, true)) return false;

            // 戻り先名。
            if (!IsValid_string(return_name, true)) return false;

            // 戻り先パラメータ。
            if (!IsValid_string(return_params, true)) return false;

            // Reached only when the base passes and the five required strings are non-empty. For
            // example, state = "" fails here even when code is set.
            return true;
        }

        // URLクエリ変換
        public override string ToURLQuery()
        {
            StringBuilder sb = new StringBuilder();
            // 親
            sb.Append( base.ToURLQuery() );
            // Values are concatenated as they are, so a null field shows up as an empty value such
            // as "&error=". With every field null, the tail reads
            // "callback_name=&callback_params=&code=&state=...".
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
            // 認可コード。
            sb.Append("&code=" + code);
            // 同じ状態かチェックするための推測不能な値。
            sb.Append("&state=" + state);
            // エラーコード。
            sb.Append("&error=" + error);
            // エラーコード。
            sb.Append("&error_code=" + error_code);
            // エラーの説明。
            sb.Append("&error_description=" + error_description);
            // エラーの理由。
            sb.Append("&error_reason=" + error_reason);
            // 戻り先名。
            sb.Append("&return_name=" + return_name);
            // 戻り先パラメータ。
            sb.Append("&return_params=" + return_params);
            return sb.ToString();
        }

        // バイナリにパッキング
        public override object[] Pack()
        {
			// Entries 20 to 29 hold the ten strings in query order, each stored as a string
			// reference that may be null.
			List<object> list = new List<object>();
            // 親
            list.AddRange(base.Pack());
            // コールバック名。
            list.Add(callback_name);
            // コールバックパラメータ。
            list.Add(callback_params);
            // 認可コード。
            list.Add(code);
            // 同じ状態かチェックするための推測不能な値。
            list.Add(state);
            // エラーコード。
            list.Add(error);
            // エラーコード。
            list.Add(error_code);
            // エラーの説明。
            list.Add(error_description);
            // エラーの理由。
            list.Add(error_reason);
            // 戻り先名。
            list.Add(return_name);
            // 戻り先パラメータ。
            list.Add(return_params);
            // Unpack reads indices 20 to 29 in this same order. Any element there that is not a
            // byte[] becomes null through the as-cast and makes GetString throw.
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
            // 認可コード。
            code = Encoding.UTF8.GetString(obj[count++] as byte[]);
            // 同じ状態かチェックするための推測不能な値。
            state = Encoding.UTF8.GetString(obj[count++] as byte[]);
            // エラーコード。
            error = Encoding.UTF8.GetString(obj[count++] as byte[]);
            // エラーコード。
            error_code = Encoding.UTF8.GetString(obj[count++] as byte[]);
            // エラーの説明。
            error_description = Encoding.UTF8.GetString(obj[count++] as byte[]);
            // エラーの理由。
            error_reason = Encoding.UTF8.GetString(obj[count++] as byte[]);
            // 戻り先名。
            return_name = Encoding.UTF8.GetString(obj[count++] as byte[]);
            // 戻り先パラメータ。
            return_params = Encoding.UTF8.GetString(obj[count++] as byte[]);
        }

    }
}
