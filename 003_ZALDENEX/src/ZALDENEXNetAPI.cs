/*
 * Gives one entry point to the server requests. The constructor builds one instance of each
 * feature-specific request class and exposes it through a read-only property. A per-command skip
 * mark is set with SkipConnect and used up by CheckSkip. Static helpers shared by the feature
 * classes join index arrays into comma-separated text and convert text to and from Base64.
 * CheckError sorts a response into an error, continue or success callback.
 */
using System;
using System.Collections.Generic;
using ZALDENEX.Net;

// APIを堅牢にした上で色んな機能を付けるラッパ
public class ZALDENEXNetAPI
{
    /// <summary>
    /// Holds the commands marked to skip their next connection. Each command is stored at most once
    /// because SkipConnect ignores duplicates.
    /// </summary>
    private List<NetCommand> m_SkipList = new List<NetCommand>();

    /// <summary>
    /// Each sub-API is created once here, and the private setters keep the same instances for the
    /// whole lifetime of this object.
    /// </summary>
    public ZALDENEXNetAPI()
    {
        Login = new ZALDENEXNetAPILogin();
        Player = new ZALDENEXNetAPIPlayer();
        Present = new ZALDENEXNetAPIPresent();
        Card = new ZALDENEXNetAPICard();
        Deck = new ZALDENEXNetAPIDeck();
        Item = new ZALDENEXNetAPIItem();
        Hunt = new ZALDENEXNetAPIHunt();
        Quest = new ZALDENEXNetAPIQuest();
        Collection = new ZALDENEXNetAPICollection();
        Mission = new ZALDENEXNetAPIMission();
        Colosseum = new ZALDENEXNetAPIColosseum();
        Coin = new ZALDENEXNetAPICoin();
        Trade = new ZALDENEXNetAPITrade();
        Friend = new ZALDENEXNetAPIFriend();
        Message = new ZALDENEXNetAPIMessage();
        Campaign = new ZALDENEXNetAPICampaign();
        Recent = new ZALDENEXNetAPIRecent();
        Icon = new ZALDENEXNetAPIIcon();
        Medal = new ZALDENEXNetAPIMedal();
        Equip = new ZALDENEXNetAPIEquip();
        MultiPlay = new ZALDENEXNetAPIMultiPlay();
    }

    public ZALDENEXNetAPILogin Login { get; private set; }

    public ZALDENEXNetAPIPlayer Player { get; private set; }

    public ZALDENEXNetAPIPresent Present { get; private set; }

    public ZALDENEXNetAPICard Card { get; private set; }

    public ZALDENEXNetAPIDeck Deck { get; private set; }

    public ZALDENEXNetAPIItem Item { get; private set; }

    public ZALDENEXNetAPIHunt Hunt { get; private set; }

    public ZALDENEXNetAPIQuest Quest { get; private set; }

    public ZALDENEXNetAPICollection Collection { get; private set; }

    public ZALDENEXNetAPIMission Mission { get; private set; }

    public ZALDENEXNetAPIColosseum Colosseum { get; private set; }
    
    public ZALDENEXNetAPICoin Coin { get; private set; }

    public ZALDENEXNetAPITrade Trade { get; private set; }

    public ZALDENEXNetAPIFriend Friend { get; private set; }

    public ZALDENEXNetAPIMessage Message { get; private set; }

    public ZALDENEXNetAPICampaign Campaign { get; private set; }

    public ZALDENEXNetAPIRecent Recent { get; private set; }

    public ZALDENEXNetAPIIcon Icon { get; private set; }

    public ZALDENEXNetAPIMedal Medal { get; private set; }

    public ZALDENEXNetAPIEquip Equip { get; private set; }

    public ZALDENEXNetAPIMultiPlay MultiPlay { get; private set; }
    
    public void SkipConnect(NetCommand cmd)
    {
        // Marking twice counts as marking once, so a single CheckSkip clears the mark however many
        // times this was called.
        if (this.m_SkipList.Contains(cmd) == true)
        {
            return;
        }

        this.m_SkipList.Add(cmd);
    }

    public bool CheckSkip(NetCommand cmd)
    {
        // Using the mark removes it: the first CheckSkip after SkipConnect returns true, and a
        // second one returns false until the command is marked again.
        if (this.m_SkipList.Contains(cmd) == true)
        {
            this.m_SkipList.Remove(cmd);
            return true;
        }

        return false;
    }

    public static string IdxAryToString(int[] idxAry)
    {
        // Null and empty arrays both give an empty string. Otherwise indices are joined with
        // commas and no spaces, for example {3, 7, 12} gives "3,7,12" and {5} gives "5".
        if (idxAry == null)
        {
            return string.Empty;
        }
        else if (idxAry.Length == 0)
        {
            return string.Empty;
        }

        string res = idxAry[0].ToString();
        for (int i = 1; i < idxAry.Length; i++)
        {
            res = res + "," + idxAry[i].ToString();
        }

        return res;
    }

    public static string StringToUTF8Base64(string str)
    {
        if (str == null)
        {
            str = string.Empty;
        }

        // The UTF-8 bytes are Base64-encoded and then URL-escaped, so characters such as '+', '/'
        // and '=' padding survive in a query string. A null input is encoded as empty text.
        return UnityEngine.WWW.EscapeURL(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(str)));
    }

    public static string UTF8Base64ToString(string str)
    {
        if (str == null)
        {
            str = string.Empty;
        }

        // No URL-unescaping is done here, so the input must already be plain Base64.
        // Convert.FromBase64String throws FormatException on invalid text, and a null input
        // decodes to an empty string.
        return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(str));
    }
    
    public static void CheckError(NetResponse res, Action didError = null, Action didContinue = null, Action didSuccess = null)
    {
        // A connection error always goes to didError. A server error goes to didContinue only when
        // its recover type equals ServerDefine.ACCOUNT_STATUS_DENIED, and to didError otherwise.
        // Any other response goes to didSuccess. At most one callback runs, and a null one is
        // skipped.
        if (res.IsConnectError == true)
        {
            CheckErrorDid(didError);
        }
        else
        {
            if (res.IsServerError == true)
            {
                if (ServerResultCodeHelper.ToRecoverType(res.ResultCode) != ServerDefine.ACCOUNT_STATUS_DENIED)
                {
                    CheckErrorDid(didError);
                }
                else
                {
                    CheckErrorDid(didContinue);
                }
            }
            else
            {
                CheckErrorDid(didSuccess);
            }
        }
    }

    private static void CheckErrorDid(Action did)
    {
        // This null check lets callers of CheckError leave out any of the three callbacks.
        if (did != null)
        {
            did();
        }
    }
}
