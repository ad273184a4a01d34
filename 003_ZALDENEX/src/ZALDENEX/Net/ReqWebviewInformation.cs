/*
 * Asynchronous "information" request that appends one int named index after the base fields. It
 * has the same shape as the help request but sends a different API name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
    public class ReqWebviewInformation : ReqWebviewBase
    {
        public ReqWebviewInformation() : base()
        {
        }

        // API固有名
        public override string ApiName
        {
            get { return "information"; }
        }

        // コマンド種別
        public override bool IsSync
        {
            get { return false; }
        }

        // お知らせリストのインデックス。
        public int index { get; set; }
        
        // パラメータが不正じゃないかチェック
        public override bool IsValid()
        {
            // 親
            if (!base.IsValid()) return false;

            // お知らせリストのインデックス。
            if (!IsValid_int(index, true, int.MinValue, int.MaxValue)) return false;

            return true;
        }

        // URLクエリ変換
        public override string ToURLQuery()
        {
            StringBuilder sb = new StringBuilder();
            // 親
            sb.Append( base.ToURLQuery() );
            // The '&' separator follows the never-empty base query. index 2, for example, gives
            // "...&index=2".
            if (sb.Length > 0)
            {
                sb.Append("&");
            }
            else
            {
                sb.Append("?");
            }
            // お知らせリストのインデックス。
            sb.Append("index=" + index);
            return sb.ToString();
        }

        // バイナリにパッキング
        public override object[] Pack()
        {
			// index is entry 20, read back in Unpack with Convert.ToInt32 once the base has
			// consumed indices 0 to 19.
			List<object> list = new List<object>();
            // 親
            list.AddRange(base.Pack());
            // お知らせリストのインデックス。
            list.Add(index);
            return list.ToArray();
        }

        // バイナリからアンパッキング
        public override void Unpack(object[] obj, ref int count)
        {
            // 親
            base.Unpack(obj, ref count);
            // お知らせリストのインデックス。
            index = Convert.ToInt32(obj[count++]);
        }

    }
}
