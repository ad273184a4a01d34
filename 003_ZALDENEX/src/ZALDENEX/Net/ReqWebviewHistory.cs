/*
 * Asynchronous "history" request that appends offset and count after the base fields. count is one
 * of the few bounded values: IsValid rejects it outside 0 to 50, so 50 passes and 51 fails. offset
 * takes any int.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
    public class ReqWebviewHistory : ReqWebviewBase
    {
        public ReqWebviewHistory() : base()
        {
        }

        // API固有名
        public override string ApiName
        {
            get { return "history"; }
        }

        // コマンド種別
        public override bool IsSync
        {
            get { return false; }
        }

        // 開始位置。
        public int offset { get; set; }
        // 取得数。
        public int count { get; set; }
        
        // パラメータが不正じゃないかチェック
        public override bool IsValid()
        {
            // 親
            if (!base.IsValid()) return false;

            // 開始位置。
            if (!IsValid_int(offset, true, int.MinValue, int.MaxValue)) return false;

            // 取得数。
            if (!IsValid_int(count, true, 0, 50)) return false;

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
            // 開始位置。
            sb.Append("offset=" + offset);
            // 取得数。
            sb.Append("&count=" + count);
            return sb.ToString();
        }

        // バイナリにパッキング
        public override object[] Pack()
        {
			// offset is entry 20 and count is entry 21, matching their order in the query.
			List<object> list = new List<object>();
            // 親
            list.AddRange(base.Pack());
            // 開始位置。
            list.Add(offset);
            // 取得数。
            list.Add(count);
            // In Unpack the ref parameter named count hides this property. The property is
            // therefore written as this.count, while the bare count is the read index.
            return list.ToArray();
        }

        // バイナリからアンパッキング
        public override void Unpack(object[] obj, ref int count)
        {
            // 親
            base.Unpack(obj, ref count);
            // 開始位置。
            offset = Convert.ToInt32(obj[count++]);
            // 取得数。
            this.count = Convert.ToInt32(obj[count++]);
        }

    }
}
