using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// One hunting ground as the server lists it (RocHunt): its period, tickers, play limits per
/// course, the hunt-fever gauge and the cards that can appear. Stage and area come from the hunt's
/// master row (map_asset_id).
/// </summary>
public class HuntStageInfo
{
	/// <summary>
	/// Hunt fever of the ground: a gauge filled by hunting, whose level (Tm_huntfever_gauge) raises
	/// the rare rates while the fever period runs.
	/// </summary>
	public class FeverInfo
	{
		private ulong m_Start;
		private ulong m_End;
		private bool m_IsEffectShowed;

		public int Gauge { get; private set; }

		public TimeLimitCounter TimeLimit { get; private set; }

		public FeverInfo()
		{
			TimeLimit = new TimeLimitCounter();
		}

		public void UpdateFrom( RocHunt roc )
		{
			m_Start				= roc.HuntfeverStartDatetime;
			m_End				= roc.HuntfeverEndDatetime;
			m_IsEffectShowed	= roc.HuntfeverEffectShowed > 0;
			Gauge				= roc.HuntfeverGauge;
			TimeLimit.EndTime	= m_End;
		}

		public void UpdateGauge( int gauge )
		{
			Gauge = gauge;
		}

		/// <summary>The fever period is running now.</summary>
		public bool isValid
		{
			get
			{
				ulong now = ZALDENEXNetManager.SharedInstance.ServerTime;
				return m_End != 0 && m_Start <= now && now <= m_End;
			}
		}

		/// <summary>The start of the fever still has to be shown to the player.</summary>
		public bool isEffect
		{
			get { return isValid && !m_IsEffectShowed; }
		}

		public void DidEffect()
		{
			m_IsEffectShowed = true;
		}

		public bool IsEffectComplete()
		{
			return isValid && m_IsEffectShowed;
		}

		public int Level
		{
			get
			{
				int level = 0;
				bool isFill = false;
				GetProgressDirectlyWithLevel( Gauge, ref level, ref isFill );
				return level;
			}
		}

		/// <summary>The gauge has reached its last level.</summary>
		public bool isFill
		{
			get
			{
				int level = 0;
				bool fill = false;
				GetProgressDirectlyWithLevel( Gauge, ref level, ref fill );
				return fill;
			}
		}

		public float GetProgress()
		{
			return GetProgressDirectly( Gauge );
		}

		public float GetProgressDirectly( int gauge )
		{
			int level = 0;
			bool fill = false;
			return GetProgressDirectlyWithLevel( gauge, ref level, ref fill );
		}

		/// <summary>
		/// Progress (0..1) of gauge inside its level band; level and isFill are set for that gauge.
		/// A gauge past the last level's threshold counts as full.
		/// </summary>
		public float GetProgressDirectlyWithLevel( int gauge, ref int level, ref bool isFill )
		{
			ParamManager param = ZALDENEXApp.SharedInstance.ParamManager;
			Tm_huntfever_gauge_list now = param.GetTmHuntFeverGauge( gauge );
			level = ( now != null ) ? now.level : 0;
			int start = ( now != null ) ? now.gauge : 0;
			Tm_huntfever_gauge_list next = param.GetTmHuntFeverGauge_fromLevel( level + 1 );
			if( next == null )
			{
				isFill = true;
				return 1f;
			}
			isFill = false;
			int range = next.gauge - start;
			return ( range <= 0 ) ? 1f : UnityEngine.Mathf.Clamp01( (float)( gauge - start ) / range );
		}
	}

	private RocHunt m_Roc;

	public int HuntID { get; private set; }
	public ulong DatetimeStart { get; private set; }
	public ulong DatetimeEnd { get; private set; }
	public bool isSetMovie { get; private set; }
	public int MultiTicketEvId { get; private set; }
	public string[] TickerID { get; private set; }
	public FeverInfo Fever { get; private set; }

	/// <summary>Time left of a limited (event) ground, or null for a permanent one.</summary>
	public TimeLimitCounter TimeLimit { get; private set; }

	private HuntStageInfo()
	{
		Fever		= new FeverInfo();
		TickerID	= new string[0];
	}

	public static HuntStageInfo[] Generate( RocHunt[] hunts )
	{
		List<HuntStageInfo> list = new List<HuntStageInfo>();
		if( hunts != null )
		{
			foreach( RocHunt roc in hunts )
			{
				HuntStageInfo info = new HuntStageInfo();
				info.UpdateFrom( roc );
				list.Add( info );
			}
		}
		return list.ToArray();
	}

