/*
 * Request for the quest list of one campaign, identified only by its template ID. Validation, the
 * POST body, Pack and Unpack each delegate to the base request first and then add the template ID,
 * which ends up as the last POST field and at packed index 20.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
    /// <summary>
    /// キャンペーンのクエストリストを取得するリクエスト用API.
    /// </summary>
    public class ReqApiCampaignGetQuestList : ReqApiBase
    {
        //-------------------------------------------
        // constructors.
        //-------------------------------------------

        /// <summary>
        /// Constructor.
        /// </summary>
        public ReqApiCampaignGetQuestList()
            : base()
        {
        }


        //-------------------------------------------
        // propaties.
        //-------------------------------------------

        /// <summary>
        /// リクエスト時のコマンド.
        /// </summary>
        public override String ApiName { get { return "campaign_get_quest_list"; } }

        /// <summary>
        /// 通信情報のみ操作する場合かどうかのフラグ.
        /// </summary>
        public override bool IsSync { get { return false; } }


        /// <summary>
        /// キャンペーンテンプレートID.
        /// </summary>
        public int campaign_template_id { get; set; }


        //-------------------------------------------
        // functions.
        //-------------------------------------------

        /// <summary>
        /// データの検証を行います.
        /// </summary>
        /// <returns>エラーが無い場合はtrue.</returns>
        public override bool IsValid()
        {
            // Runs the base check first. The template ID check uses the full int range, so only
            // the base check can make this return false.
            if (!base.IsValid())
            {
                return false;
            }
            if (!IsValid_int(campaign_template_id, true))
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
            // The base body is never empty, so this always adds the '&', giving
            // "…&session_id=0&campaign_template_id=7".
            if (sb.Length > 0)
            {
                sb.Append("&");
            }
            sb.Append("campaign_template_id=" + this.campaign_template_id);

            return sb.ToString();
        }

        /// <summary>
        /// 配列データにパック.
        /// </summary>
        public override object[] Pack()
        {
            List<object> data = new List<object>();

            // The 20 base entries come first, so the template ID sits at index 20, where Unpack
            // expects it.
            data.AddRange(base.Pack());
            data.Add(campaign_template_id);

            return data.ToArray();
        }

        /// <summary>
        /// 配列データからアンパック.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            // The base moves count past its 20 entries, and the template ID read then advances it
            // by one more, for example from 0 to 21 overall.
            base.Unpack((object[])obj, ref count);
            campaign_template_id = Convert.ToInt32(obj[count++]);
        }
    }
}
