/*
 * Request that advances a campaign mission, identified by template, quest and mission IDs and
 * carrying three flags: direction, success and use. Each override calls the base request first and
 * then handles these six fields in one order. Validation, the POST body and the packed array
 * therefore line up, with the fields at packed indices 20 to 25. Only the three flags are
 * range-checked, each to 0 or 1.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
    /// <summary>
    /// キャンペーンのミッションを進行するリクエスト用API.
    /// </summary>
    public class ReqApiCampaignMissionProcess : ReqApiBase
    {
        //-------------------------------------------
        // constructors.
        //-------------------------------------------

        /// <summary>
        /// Constructor.
        /// </summary>
        public ReqApiCampaignMissionProcess()
            : base()
        {
        }

        
        //-------------------------------------------
        // propaties.
        //-------------------------------------------

        /// <summary>
        /// リクエスト時のコマンド.
        /// </summary>
        public override String ApiName { get { return "campaign_mission_process"; } }

        /// <summary>
        /// 通信情報のみ操作する場合かどうかのフラグ.
        /// </summary>
        public override bool IsSync { get { return false; } }


        /// <summary>
        /// キャンペーンテンプレートID.
        /// </summary>
        public int campaign_template_id { get; set; }
        /// <summary>
        /// キャンペーンクエストID.
        /// </summary>
        public int campaign_quest_id { get; set; }
        /// <summary>
        /// キャンペーンミッションID.
        /// </summary>
        public int campaign_mission_id { get; set; }
        /// <summary>
        /// 進行方向(0または1).
        /// </summary>
        public int direction { get; set; }
        /// <summary>
        /// ミッションが成功したかどうか.
        /// </summary>
        public int success { get; set; }
        /// <summary>
        /// 使用するかどうか(0または1).
        /// </summary>
        public int use { get; set; }


        //-------------------------------------------
        // functions.
        //-------------------------------------------

        /// <summary>
        /// データの検証を行います.
        /// </summary>
        /// <returns>エラーが無い場合はtrue.</returns>
        public override bool IsValid()
        {
            // The base check runs first. If it fails, none of the fields here are checked.
            if (!base.IsValid())
            {
                return false;
            }
            // The three IDs use the full int range, so they pass for any value.
            if (!IsValid_int(campaign_template_id, true))
            {
                return false;
            }
            if (!IsValid_int(campaign_quest_id, true))
            {
                return false;
            }
            if (!IsValid_int(campaign_mission_id, true))
            {
                return false;
            }
            // direction, success and use each accept only 0 or 1. For example, success = 2 or use
            // = -1 makes IsValid return false. Passing false for bRequired does not relax this
            // range.
            if (!IsValid_int(direction, false, 0, 1))
            {
                return false;
            }
            if (!IsValid_int(success, false, 0, 1))
            {
                return false;
            }
            if (!IsValid_int(use, false, 0, 1))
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
            // The base body always starts with debug=, so the separator is always added before
            // campaign_template_id.
            if (sb.Length > 0)
            {
                sb.Append("&");
            }
            sb.Append("campaign_template_id=" + this.campaign_template_id);
            sb.Append("&campaign_quest_id=" + this.campaign_quest_id);
            sb.Append("&campaign_mission_id=" + this.campaign_mission_id);
            // The flags are sent as their numbers, for example "&direction=1&success=0&use=1".
            sb.Append("&direction=" + this.direction);
            sb.Append("&success=" + this.success);
            sb.Append("&use=" + this.use);

            return sb.ToString();
        }

        /// <summary>
        /// 配列データにパック.
        /// </summary>
        public override object[] Pack()
        {
            List<object> data = new List<object>();

            // The base takes indices 0..19. The IDs follow at 20 to 22, and direction, success and
            // use at 23, 24 and 25.
            data.AddRange(base.Pack());
            data.Add(campaign_template_id);
            data.Add(campaign_quest_id);
            data.Add(campaign_mission_id);
            data.Add(direction);
            data.Add(success);
            data.Add(use);

            return data.ToArray();
        }

        /// <summary>
        /// 配列データからアンパック.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            // The base reads the 20 common entries and leaves count at the template ID. The six
            // reads below then advance it to 26 when it started at 0.
            base.Unpack((object[])obj, ref count);
            campaign_template_id = Convert.ToInt32(obj[count++]);
            campaign_quest_id = Convert.ToInt32(obj[count++]);
            campaign_mission_id = Convert.ToInt32(obj[count++]);
            // The flags are read in the order Pack appended them. The same 0..1 limit is not
            // applied here, so an unpacked value of 2 stays as is until IsValid is called.
            direction = Convert.ToInt32(obj[count++]);
            success = Convert.ToInt32(obj[count++]);
            use = Convert.ToInt32(obj[count++]);
        }
    }
}
