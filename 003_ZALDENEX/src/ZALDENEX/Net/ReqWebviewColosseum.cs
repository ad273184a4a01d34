/*
 * Asynchronous "colosseum" request that appends colosseum_template_id after the base fields in
 * every form. Its extra check covers the full int range, so only the base os check can reject the
 * request.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
    public class ReqWebviewColosseum : ReqWebviewBase
    {
        public ReqWebviewColosseum() : base()
        {
        }

        // API固有名
        public override string ApiName
        {
            get { return "colosseum"; }
        }

        // コマンド種別
        public override bool IsSync
        {
            get { return false; }
        }

        // コロッセオテンプレートID。
        public int colosseum_template_id { get; set; }
        
        // パラメータが不正じゃないかチェック
        public override bool IsValid()
        {
            // 親
            if (!base.IsValid()) return false;

            // コロッセオテンプレートID。
            if (!IsValid_int(colosseum_template_id, true, int.MinValue, int.MaxValue)) return false;

            return true;
        }

        // URLクエリ変換
        public override string ToURLQuery()
        {
            StringBuilder sb = new StringBuilder();
            // 親
            sb.Append( base.ToURLQuery() );
            // The base query is never empty, so '&' joins it. A template ID of 5 makes the query
            // end with "&colosseum_template_id=5".
            if (sb.Length > 0)
            {
                sb.Append("&");
            }
            else
            {
                sb.Append("?");
            }
            // コロッセオテンプレートID。
            sb.Append("colosseum_template_id=" + colosseum_template_id);
            return sb.ToString();
        }

        // バイナリにパッキング
        public override object[] Pack()
        {
			// Packs 21 entries: the 20 from the base, then colosseum_template_id at index 20.
			// Unpack reads that entry once the base has advanced count to 20.
			List<object> list = new List<object>();
            // 親
            list.AddRange(base.Pack());
            // コロッセオテンプレートID。
            list.Add(colosseum_template_id);
            return list.ToArray();
        }

        // バイナリからアンパッキング
        public override void Unpack(object[] obj, ref int count)
        {
            // 親
            base.Unpack(obj, ref count);
            // コロッセオテンプレートID。
            colosseum_template_id = Convert.ToInt32(obj[count++]);
        }

    }
}
