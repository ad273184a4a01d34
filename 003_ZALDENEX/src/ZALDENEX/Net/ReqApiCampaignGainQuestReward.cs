/*
 * Request for the reward of one campaign quest, identified by a campaign template ID and a quest
 * ID. Validation, the POST body, Pack and Unpack each call the base version first and then handle
 * the two IDs, so the common fields keep their positions and the IDs follow them.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
    /// <summary>
    /// キャンペーンのクエスト完了報酬を受け取るリクエスト用API.
    /// </summary>
    public class ReqApiCampaignGainQuestReward : ReqApiBase
    {
        //-------------------------------------------
        // constructors.
        //-------------------------------------------

        /// <summary>
        /// Constructor.
        /// </summary>
        public ReqApiCampaignGainQuestReward()
            : base()
        {
        }

        
        //-------------------------------------------
        // propaties.
        //-------------------------------------------

        /// <summary>
        /// リクエスト時のコマンド.
        /// </summary>
        public override String ApiName { get { return "campaign_gain_quest_reward"; } }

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


        //-------------------------------------------
        // functions.
        //-------------------------------------------

        /// <summary>
        /// データの検証を行います.
        /// </summary>
        /// <returns>エラーが無い場合はtrue.</returns>
        public override bool IsValid()
        {
            // Base checks run first, so an os outside 1..3 fails before either ID is looked at.
            // Both IDs use the full int range, so any value passes, including 0 and negatives.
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
            // The base body is never empty because it begins with debug=, so exactly one '&' is
            // always added. Example tail:
            // "&session_id=3&campaign_template_id=10&campaign_quest_id=2".
            if (sb.Length > 0)
            {
                sb.Append("&");
            }
            sb.Append("campaign_template_id=" + this.campaign_template_id);
            sb.Append("&campaign_quest_id=" + this.campaign_quest_id);

            return sb.ToString();
        }

        /// <summary>
        /// 配列データにパック.
        /// </summary>
        public override object[] Pack()
        {
            List<object> data = new List<object>();

            // The base values fill indices 0..19, which puts the template ID at 20 and the quest
            // ID at 21. Unpack must read them in that order.
            data.AddRange(base.Pack());
            data.Add(campaign_template_id);
            data.Add(campaign_quest_id);

            return data.ToArray();
        }

        /// <summary>
        /// 配列データからアンパック.
        /// </summary>
        public override void Unpack(object[] obj, ref int count)
        {
            // The base Unpack advances count past its 20 entries before these two reads, so a
            // count of 0 going in ends at 22.
            base.Unpack((object[])obj, ref count);
            campaign_template_id = Convert.ToInt32(obj[count++]);
            campaign_quest_id = Convert.ToInt32(obj[count++]);
        }
    }
}
