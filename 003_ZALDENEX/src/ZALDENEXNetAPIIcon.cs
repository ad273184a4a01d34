/*
 * Two thin wrappers for icon server calls, one fetching the icon list and one setting the icon by
 * template id; both report to the callback only whether the response was free of errors.
 */
using UnityEngine;


using ZALDENEX.Net;



public class ZALDENEXNetAPIIcon
{
    public ZALDENEXNetAPIIcon()
    {
    }


    public void RequestApiIconGetList(System.Action<bool> didLoad)
    {
        ReqApiIconGetList req = NetCommand.REQ_API_ICON_GET_LIST.ToRequest() as ReqApiIconGetList;

        req.ConnectToServer((res) =>
        {
            didLoad(!res.IsError);
        });
    }

    public void RequestApiIconSet(int templateID, System.Action<bool> didLoad)
    {
        ReqApiIconSet req = NetCommand.REQ_API_ICON_SET.ToRequest() as ReqApiIconSet;
        req.icon_template_id = templateID;

        req.ConnectToServer((res) =>
        {
            didLoad(!res.IsError);
        });
    }
}
