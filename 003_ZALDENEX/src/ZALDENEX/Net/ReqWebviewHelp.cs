/*
 * Asynchronous "help" request that appends one int, index, after the base fields. The index check
 * spans the full int range, so negative values such as -1 pass.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
    public class ReqWebviewHelp : ReqWebviewBase
    {
        public ReqWebviewHelp() : base()
        {
        }

        // API固有名
        public override string ApiName
        {
            get { return "help"; }
        }

        // コマンド種別
        public override bool IsSync
        {
            get { return false; }
        }

        // FAQリストのインデックス。
        public int index { get; set; }
        
        // パラメータが不正じゃないかチェック
        public override bool IsValid()
        {
            // 親
            if (!base.IsValid()) return false;

            // FAQリストのインデックス。
            if (!IsValid_int(index, true, int.MinValue, int.MaxValue)) return false;

            return true;
        }

        // URLクエリ変換
        public override string ToURLQuery()
        {
            StringBuilder sb = new StringBuilder();
            // 親
            sb.Append( base.ToURLQuery() );
            // '&' separates the base query from "index=", because the base query is never empty.
            if (sb.Length > 0)
            {
                sb.Append("&");
            }
            else
            {
                sb.Append("?");
            }
            // FAQリストのインデックス。
            sb.Append("index=" + index);
            return sb.ToString();
        }

        // バイナリにパッキング
        public override object[] Pack()
        {
			// index becomes entry 20 and is read back in Unpack with Convert.ToInt32.
			List<object> list = new List<object>();
            // 親
            list.AddRange(base.Pack());
            // FAQリストのインデックス。
            list.Add(index);
            return list.ToArray();
        }

        // バイナリからアンパッキング
        public override void Unpack(object[] obj, ref int count)
        {
            // 親
            base.Unpack(obj, ref count);
            // FAQリストのインデックス。
            index = Convert.ToInt32(obj[count++]);
        }

    }
}