	/// <summary>
	/// Stage (HuntDefine.EStage / asset scene index) of a hunt template.
	/// </summary>
	public static int HuntTemplateId2Stage( int huntTemplateId )
	{
		Tm_hunt_list hunt = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntList( huntTemplateId );
		return ( hunt != null ) ? hunt.map_asset_id : 0;
	}

	public void UpdateFrom( RocHunt roc )
	{
		m_Roc			= roc;
		HuntID			= roc.HuntId;
		DatetimeStart	= roc.DatetimeStart;
		DatetimeEnd		= roc.DatetimeEnd;
		ulong now = ZALDENEXNetManager.SharedInstance.ServerTime;
		isSetMovie		= roc.IsSetMovie > 0 && roc.MovieDatetimeStart <= now && now <= roc.MovieDatetimeEnd;
		MultiTicketEvId	= roc.MultiticketCardswapId;
		Fever.UpdateFrom( roc );

		List<RocHuntTicker> tickers = new List<RocHuntTicker>( roc.TickerList != null ? roc.TickerList : new RocHuntTicker[0] );
		tickers.Sort( ( a, b ) => b.Priority.CompareTo( a.Priority ) );
		TickerID = tickers.ConvertAll( t => t.Ticker ).ToArray();

		if( DatetimeEnd == 0 )
		{
			TimeLimit = null;
		}
		else
		{
			TimeLimit = new TimeLimitCounter();
			TimeLimit.EndTime = DatetimeEnd;
		}
	}

	/// <summary>
	/// Start reply: the fever gauge target of this hunt is kept by HuntInfo; nothing of the list
	/// record changes.
	/// </summary>
	public void UpdateFrom( RocHuntStart roc )
	{
	}

	/// <summary>
	/// End reply: the fever gauge moves to its value after the hunt.
	/// </summary>
	public void UpdateFrom( RocHuntEnd roc )
	{
		Fever.UpdateGauge( roc.HuntfeverGaugeAfter );
	}

	/// <summary>
	/// Takes again the ground's record from the hunt list (after the movie was watched).
	/// </summary>
	public void UpdateSelf()
	{
		HuntStageInfo latest = GameMng.Inst.HuntInfo.FindHuntStageInfo( HuntID );
		if( latest != null && latest != this && latest.m_Roc != null )
		{
			UpdateFrom( latest.m_Roc );
		}
		else if( m_Roc != null )
		{
			UpdateFrom( m_Roc );
		}
	}

	public HuntStageInfo Clone()
	{
		HuntStageInfo clone = new HuntStageInfo();
		if( m_Roc != null )
		{
			clone.UpdateFrom( m_Roc );
		}
		return clone;
	}

	public void Dispose()
	{
		m_Roc		= null;
		TickerID	= new string[0];
	}

	/// <summary>An event ground, open for a limited period.</summary>
	public bool isLimited
	{
		get { return DatetimeEnd != 0; }
	}

	/// <summary>The ground is open now.</summary>
	public bool isValid
	{
		get
		{
			if( !isLimited )
			{
				return true;
			}
			ulong now = ZALDENEXNetManager.SharedInstance.ServerTime;
			return DatetimeStart <= now && now <= DatetimeEnd;
		}
	}

	/// <summary>Area of the field map the ground stands on.</summary>
	public int AreaId
	{
		get { return HuntTemplateId2Stage( HuntID ); }
	}

	/// <summary>Player level needed to enter.</summary>
	public int UnlockLevel
	{
		get
		{
			Tm_hunt_list hunt = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntList( HuntID );
			return ( hunt != null ) ? hunt.unlock_level : 0;
		}
	}

	public bool IsUnlock()
	{
		return GameMng.Inst.PlayerInfo.Level >= UnlockLevel;
	}

	/// <summary>Ticket row of a course (use type), or null if the course is not offered.</summary>
	public Tm_hunt_ticket_list GetHuntTicket( ServerDefine useType )
	{
		return ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntTicketList( HuntID, (int)useType );
	}

	public bool IsValidCourseType( ServerDefine useType )
	{
		return GetHuntTicket( useType ) != null;
	}

