/// <summary>
/// Read-only view of game state for the footer: tutorial status, ticket counts, multiplayer
/// maintenance, running quests and which buttons need an info mark, each read live from the game's
/// managers on every access. IsEnableByTutorial maps a button's object name to its index in
/// s_btnName and asks the tutorial manager whether that index is enabled.
/// </summary>
public class UIFooterModel
{
    public UIFooterModel()
    {

    }

    public bool IsTutorial
    {
        get
        {
            // A missing tutorial manager counts as no tutorial running.
            if (TutorialMng.Inst == null)
            {
                return false;
            }
            return !TutorialMng.Inst.IsEnd;
        }
    }

	public int HuntTicket
	{
		get
		{
			return GameMng.Inst.PlayerInfo.Value.HuntTicket;
		}
	}

	public int ArenaTicket
	{
		get
		{
			return GameMng.Inst.PlayerInfo.Value.ColosseumTicket;
		}
	}

	public bool IsOpenMultiPlay
	{
		get
		{
			return !GameMng.Inst.PlayerInfo.IsMultiplayMaintenance;
		}
	}

    public bool IsOrderCampaignQuest
    {
        get
        {
            return ( GameMng.Inst.PlayerInfo.Campaign.GetExecQuestByType(QuestDefine.EType.eHunt) != null );
        }
    }

    public bool IsOrderQuest
    {
        get
        {
            return ( QuestInfoMng.Inst.GetExecQuestByType(QuestDefine.EType.eHunt) != null );
        }
    }

    /// <summary>
    /// The position of each name here is the index passed to the tutorial manager's GetEnableBtn.
    /// </summary>
    private static string[] s_btnName = {
		"Button_hunt",
        "Button_colosseum",
        "Button_bar",
        "Button_deadman",
        "Button_Campaign",
        "Button_access"
	};

	public void Init()
	{
		if ( this.IsTutorial )
		{
			TutorialMng.Inst.Home.UpdateTutorialBtn();
		}
	}

    public void Dispose()
    {

    }

    public bool IsQuestInfomark()
    {
        var flag = QuestInfoMng.Inst.IsExistClearHuntQuest() ? true : false;

        // Cleared mission quests add to the mark only on the home and mission scenes.
        if (AppMng.Inst.NowScene == Define.EScene.eHome || AppMng.Inst.NowScene == Define.EScene.eMission)
        {
            flag |= QuestInfoMng.Inst.IsExistClearMissionQuest() ? true : false;
        }

        return flag;
    }

    public bool IsDeadManInfomark()
    {
        var isEnabledInfomark = false;

        // The mark shows when the card-scrap tutorial flag is unset and the player level has
        // reached the restriction value, or when the equip-mix tutorial is available; either
        // condition is enough.
        if (!ZALDENEXApp.SharedInstance.LocalData.Tutorial.GetFlag(ZALDENEX.ETutorial.eCardScrap) && GameMng.Inst.PlayerInfo.Level >= GameMng.Inst.GetRestriction(ZALDENEX.Net.LevelDefine.PLAYER_NAME_RECOMMEND_WIDTH))
        {
            isEnabledInfomark |= true;
        }

        if (GameMng.Inst.PlayerInfo.Equip.IsEnabledEquipMixTutorial())
        {
            isEnabledInfomark |= true;
        }

        return isEnabledInfomark;
    }

    public bool IsMultiInfomark()
    {
        return false;
    }

    public bool IsAccessInfomark()
    {
        return GameMng.Inst.PlayerInfo.FriendRequestCount > 0
            || GameMng.Inst.PlayerInfo.TradeRequestCount > 0
            || GameMng.Inst.PlayerInfo.TradeAnswerCount > 0;
    }

    public bool IsEnableByTutorial(string targetButtonName)
    {
        // Outside the tutorial every button is enabled.
        if ( !this.IsTutorial )
        {
            return true;
        }

        var btnIndex = 0;
        for ( btnIndex = 0; btnIndex < s_btnName.Length; btnIndex++ )
        {
            if ( string.Compare(targetButtonName, s_btnName[btnIndex]) == 0 )
            {
                break;
            }
        }

        // A name missing from the list leaves btnIndex at s_btnName.Length, 6, which is passed on
        // as it is; the tutorial button state is refreshed before it is read.
        TutorialMng.Inst.Home.UpdateTutorialBtn();
        return TutorialMng.Inst.Home.GetEnableBtn(btnIndex);
    }

}
