/*
 * Provides a tutorial league entry that has no server record. Every getter returns the backing
 * field seeded by the base's index constructor, so the values stay at those starter defaults.
 */
using ZALDENEX.Net;

public class ColosseumTutorialLeagueInfo : ColosseumLeagueBase
{
	public ColosseumTutorialLeagueInfo(int index)
		:base(index)
	{}

	public override int ColosseumID			{ get { return m_ColosseumID; } }
	public override int Index				{ get { return m_Index; } }
	/// <summary>
	/// State stays open for entry, but IsJoin and IsEntryEnable are not overridden here, so both
	/// still report false.
	/// </summary>
	public override ColosseumDefine.ELeagueState State	{ get { return m_State; } }
	public override int Point				{ get { return m_Point; } }
	public override int Rank				{ get { return m_Rank; } }
	public override int InterimRank			{ get { return m_InterimRank; } }
	public override int PlayerCount			{ get { return m_PlayerCount; } }
	public override int Win					{ get { return m_Win; } }
	public override int Lose				{ get { return m_Lose; } }
	public override int Chain				{ get { return m_Chain; } }
	public override int Least				{ get { return m_Least; } }
	public override int EventWin			{ get { return m_EventWin; } }
	public override int EventLose			{ get { return m_EventLose; } }
	public override int EventChain			{ get { return m_EventChain; } }
	public override ulong LeastChain		{ get { return m_LeastChain; } }
	public override ulong UseLeastChain		{ get { return m_UseLeastChain; } }
	public override string CondMsg			{ get { return m_CondMsg; } }
	public override string CondMsg2			{ get { return m_CondMsg2; } }
	/// <summary>
	/// Returns the base's empty-string field, since this class never sets a name.
	/// </summary>
	public override string Name				{ get { return m_Name; } }
	public override int PlayerRate			{ get { return m_PlayerRate; } }
	public override string PlayerRateStr	{ get { return m_PlayerRateStr; } }
	/// <summary>
	/// Equals the constructor index, because the base constructor copies that index into this
	/// field.
	/// </summary>
	public override int DisplayIndex		{ get { return m_DisplayIndex; } }
	public override int NameIndex			{ get { return m_NameIndex; } }
}
