/*
 * Maps each webview page to a relative path and records whether opening that page needs an ID.
 */
using UnityEngine;

public class WebViewDefine
{
    public enum URL
    {
        Title_Campain = 0,  //タイトルページ
        Title_Help,         //ヘルプページ
        Title_Bonus,        //ログインボーナス
        Colosseum_Rule,     //コロシアムルールページ
        Colosseum_Reward,   //コロシアム報酬ページ
        Ajito_Info,         //トピックス
        Campaign_Info,      //キャンペーン情報
        ZOMB_Invite,        //招待情報,
    }

    /// <summary>
    /// Each array holds one entry per URL member, in the same order, so a member cast to int
    /// indexes both arrays. Adding a member means adding an entry to each array.
    /// </summary>
    public static readonly string[] URL_TBL = new string[] 
    {
        "test/index.php",                   //title_campain
        "site/info/help.html",              //title_help
        "site/info/login_bonus.html",       //title_bonus
        "site/info/help.html",              //colosseum_rule
        "site/info/colosseum.html",         //colosseum_reward
        "site/info/index.html",             //topics
        "site/info/campaign_quest.html",    //campaign_info
        "site/info/invite.php"              //zomb_invite
    };


    /// <summary>
    /// Only the first page, Title_Campain, is marked true.
    /// </summary>
    public static readonly bool[] NEED_ID = new bool[]
    {
        true,
        false,
        false,
        false,
        false,
        false,
        false,
        false
    };
}
