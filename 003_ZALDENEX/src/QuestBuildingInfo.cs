/// <summary>
/// State of one building on the home map: which quest (if any) is running in it and whether its
/// marker is shown and can be tapped.
/// </summary>
public class QuestBuildingInfo
{
	/// <summary>
	/// Dungeon icon ID of the building (compared with QuestInfo.Mission_DumgeonID).
	/// </summary>
	public int ID { get; private set; }

	/// <summary>
	/// World map (city) the quest of this building belongs to; 0 while no quest is set.
	/// </summary>
	public int CityID { get; private set; }

	/// <summary>
	/// The accepted quest shown on the building, or null.
	/// </summary>
	public QuestInfo QstInfo { get; private set; }

	public QuestDefine.EBuildingState State { get; private set; }

	public QuestBuildingInfo( int id )
	{
		ID = id;
		InitState();
	}

	/// <summary>
	/// Back to "no quest": hidden and not tappable.
	/// </summary>
	public void InitState()
	{
		State	= QuestDefine.EBuildingState.eNoActive;
		QstInfo	= null;
		CityID	= 0;
	}

	/// <summary>
	/// An accepted quest runs in this building: the marker becomes active.
	/// </summary>
	public void Active( QuestInfo info )
	{
		QstInfo	= info;
		CityID	= info.Mission_CityID;
		State	= QuestDefine.EBuildingState.eActive;
	}
}