	/// <summary>
	/// Upper course of an event ground, by the rule of UICourseWndEventVer2.CheckSpecialHuntType: a
	/// held event ticket at a priority not below the coin course's wins; a coin course the player
	/// cannot afford gives way to a held ticket; otherwise the coin course.
	/// </summary>
	public ServerDefine GetSpecialCourseTypeInEvent( int coin )
	{
		int ticketPriority = -1;
		bool hasTicket = false;
		int coinPriority = 0;
		int coinTemplateId = 0;
		foreach( Tm_hunt_ticket_list row in ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntTicketLists( HuntID ) )
		{
			if( row.use_type == (int)ServerDefine.HUNT_USETYPE_EVENTSPECIALTICKET )
			{
				int held = GameMng.Inst.PlayerInfo.Value.Item.GetCnt( row.ticket_template_id );
				if( ticketPriority < row.priority && 0 < held && row.count <= held )
				{
					ticketPriority = row.priority;
					hasTicket = true;
				}
			}
			else if( row.use_type == (int)ServerDefine.HUNT_USETYPE_EVENTCOIN )
			{
				coinPriority = row.priority;
				coinTemplateId = row.ticket_template_id;
			}
		}
		if( coinPriority <= ticketPriority )
		{
			return ServerDefine.HUNT_USETYPE_EVENTSPECIALTICKET;
		}
		Tm_coin_shop_list_list price = ZALDENEXApp.SharedInstance.ParamManager.GetTmCoinShopList( coinTemplateId );
		if( price != null && coin < price.coin && hasTicket )
		{
			return ServerDefine.HUNT_USETYPE_EVENTSPECIALTICKET;
		}
		return ServerDefine.HUNT_USETYPE_EVENTCOIN;
	}

	/// <summary>Price (tickets or coins) of one hunt on the course.</summary>
	public int GetPrice( ServerDefine courseType )
	{
		Tm_hunt_ticket_list ticket = GetHuntTicket( courseType );
		return ( ticket != null ) ? ticket.count : 0;
	}

	/// <summary>Plays done today on the course at index (0 normal, 1 upper).</summary>
	public int GetPlayCount( uint index )
	{
		RocHuntPlayLimit limit = GetPlayLimit( index );
		return ( limit != null ) ? limit.PlayCount : 0;
	}

	public int GetPlayMax( uint index )
	{
		RocHuntPlayLimit limit = GetPlayLimit( index );
		return ( limit != null ) ? limit.PlayMax : 0;
	}

	public int GetPlayCount( ServerDefine courseType )
	{
		return GetPlayCount( CourseIndex( courseType ) );
	}

	public int GetPlayMax( ServerDefine courseType )
	{
		return GetPlayMax( CourseIndex( courseType ) );
	}

	/// <summary>
	/// The play limits are kept for the courses that count plays: the event ground's normal course
	/// (event ticket) is index 0, an upper course (coins, event special ticket) index 1.
	/// </summary>
	private static uint CourseIndex( ServerDefine courseType )
	{
		return ( courseType == ServerDefine.HUNT_USETYPE_EVENTTICKET ) ? 0u : 1u;
	}

	private RocHuntPlayLimit GetPlayLimit( uint index )
	{
		if( m_Roc == null || m_Roc.PlayLimitList == null || index >= m_Roc.PlayLimitList.Length )
		{
			return null;
		}
		return m_Roc.PlayLimitList[index];
	}

	/// <summary>
	/// Share (0..1) of the ground's cards the player has completed: completed cards over all its
	/// cards; 0 while the ground lists no cards.
	/// </summary>
	public float GetCardRate()
	{
		if( m_Roc == null || m_Roc.CompleteCardTotal <= 0 )
		{
			return 0f;
		}
		return (float)m_Roc.CompleteCardIdList.Length / m_Roc.CompleteCardTotal;
	}

	public int[] GetRareCardList()
	{
		return ( m_Roc != null ) ? m_Roc.RareCardIdList : null;
	}

	/// <summary>Every card that can appear on the ground.</summary>
	public List<BaseCardData> GetAppearCards()
	{
		List<BaseCardData> list = new List<BaseCardData>();
		foreach( Tm_card_list card in ZALDENEXApp.SharedInstance.ParamManager.GetTmCardList( this ) )
		{
			list.Add( new BaseCardData( card ) );
		}
		return list;
	}
}
