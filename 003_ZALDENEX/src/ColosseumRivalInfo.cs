/*
 * Describes one colosseum opponent built from a server rival record. The record's template flag
 * decides the user type. The constructor uses that type to choose where the name and rank text
 * come from: a template parameter row, the record's own encoded name, or an NPC parameter row.
 * Most numeric getters read the record live, while Name, RankStr and AverageStr are fixed once at
 * construction.
 */
using System;
using ZALDENEX.Net;

public class ColosseumRivalInfo
{
	private RocColosseumRival					m_RocColosseumRival;
	private	ZALDENEX.Net.Tm_colosseum_rival_list		m_TmColosseumRivalList;
	private	ZALDENEX.Net.Tm_colosseum_npc_npc_list	m_TmColosseumNPCList;

	public virtual string Name { get; protected set; }
	public virtual ColosseumDefine.ERivalState State { get { return (ColosseumDefine.ERivalState)m_RocColosseumRival.State; } protected set{} }
	public virtual int Icon
	{
		get
		{
			AvatarInfo avatarInfo = null;
			// Template users take their avatar number from the rival parameter row; real users and
			// NPC users look it up by the icon ID in the record.
			switch (UserType)
			{
				case ColosseumDefine.EUserType.TemplateUser:
					avatarInfo = AvatarInfo.GetInfoByNo(m_TmColosseumRivalList.rival_icon);
					break;
				
				case ColosseumDefine.EUserType.User:
				case ColosseumDefine.EUserType.NPCUser:
					avatarInfo = AvatarInfo.GetInfoByID(m_RocColosseumRival.Icon);
					break;


			}			
			return avatarInfo.No;
		}
	}
	public virtual int Rank { get { return m_RocColosseumRival.Rank; } protected set {} }
	public virtual string RankStr { get; protected set; }
	public virtual int Average { get { return m_RocColosseumRival.Average; } protected set {} }
	public virtual string AverageStr { get; protected set; }
	public bool IsDeathRank { get { return m_RocColosseumRival.IsColosseumLegend == 1; } }

	/// <summary>
	/// A missing record counts as a real user; otherwise the record's template flag is cast
	/// straight to the enum.
	/// </summary>
	public ColosseumDefine.EUserType UserType { get { return (ColosseumDefine.EUserType)((m_RocColosseumRival == null) ? (int)ColosseumDefine.EUserType.User : m_RocColosseumRival.IsTemplate); } }

	public int SessionIndex { get { return m_RocColosseumRival.SessionIndex; } private set {} }
	public virtual int PlayerID { get { return m_RocColosseumRival.PlayerId; } protected set {} }
	public virtual int Point { get { return m_RocColosseumRival.Point; } protected set {} }


	public ColosseumRivalInfo()
	{
	}
	public ColosseumRivalInfo( int tmpRank, RocColosseumRival rocColosseumRival, ColosseumLeagueInfo leagueInfo )
	{
		m_RocColosseumRival = rocColosseumRival;
		
		switch (UserType)
		{
			case ColosseumDefine.EUserType.TemplateUser:
			{
				m_TmColosseumRivalList = ZALDENEXApp.SharedInstance.ParamManager.GetTmColosseumRivalList(leagueInfo.ColosseumID, leagueInfo.Index, m_RocColosseumRival.PlayerId);
				Name = LocalizeName.ColosseumTemplateUserName(m_TmColosseumRivalList);
				// Template users show the rank passed in by the caller instead of the rank in the
				// record.
				RankStr = Localization.Localize("COLOSSEUM_RESULT_001", tmpRank);
				break;
			}

			case ColosseumDefine.EUserType.User:
				Name		= ZALDENEXNetAPI.UTF8Base64ToString(m_RocColosseumRival.PlayerName);
				RankStr		= Localization.Localize("COLOSSEUM_RESULT_001", Rank);
				break;

			case ColosseumDefine.EUserType.NPCUser:
				m_TmColosseumNPCList = ZALDENEXApp.SharedInstance.ParamManager.GetTmColosseumNPCList( leagueInfo.ColosseumID, leagueInfo.Index, m_RocColosseumRival.PlayerId);
				Name = LocalizeName.ColosseumNPCUserName(m_TmColosseumNPCList);
				// NPC users have no rank, so a dash placeholder is shown in place of a number.
				RankStr = Localization.Localize("COLOSSEUM_RESULT_001", "----");
				break;
		}
		
		// Taken once from the record's average, so later changes to the record do not update this
		// text.
		AverageStr = Average.ToString();
	}
}
