/*
 * Wraps the medal shop list fetch and medal consumption. Consumption turns the server response
 * into a three-way EResCode.
 */
using UnityEngine;


using ZALDENEX.Net;



public class ZALDENEXNetAPIMedal
{
    /// <summary>
    /// eSucceeded has the same value as eSuccess, so the two compare equal and cannot both appear
    /// as switch labels.
    /// </summary>
    public enum EResCode
    {
        /// <summary>
        /// 成功.
        /// </summary>
        eSuccess,

        /// <summary>成功 (eSuccess の別名).</summary>
        eSucceeded = eSuccess,

        /// <summary>
        /// 期間外.
        /// </summary>
        eExpire,

        /// <summary>
        /// 失敗
        /// </summary>
        eFailure,
    }

    public ZALDENEXNetAPIMedal()
    {
    }

    public void RequestMedalGetMedalShopList(System.Action<bool> didLoad)
    {
        var req = NetCommand.REQ_API_MEDAL_GET_MEDAL_SHOP_LIST.ToRequest() as ReqApiMedalGetMedalShopList;
        req.ConnectToServer((res) =>
        {
            didLoad(!res.IsError);
        });
    }

    /// <summary>
    /// Exactly one callback fires. No error yields eSuccess, ERR_SHOP_TIMEOVER yields eExpire, and
    /// any other error yields eFailure.
    /// </summary>
    public void ReqestMedalConsume(int itemTemplateId, System.Action<EResCode> didLoad)
    {
        var req = NetCommand.REQ_API_MEDAL_CONSUME.ToRequest() as ReqApiMedalConsume;
        req.item_template_id = itemTemplateId;
        req.ConnectToServer((res) =>
        {
            if (!res.IsError)
            {
                didLoad(EResCode.eSuccess);
                return;
            }

            if (res.ResultCode == ServerResultCode.ERR_SHOP_TIMEOVER)
            {
                didLoad(EResCode.eExpire);
                return;
            }

            didLoad(EResCode.eFailure);
        });
    }

}
