/*
 * Switches the campaign screen between its main views: the top screen, the quest list, quest
 * detail, team info and a player character view. Init has to run first, because it creates the
 * info bar that the Set methods use. Each Create helper leaves an existing view alone. Otherwise
 * it tears every view down through DeleteActive and then opens the new one. Quest detail is the
 * one exception: it opens over the list without tearing it down. Event playback fades out, clears
 * all views, fades back in, and only then opens the event stage.
 */
using UnityEngine;
using System;

public class CUIMng : MonoBehaviour
{
    private UIInfobar m_InfoBar;
    private CUITop m_Top;
    private CUIQuestList m_QuestList;
    private CUIQuestInfo m_QuestInfo;
    private CUITeamInfo m_TeamInfo;
    private UIAzitoChar m_AzitoChar;
    private CUIQuestList.EMode m_QuestListMode;
    private CampaignQuestInfo m_CampaignQuestInfo;

    /// <summary>
    /// These start at -1 and are only stored here. Other code reads and writes them through the
    /// properties below.
    /// </summary>
    private float m_TeamInfoScrollPosition = -1;
    private float m_TeamInfoScrollDefaultPosition = -1;
    private float m_TeamInfoScrollDefaultClip = -1;

    public float TeamInfoScrollPosition {
        get { return m_TeamInfoScrollPosition; }
        set { m_TeamInfoScrollPosition = value; }
    }

    public float TeamInfoScrollDefaultPosition {
        get { return m_TeamInfoScrollDefaultPosition; }
        set { m_TeamInfoScrollDefaultPosition = value; }
    }

    public float TeamInfoScrollDefaultClip {
        get { return m_TeamInfoScrollDefaultClip; }
        set { m_TeamInfoScrollDefaultClip = value; }
    }

    public static CUIMng Attach()
    {
        // GameObject.Find returns null when this path is missing from the loaded scene, so
        // AddComponent would then throw.
        return GameObject.Find( "UI_Campaign/Camera/Anchor/Panel" ).AddComponent<CUIMng>();
    }

    public void Init()
    {
        GameObject anchor = gameObject;
        SceneCampaign scene = GameMng.Inst.ThisScene<SceneCampaign>();

        // The info bar gets the scene's GameObject plus the name BtnReturn as its button target,
        // so renaming that scene method breaks the link.
        m_InfoBar = UIInfobar.Attach( scene.INFO_BAR, anchor );
        m_InfoBar.Init( true );
        m_InfoBar.SetBntFunction( scene.gameObject, "BtnReturn" );
        m_InfoBar.SetInformation( "RECENT_FIX_MESSAGE_028", true );

        EventStage.Create( anchor );
    }

    public void SetTop( CUITop.EMode mode, Action didEnd = null )
    {
        // CreateJoin keeps an existing top view, so SetMode can switch the mode of the top already
        // on screen without rebuilding it.
        CreateJoin();
        m_Top.SetMode( mode, didEnd );
    }

    public void SetNewQuestList( bool isTalkEnd = false )
    {
        EventStage.Inst.Close( false );

        // This re-enables the info bar button that SetQuestInfo disables while a detail view is
        // open.
        m_InfoBar.BtnValid();
        CreateQuest( CUIQuestList.EMode.eNew );
    }

    public void SetFinishQuestList()
    {
        EventStage.Inst.Close( false );

        m_InfoBar.BtnValid();
        CreateQuest( CUIQuestList.EMode.eFinish );
    }

    public void ReturnQuestList()
    {
        // This needs a detail view and a quest list to be open; the scene calls it only after
        // IsQuestDetail returns true. The list is restored in the mode CreateQuest last stored.
        EventStage.Inst.Close( false );

        m_InfoBar.BtnValid();
        m_QuestInfo.Dispose();
        m_QuestInfo = null;
        // This passes false, whereas switching modes in CreateQuest passes true.
        m_QuestList.SetMode( m_QuestListMode, false );
    }

    public void SetQuestInfo( CampaignQuestInfo questInfo )
    {
        EventStage.Inst.Close( false );

        m_InfoBar.BtnInvalid();
        CreateQuestInfo( questInfo );
    }

    public void SetTeamInfo( CampaignQuestInfo info )
    {
        // The team view is built only after both friend requests have called back, whatever their
        // success flags are. The quest info is stored first because CreateTeamInfo reads it.
        GameMng.Inst.FriendMng.RequestAllFriendList( delegate( bool success ) {
            GameMng.Inst.FriendMng.UpdateRequestList( delegate( bool success2 ) {
                m_CampaignQuestInfo = info;
                EventStage.Inst.Close( false );
                CreateTeamInfo();
            } );
        }, true );
    }

    public void SetTeamPlayerInfo()
    {
        CreateTeamPlayerInfo();
    }

    public void SetCampaignInfo()
    {
        UIWebView.Open( WebViewDefine.URL.Campaign_Info, new UIWebView.UrlValue( GameMng.Inst.PlayerInfo.Campaign.TemplateID, 0 ), null );
    }

    public bool IsQuestDetail()
    {
        return m_QuestInfo != null;
    }

