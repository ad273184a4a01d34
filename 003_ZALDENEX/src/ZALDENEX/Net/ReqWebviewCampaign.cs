/*
 * Asynchronous request for the "campaign" API that adds campaign_template_id and account_id after
 * the base fields in the query, in Pack and in Unpack. Validation runs the base checks, then a
 * full-range int check on campaign_template_id; account_id gets no check.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
    public class ReqWebviewCampaign : ReqWebviewBase
    {
        public ReqWebviewCampaign() : base()
        {
        }

        // API固有名
        public override string ApiName
        {
            get { return "campaign"; }
        }

        // コマンド種別
        public override bool IsSync
        {
            get { return false; }
        }

        // キャンペーンテンプレートID。
        public int campaign_template_id { get; set; }
        // アカウントID。
        public string account_id { get; set; }
        
        // パラメータが不正じゃないかチェック
        public override bool IsValid()
        {
            // 親
            if (!base.IsValid()) return false;

            // キャンペーンテンプレートID。
            if (!IsValid_int(campaign_template_id, true, int.MinValue, int.MaxValue)) return false;

            return true;
        }

        // URLクエリ変換
        public override string ToURLQuery()
        {
            StringBuilder sb = new StringBuilder();
            // 親
            sb.Append( base.ToURLQuery() );
            // The base query always starts with player_id, so the builder is non-empty here and
            // the join character is '&'. The result ends like
            // "...&session_id=7&campaign_template_id=12&account_id=abc".
            if (sb.Length > 0)
            {
                sb.Append("&");
            }
            else
            {
                sb.Append("?");
            }
            // キャンペーンテンプレートID。
            sb.Append("campaign_template_id=" + campaign_template_id);
            // アカウントID。
            sb.Append("&account_id=" + account_id);
            return sb.ToString();
        }

        // バイナリにパッキング
        public override object[] Pack()
        {
			// The base entries fill indices 0 to 19, so campaign_template_id lands at 20 and
			// account_id at 21. Unpack reads them back in that order.
			List<object> list = new List<object>();
            // 親
            list.AddRange(base.Pack());
            // キャンペーンテンプレートID。
            list.Add(campaign_template_id);
            // アカウントID。
            list.Add(account_id);
            return list.ToArray();
        }

        // バイナリからアンパッキング
        public override void Unpack(object[] obj, ref int count)
        {
            // 親
            base.Unpack(obj, ref count);
            // キャンペーンテンプレートID。
            campaign_template_id = Convert.ToInt32(obj[count++]);
            // アカウントID。
            account_id = Encoding.UTF8.GetString(obj[count++] as byte[]);
        }

    }
}
