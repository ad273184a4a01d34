/*
 * Request for the activity list of one team in a campaign, identified by campaign template ID and
 * team index. Each of validation, the POST body, Pack and Unpack runs the base version first and
 * then handles the two extra fields, so packed positions 20 and 21 hold the template ID and the
 * team index.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
    /// <summary>
    /// キャンペーンのアクティビティリストを取得するリクエスト用API.
    /// </summary>
    public class ReqApiCampaignGetActivityList : ReqApiBase
    {
        //-------------------------------------------
        // constructors.
        //-------------------------------------------

        /// <summary>
        /// Constructor.
        /// </summary>
        public ReqApiCampaignGetActivityList()
            : base()
        {
        }

        
        //-------------------------------------------
        // propaties.
        //-------------------------------------------

        /// <summary>
        /// リクエスト時のコマンド.
        /// </summary>
        public override String ApiName { get { return "campaign_get_activity_list"; } }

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


        //-------------------------------------------
        // functions.
        //-------------------------------------------

        /// <summary>
        /// データの検証を行います.
        /// </summary>
        /// <returns>エラーが無い場合はtrue.</returns>
        public override bool IsValid()
        {
            // The base check comes first and is the only one that can reject here. team_index has
            // no range limit, so any int, even a negative one, passes.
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
            // Always true because the base body starts with debug=. The result is a single '&'
            // before campaign_template_id, giving
            // "…&session_id=0&campaign_template_id=5&team_index=1".
            if (sb.Length > 0)
            {
                sb.Append("&");
            }
            sb.Append("campaign_template_id=" + this.campaign_template_id);
            sb.Append("&team_index=" + this.team_index);

            return sb.ToString();
        }

        /// <summary>
        /// 配列データにパック.
        /// </summary>
        public override object[] Pack()
        {
            List<object> data = new List<object>();

            // Base entries take indices 0..19. The template ID goes to 20 and team_index to 21,
            // the same order Unpack reads.
            data.AddRange(base.Pack());
            data.Add(campaign_template_id);
            data.Add(team_index);

            return data.ToArray();
        }

        /// <summary>
        /// 配列データからアンパック.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            // The base call moves count past the 20 common entries, and these two reads advance it
            // to 22 when it started at 0.
            base.Unpack((object[])obj, ref count);
            campaign_template_id = Convert.ToInt32(obj[count++]);
            team_index = Convert.ToInt32(obj[count++]);
        }
    }
}