    public UIAzitoChar GetUIAzitoChar()
    {
        return m_AzitoChar;
    }

    public CUITeamInfo GetCUITeamInfo()
    {
        return m_TeamInfo;
    }

    public void StartQuestOrderDirection( Action didEnd )
    {
        CUIDirection.Open( CUIDirection.EType.eOrder, gameObject, didEnd );
    }

    public void StartQuestSuspendDirection( Action didEnd )
    {
        CUIDirection.Open( CUIDirection.EType.eSuspend, gameObject, didEnd );
    }

    public void StartQuestRewardDirection( Action didEnd )
    {
        CUIDirection.Open( CUIDirection.EType.eReward, gameObject, didEnd );
    }

    public void StartQuestStartEvent( QuestInfo questInfo, Action didEnd )
    {
        // Fade.DidEnd is reassigned inside its own handler to chain the steps: fade out for 0.3 s,
        // clear all views, fade in for 0.3 s, then open the start event. The event closes
        // automatically.
        GraphicsMng.Inst.Fade.DidEnd = delegate{
            DeleteActive();

            GraphicsMng.Inst.Fade.DidEnd = delegate{
                if( didEnd != null ) {
                    // didEnd is attached to DidClose before Open is called, so it runs when the
                    // event closes, not when it opens.
                    EventStage.Inst.DidClose += didEnd;
                }
                EventStage.Inst.Open( questInfo.StartEventID, EventStage.ECloseMode.eAuto, UILabel.Effect.None );
            };
            GraphicsMng.Inst.Fade.In( 0.3f );
        };
        GraphicsMng.Inst.Fade.Out( 0.3f );
    }

    public void StartEvent( int eventID, Action didEnd )
    {
        // An event ID of 0 means there is no event, so didEnd runs at once with no fade. Other IDs
        // open an event that stays until it is closed manually.
        if( eventID != 0 ) {
            GraphicsMng.Inst.Fade.DidEnd = delegate{
                DeleteActive();

                GraphicsMng.Inst.Fade.DidEnd = delegate{
                    if( didEnd != null ) {
                        EventStage.Inst.DidClose += didEnd;
                    }
                    EventStage.Inst.Open( eventID, EventStage.ECloseMode.eManual, UILabel.Effect.None );
                };
                GraphicsMng.Inst.Fade.In( 0.3f );
            };
            GraphicsMng.Inst.Fade.Out( 0.3f );
        } else {
            if( didEnd != null ) didEnd();
        }
    }

    public void CloseEvent()
    {
        // This is the only place that checks EventStage.Inst for null. The other callers here
        // assume the stage exists.
        if( EventStage.Inst != null ) {
            EventStage.Inst.Close( false );
        }
    }

    /// <summary>
    /// Every field is nulled after disposal so that the Create guards see the view as gone.
    /// </summary>
    private void DeleteActive()
    {
        Dispose( m_Top );
        m_Top = null;

        Dispose( m_QuestList );
        m_QuestList = null;

        Dispose( m_QuestInfo );
        m_QuestInfo = null;

        Dispose( m_TeamInfo );
        m_TeamInfo = null;

        Dispose( m_AzitoChar );
        m_AzitoChar = null;
    }

    private void Dispose( IDisposable iDisposeable )
    {
        if( iDisposeable != null ) {
            iDisposeable.Dispose();
            // This clears only the local parameter, which is why DeleteActive nulls each field
            // itself.
            iDisposeable = null;
        }
    }

    private void CreateJoin()
    {
        if( m_Top != null ) return;

        DeleteActive();
        m_Top = CUITop.Open( gameObject );
    }

    private void CreateQuest( CUIQuestList.EMode mode )
    {
        m_QuestListMode = mode;
        // If a list is already open, only its mode changes and any open detail view is closed.
        // Nothing else is torn down.
        if( m_QuestList != null ) {
            m_QuestList.SetMode( mode, true );
            if( m_QuestInfo != null ) {
                m_QuestInfo.Dispose();
                m_QuestInfo = null;
            }
        } else {
            DeleteActive();
            m_QuestList = CUIQuestList.Open( gameObject, mode );
        }
    }

    private void CreateQuestInfo( CampaignQuestInfo questInfo )
    {
        // There is no DeleteActive call here, so the detail view sits on top of the still-open
        // quest list.
        if( m_QuestInfo != null ) return;

        m_QuestInfo = CUIQuestInfo.Open( gameObject, questInfo, GameMng.Inst.PlayerInfo.Campaign.IsSingle );
    }

    private void CreateTeamInfo()
    {
        if( m_TeamInfo != null ) return;

        // Other views are cleared only when a new team view is actually created. The same rule
        // applies to the character view below.
        DeleteActive();
        m_TeamInfo = CUITeamInfo.Open( this, m_CampaignQuestInfo, m_InfoBar );
    }

    private void CreateTeamPlayerInfo()
    {
        if( m_AzitoChar != null ) return;

        DeleteActive();
		m_AzitoChar = UIAzitoChar.Open( false );
    }
}
