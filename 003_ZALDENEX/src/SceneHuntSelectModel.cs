using System;
using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// State of the hunting-ground selection: the player's tickets and coins, the holding limits that
/// block a hunt, the ground in focus (kept while the scene is left and entered again) and the
/// requests the view makes.
/// </summary>
public class SceneHuntSelectModel
{
	/// <summary>Gear count from which the greeting warns that gear is nearly full.</summary>
	private const int GEAR_CAPTION_REST = 50;

	/// <summary>Most gear a player may hold.</summary>
	private const int GEAR_MAX = 500;

	private static int s_FocusHuntId = 0;
	private static bool s_IsOliverDisplayed = false;

	private Queue<int> m_BannerHuntIds = new Queue<int>();
	private bool m_IsEntryFever;

	public static SceneHuntSelectModel Instantiate()
	{
		return new SceneHuntSelectModel();
	}

	/// <summary>
	/// Course (hunt_start use type) of the normal hunt: the tutorial's own course until the tutorial
	/// ends, then the free pass while the player holds one, else the normal ticket.
	/// </summary>
	public static ServerDefine GetNCourseType()
	{
		if( !GameMng.Inst.TutorialMng.IsEnd )
		{
			return ServerDefine.HUNT_USETYPE_TUTORIAL;
		}
		return GameMng.Inst.PlayerInfo.Value.IsFreeHunt ? ServerDefine.HUNT_USETYPE_FREE : ServerDefine.HUNT_USETYPE_NORMAL;
	}

	/// <summary>
	/// Course of the upper hunt: the special ticket while the player holds one, else coins (the
	/// first-purchase course while no coins were spent on it yet).
	/// </summary>
	public static ServerDefine GetSpCourseType()
	{
		PlayerValueInfo value = GameMng.Inst.PlayerInfo.Value;
		if( value.SpecialHuntTicket > 0 )
		{
			return ServerDefine.HUNT_USETYPE_SPECIAL;
		}
		return value.IsFirstSpecial ? ServerDefine.HUNT_USETYPE_COIN_FIRST : ServerDefine.HUNT_USETYPE_COIN;
	}

	/// <summary>Courses that only event grounds offer (event ticket, event special ticket, event coins).</summary>
	public static bool IsEvent( ServerDefine courseType )
	{
		return courseType == ServerDefine.HUNT_USETYPE_EVENTTICKET
			|| courseType == ServerDefine.HUNT_USETYPE_EVENTSPECIALTICKET
			|| courseType == ServerDefine.HUNT_USETYPE_EVENTCOIN;
	}

	public int NTicketNum
	{
		get { return GameMng.Inst.PlayerInfo.Value.HuntTicket; }
	}

	public int SPTicketNum
	{
		get { return GameMng.Inst.PlayerInfo.Value.SpecialHuntTicket; }
	}

	public int Coin
	{
		get { return GameMng.Inst.PlayerInfo.Value.Coin; }
	}

	/// <summary>No room for the cards a hunt brings.</summary>
	public bool isCardLimit
	{
		get { return GameMng.Inst.PlayerInfo.Card.Num >= GameMng.Inst.PlayerInfo.Card.MaxCard; }
	}

	public bool isGearLimit
	{
		get { return GameMng.Inst.PlayerInfo.Equip.IsLimitEquipItems; }
	}

	/// <summary>Gear that may still be taken.</summary>
	public int GearCapacity
	{
		get { return Math.Max( 0, GEAR_MAX - GameMng.Inst.PlayerInfo.Equip.EquipItemsCount ); }
	}

	/// <summary>Gear is nearly full: the greeting tells how much room is left.</summary>
	public bool isCaptionGearLimit
	{
		get { return !isGearLimit && GearCapacity <= GEAR_CAPTION_REST; }
	}

	/// <summary>The greeting character has not been shown yet in this run of the game.</summary>
	public bool isOliver
	{
		get { return !s_IsOliverDisplayed; }
	}

	public void CompleteDisplayOliver()
	{
		s_IsOliverDisplayed = true;
	}

	/// <summary>The ground last chosen (0: none).</summary>
	public int GetFocusHuntId()
	{
		return s_FocusHuntId;
	}

	/// <summary>No ground is in focus any more.</summary>
	public static void ResetFocusHuntId()
	{
		s_FocusHuntId = 0;
	}

	/// <summary>
	/// The player opened this ground: it keeps the focus, and whether its fever was on is kept to
	/// tell a fever that ended before the entry.
	/// </summary>
	public void EntryHuntStageInfo( HuntStageInfo info )
	{
		s_FocusHuntId	= info.HuntID;
		m_IsEntryFever	= info.Fever.isValid;
	}

	public bool IsFinishedFever( HuntStageInfo info, ServerDefine courseType )
	{
		return m_IsEntryFever && !info.Fever.isValid;
	}

	public void PushBannerHuntId( int huntTemplateId )
	{
		m_BannerHuntIds.Enqueue( huntTemplateId );
	}

	public bool IsCacheBannerHuntId()
	{
		return m_BannerHuntIds.Count > 0;
	}

	public int PopBannerHuntId()
	{
		return m_BannerHuntIds.Dequeue();
	}

	/// <summary>Atlas of the ground's course window.</summary>
	public void LoadWindowAtlas( HuntStageInfo info, Action<UIAtlas> didLoad )
	{
		ZALDENEXApp.SharedInstance.ItemIconAssets.LoadAtlas( Localization.Localize( "ATLAS_HUNT_SELECT_COURSE_" + info.HuntID.ToString( "x8" ) ), false, didLoad );
	}

	/// <summary>The collection (which cards the player has met), for the list of appearing cards.</summary>
	public void RequestCollectionData( Action<bool> didLoad )
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Collection.RequestCollectionGetCardListAll( false, didLoad );
	}

	/// <summary>
	/// Tells the server the fever starts were shown; didEnd runs in any case.
	/// </summary>
	public void RequestCompleteFeverEffect( HuntStageInfo[] infos, Action didEnd )
	{
		if( infos == null || infos.Length == 0 )
		{
			if( didEnd != null )
			{
				didEnd();
			}
			return;
		}
		ZALDENEXNetManager.SharedInstance.NetAPI.Hunt.RequestCompletedFeverEffect( infos, ( bool success ) =>
		{
			if( success )
			{
				foreach( HuntStageInfo info in infos )
				{
					info.Fever.DidEffect();
				}
			}
			if( didEnd != null )
			{
				didEnd();
			}
		});
	}
}
