/*
 * Request to enter one campaign mission, addressed by template, quest and mission IDs plus a room
 * index. Every override calls the base request first and then handles these four fields in one
 * fixed order. Validation, the POST body and the packed array therefore agree, with the four
 * fields at packed indices 20 to 23.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
    /// <summary>
    /// キャンペーンのミッションに挑戦するリクエスト用API.
    /// </summary>
    public class ReqApiCampaignMissionEnter : ReqApiBase
    {
        //-------------------------------------------
        // constructors.
        //-------------------------------------------

        /// <summary>
        /// Constructor.
        /// </summary>
        public ReqApiCampaignMissionEnter()
            : base()
        {
        }

        
        //-------------------------------------------
        // propaties.
        //-------------------------------------------

        /// <summary>
        /// リクエスト時のコマンド.
        /// </summary>
        public override String ApiName { get { return "campaign_mission_enter"; } }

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
        /// ルーム番号.
        /// </summary>
        public int room_index { get; set; }


        //-------------------------------------------
        // functions.
        //-------------------------------------------

        /// <summary>
        /// データの検証を行います.
        /// </summary>
        /// <returns>エラーが無い場合はtrue.</returns>
        public override bool IsValid()
        {
            // Base checks run first and stop at the first failure. The four fields here use the
            // full int range, so after the base passes, they never cause a rejection.
            if (!base.IsValid())
            {
                return false;
            }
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
            // room_index has no range limit here, so any int, including a negative one, passes.
            if (!IsValid_int(room_index, true))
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
            // Always true because the base body starts with debug=. Example tail:
            // "&campaign_template_id=1&campaign_quest_id=2&campaign_mission_id=3&room_index=0".
            if (sb.Length > 0)
            {
                sb.Append("&");
            }
            sb.Append("campaign_template_id=" + this.campaign_template_id);
            sb.Append("&campaign_quest_id=" + this.campaign_quest_id);
            sb.Append("&campaign_mission_id=" + this.campaign_mission_id);
            sb.Append("&room_index=" + this.room_index);

            return sb.ToString();
        }

        /// <summary>
        /// 配列データにパック.
        /// </summary>
        public override object[] Pack()
        {
            List<object> data = new List<object>();

            // The base fills indices 0..19, followed by the template ID at 20, the quest ID at 21,
            // the mission ID at 22 and room_index at 23. Unpack reads them in that same order.
            data.AddRange(base.Pack());
            data.Add(campaign_template_id);
            data.Add(campaign_quest_id);
            data.Add(campaign_mission_id);
            data.Add(room_index);

            return data.ToArray();
        }

        /// <summary>
        /// 配列データからアンパック.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            // The base leaves count at the first campaign field, and the four reads advance it by
            // 4. With count 0 going in, it ends at 24.
            base.Unpack((object[])obj, ref count);
            campaign_template_id = Convert.ToInt32(obj[count++]);
            campaign_quest_id = Convert.ToInt32(obj[count++]);
            campaign_mission_id = Convert.ToInt32(obj[count++]);
            room_index = Convert.ToInt32(obj[count++]);
        }
    }
}
