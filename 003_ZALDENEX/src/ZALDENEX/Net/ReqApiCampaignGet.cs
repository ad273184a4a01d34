using UnityEngine;
using System;

namespace ZALDENEX.Net
{
    /// <summary>
    /// キャンペーン詳細情報を取得に関するリクエスト用API.
    /// </summary>
    public class ReqApiCampaignGet : ReqApiBase
    {
        //-------------------------------------------
        // constructors.
        //-------------------------------------------

        /// <summary>
        /// Constructor.
        /// </summary>
        public ReqApiCampaignGet()
            : base()
        {
        }

        
        //-------------------------------------------
        // propaties.
        //-------------------------------------------

        /// <summary>
        /// リクエスト時のコマンド.
        /// </summary>
        public override String ApiName { get { return "campaign_get"; } }

        /// <summary>
        /// 通信情報のみ操作する場合かどうかのフラグ.
        /// </summary>
        public override bool IsSync { get { return false; } }
    }
}
