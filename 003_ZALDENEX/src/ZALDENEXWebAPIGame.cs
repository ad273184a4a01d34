/*
 * Builds relative webview addresses that ZALDENEXWebAPI then prefixes with the access host. Each
 * public method gets a typed request for its command, fills the player and page fields, and passes
 * it to url. url first stamps the app's current version data, OS and session through urlInit, then
 * joins Site, the request's ApiName, ".php?" and the request's query string.
 */
using ZALDENEX.Net;

using System;

public class ZALDENEXWebAPIGame
{
    static string Site
    {
        get { return "/site/webview/"; }
    }

    /// <summary>
    /// Every request built here gets player_id 0. Some methods also set account_id from the login
    /// data, but Colosseum, Information and Invite do not.
    /// </summary>
    static int PlayerId
    {
        get { return 0; }
    }

    public static string Index()
    {
        // The command must map to the named request type. Otherwise the as cast gives null and the
        // next line throws.
        var req = NetCommandWebview.REQ_WEBVIEW_INDEX.ToRequest() as ReqWebviewIndex;
        req.player_id = PlayerId;
        req.account_id = ZALDENEXApp.SharedInstance.LocalData.Login.AccountID;

        return url(req);
    }

    public static string LoginBonus()
    {
        var req = NetCommandWebview.REQ_WEBVIEW_LOGINBONUS.ToRequest() as ReqWebviewLoginbonus;
        req.player_id = PlayerId;
        req.account_id = ZALDENEXApp.SharedInstance.LocalData.Login.AccountID;

        return url(req);
    }

    public static string Colosseum(int templateId)
    {
        var req = NetCommandWebview.REQ_WEBVIEW_COLOSSEUM.ToRequest() as ReqWebviewColosseum;
        req.player_id = PlayerId;
        req.colosseum_template_id = templateId;

        return url(req);
    }

    public static string ColosseumTop()
    {
        var req = NetCommandWebview.REQ_WEBVIEW_HELP_COLOSSEUM_TOP.ToRequest() as ReqWebviewHelpColosseumTop;
        req.player_id = PlayerId;
        req.account_id = ZALDENEXApp.SharedInstance.LocalData.Login.AccountID;

        return url(req);
    }

    public static string ColosseumReward(int templateId, int leagueIdx)
    {
        var req = NetCommandWebview.REQ_WEBVIEW_COLOSSEUM_LEAGUE.ToRequest() as ReqWebviewColosseumLeague;
        req.player_id = PlayerId;
        req.account_id = ZALDENEXApp.SharedInstance.LocalData.Login.AccountID;
        req.colosseum_template_id = templateId;
        req.league_index = leagueIdx;

        return url(req);
    }

    public static string Campaign(int tempalteId)
    {
        var req = NetCommandWebview.REQ_WEBVIEW_CAMPAIGN.ToRequest() as ReqWebviewCampaign;
        req.player_id = PlayerId;
        req.account_id = ZALDENEXApp.SharedInstance.LocalData.Login.AccountID;
        req.campaign_template_id = tempalteId;

        return url(req);
    }

    public static string Information(int index)
    {
        var req = NetCommandWebview.REQ_WEBVIEW_INFORMATION.ToRequest() as ReqWebviewInformation;
        req.player_id = PlayerId;
        req.index = index;

        return url(req);
    }

    public static string Invite(int templateId)
    {
        var req = NetCommandWebview.REQ_WEBVIEW_INVITE.ToRequest() as ReqWebviewInvite;
        req.player_id = PlayerId;
        req.invite_template_id = templateId;

        return url(req);
    }

    /// <summary>
    /// urlInit has to run before ToURLQuery, so that the version fields, OS and session are part of
    /// the query.
    /// </summary>
    private static string url(ReqWebviewBase req)
    {
        urlInit(req);

        return Site + req.ApiName + ".php?" + req.ToURLQuery();
    }

    /// <summary>
    /// Copies the app value, cast to uint, and one current version for each listed VersionType from
    /// the VersionManager. session_id is always sent as 0.
    /// </summary>
    private static void urlInit(ReqWebviewBase req)
    {
        ZALDENEXApp app = ZALDENEXApp.SharedInstance;
        VersionManager ver = app.VersionManager;

        req.app = (uint)ver.GetCurrentData().app;
        req.param_game = ver.GetCurrentVersion(VersionType.param_game);
        req.param_other = ver.GetCurrentVersion(VersionType.param_other);
        req.localize = ver.GetCurrentVersion(VersionType.localize);
        req.abundle_card = ver.GetCurrentVersion(VersionType.abundle_card);
        req.abundle_map = ver.GetCurrentVersion(VersionType.abundle_map);
        req.abundle_itemicon = ver.GetCurrentVersion(VersionType.abundle_itemicon);
        req.abundle_model = ver.GetCurrentVersion(VersionType.abundle_model);
        req.abundle_battleeffect = ver.GetCurrentVersion(VersionType.abundle_battleeffect);
        req.abundle_chara = ver.GetCurrentVersion(VersionType.abundle_chara);
        req.abundle_charaicon = ver.GetCurrentVersion(VersionType.abundle_charaicon);
        req.abundle_silhouetteicon = ver.GetCurrentVersion(VersionType.abundle_silhouetteicon);
        req.abundle_attributeicon = ver.GetCurrentVersion(VersionType.abundle_attributeicon);
        req.abundle_banner = ver.GetCurrentVersion(VersionType.abundle_banner);
        req.eventdata = ver.GetCurrentVersion(VersionType.eventdata);
        req.media_movie = ver.GetCurrentVersion(VersionType.media_movie);

        req.os = ZALDENEXApp.RuntimeOS;
        req.session_id = 0;
    }
}
