using ZALDENEX.Net;



/// <summary>
/// Joins the current access host to the relative webview paths built by ZALDENEXWebAPIGame, so each
/// result is a full address for one page.
/// </summary>
public class ZALDENEXWebAPI
{
    static string url
    {
        get { return ZALDENEXNetManager.SharedInstance.ACCESS_URL_HOST; }
    }

    public static string urlIndex()
    {
        return url + ZALDENEXWebAPIGame.Index();
    }

    public static string urlLoginBonus()
    {
        return url + ZALDENEXWebAPIGame.LoginBonus();
    }

    /// <summary>
    /// templateId is not passed on; this returns the same address as urlColosseumTop.
    /// </summary>
    public static string urlColosseum(int templateId)
    {
        return url + ZALDENEXWebAPIGame.ColosseumTop();
    }

    public static string urlColosseumTop()
    {
        return url + ZALDENEXWebAPIGame.ColosseumTop();
    }

    public static string urlColosseumReward(int templateId, int leagueIdx)
    {
        return url + ZALDENEXWebAPIGame.ColosseumReward(templateId, leagueIdx);
    }

    public static string urlCampaign(int templateId)
    {
        return url + ZALDENEXWebAPIGame.Campaign(templateId);
    }

    public static string urlInvite(int templateId)
    {
        return url + ZALDENEXWebAPIGame.Invite(templateId);
    }
}
