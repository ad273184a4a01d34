/*
 * Request for a page of one team's campaign activity log, selected by template ID, team index, a
 * start offset and a count. The base request's validation, POST body and packed array come first,
 * and these four fields follow in the same order in each. Only count is range-checked, to 0..100.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
    /// <summary>
    /// キャンペーンのアクティビティログを取得するリクエスト用API.
    /// </summary>
    public class ReqApiCampaignGetActivityLog : ReqApiBase
    {
        //-------------------------------------------
        // constructors.
        //-------------------------------------------

        /// <summary>
        /// Constructor.
        /// </summary>
        public ReqApiCampaignGetActivityLog()
            : base()
        {
        }


        //-------------------------------------------
        // propaties.
        //-------------------------------------------

        /// <summary>
        /// リクエスト時のコマンド.
        /// </summary>
        public override String ApiName { get { return "campaign_get_activity_log"; } }

        /// <summary>
        /// 通信情報のみ操作する場合かどうかのフラグ.
        /// </summary>
        public override bool IsSync { get { return false; } }


        /// <summary>
        /// キャンペーンテンプレートID.
        /// </summary>
        public int campaign_template_id { get; set; }
        /// <summary>
        /// チーム番号.
        /// </summary>
        public int team_index { get; set; }
        /// <summary>
        /// アクティビティログの取得を開始するインデックス.
        /// </summary>
        public int offset { get; set; }
        /// <summary>
        /// アクティビティログの取得数.
        /// </summary>
        public int count { get; set; }


        //-------------------------------------------
        // functions.
        //-------------------------------------------

        /// <summary>
        /// データの検証を行います.
        /// </summary>
        /// <returns>エラーが無い場合はtrue.</returns>
        public override bool IsValid()
        {
            // The base check runs first. If os is out of range, the request fails before any field
            // here is checked.
            if (!base.IsValid())
            {
                return false;
            }
            if (!IsValid_int(campaign_template_id, true))
            {
                return false;
            }
            if (!IsValid_int(team_index, true))
            {
                return false;
            }
            // offset has no lower bound here, so a negative start index passes validation.
            if (!IsValid_int(offset, true))
            {
                return false;
            }
            // count must lie in 0..100 inclusive: 0 and 100 pass, while -1 or 101 makes the whole
            // request invalid.
            if (!IsValid_int(count, true, 0, 100))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// POST時のデータを文字列で取得.
        /// </summary>
        /// <returns>POSTデータ文字列.</returns>
        public override string ToPostData()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(base.ToPostData());
            if (sb.Length > 0)
            {
                // The base body is never empty, so the separator is always added before
                // campaign_template_id.
                sb.Append("&");
            }
            sb.Append("campaign_template_id=" + this.campaign_template_id);
            sb.Append("&team_index=" + this.team_index);
            sb.Append("&offset=" + this.offset);
            // this.count is the property value here. The POST order is template ID, team index,
            // offset, count.
            sb.Append("&count=" + this.count);

            return sb.ToString();
        }

        /// <summary>
        /// 配列データにパック.
        /// </summary>
        public override object[] Pack()
        {
            List<object> data = new List<object>();

            // After the 20 base values, the fields land at indices 20..23 in the order Unpack
            // reads them.
            data.AddRange(base.Pack());
            data.Add(campaign_template_id);
            data.Add(team_index);
            data.Add(offset);
            data.Add(count);

            return data.ToArray();
        }

        /// <summary>
        /// 配列データからアンパック.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            // Reads the 20 common entries first and leaves count at the first campaign field.
            base.Unpack((object[])obj, ref count);
            campaign_template_id = Convert.ToInt32(obj[count++]);
            team_index = Convert.ToInt32(obj[count++]);
            offset = Convert.ToInt32(obj[count++]);
            // The parameter named count shadows the property, so obj[count++] uses the running
            // index and this.count is needed to set the property. Without this., the index would
            // be overwritten instead. With count 0 going in, this reads obj[23] and ends at 24.
            this.count = Convert.ToInt32(obj[count++]);
        }
    }
}
