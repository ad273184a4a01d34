/*
 * Asynchronous "error" request that adds a result_code int after the base fields in the query, in
 * Pack and in Unpack; any int value passes its check.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
    public class ReqWebviewError : ReqWebviewBase
    {
        public ReqWebviewError() : base()
        {
        }

        // API固有名
        public override string ApiName
        {
            get { return "error"; }
        }

        // コマンド種別
        public override bool IsSync
        {
            get { return false; }
        }

        // 処理結果状態コード。
        public int result_code { get; set; }
        
        // パラメータが不正じゃないかチェック
        public override bool IsValid()
        {
            // 親
            if (!base.IsValid()) return false;

            // 処理結果状態コード。
            if (!IsValid_int(result_code, true, int.MinValue, int.MaxValue)) return false;

            return true;
        }

        // URLクエリ変換
        public override string ToURLQuery()
        {
            StringBuilder sb = new StringBuilder();
            // 親
            sb.Append( base.ToURLQuery() );
            // The base query comes first, so the separator is '&'. result_code 500, for example,
            // gives "...&session_id=3&result_code=500".
            if (sb.Length > 0)
            {
                sb.Append("&");
            }
            else
            {
                sb.Append("?");
            }
            // 処理結果状態コード。
            sb.Append("result_code=" + result_code);
            return sb.ToString();
        }

        // バイナリにパッキング
        public override object[] Pack()
        {
			// result_code becomes entry 20, after the 20 base entries, and Unpack reads it there
			// with Convert.ToInt32.
			List<object> list = new List<object>();
            // 親
            list.AddRange(base.Pack());
            // 処理結果状態コード。
            list.Add(result_code);
            return list.ToArray();
        }

        // バイナリからアンパッキング
        public override void Unpack(object[] obj, ref int count)
        {
            // 親
            base.Unpack(obj, ref count);
            // 処理結果状態コード。
            result_code = Convert.ToInt32(obj[count++]);
        }

    }
}
