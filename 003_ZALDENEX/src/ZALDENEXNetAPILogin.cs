/*
 * Wraps the login bonus, login campaign and birth date registration calls. Only the campaign call
 * returns data to the caller, a present pulled out of the response's result objects.
 */
using UnityEngine;


using ZALDENEX.Net;



public class ZALDENEXNetAPILogin
{
    public ZALDENEXNetAPILogin()
    {
    }

    public void RequestLoginBonusGain(System.Action<bool> didLoad)
    {
        var req = NetCommand.REQ_API_LOGINBONUS_GAIN.ToRequest() as ReqApiLoginbonusGain;
        req.ConnectToServer((res) =>
        {
            didLoad(!res.IsError);
        });
    }

    public void RequestLoginCampaignGain(System.Action<bool, RocPresentInfo> didLoad)
    {
        // present stays null unless the response has no error, so on failure the callback receives
        // null.
        RocPresentInfo present = null;
        var req = NetCommand.REQ_API_LOGINCAMPAIGN_GAIN.ToRequest() as ReqApiLogincampaignGain;
        req.ConnectToServer((res) =>
        {
            if (!res.IsError)
            {
                present = res.ResultObjects.Find(i => i.Key == ServerClassCode.RocPresentInfo).Value as RocPresentInfo;
            }
            didLoad(!res.IsError, present);
        });
    }

    public void RequestUserRegisterBirthDatetime(int BirtyDayType, System.Action<bool> didLoad)
    {
        var req = NetCommand.REQ_API_USER_REGISTER_BIRTH_DATETIME.ToRequest() as ReqApiUserRegisterBirthDatetime;
        // The int argument is stored unchanged in birth_datetime.
        req.birth_datetime = BirtyDayType;
        req.ConnectToServer((res) =>
        {
            didLoad(!res.IsError);
        });
    }
}
