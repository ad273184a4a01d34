namespace ZALDENEX.Net
{
	/// <summary>
	/// Positions of the fields in the array of a RocQuest record, in the order the server writes
	/// them (the order RocQuest.Parse reads them in).
	/// </summary>
	public enum E_QUEST
	{
		CLASSCODE_________,
		QUESTTEMPLATEID_____,
		STARTDATE__________,
		LEASTTIME__________,
		STATE________________,
		LEVELLOCKED_______,
		HUNT_______________,
		MISSION____________,
		CLEARCOUNT________,
		ARCHIVECOUNT______,
		CLEAREVENTCOUNT0__,
		CLEAREVENTCOUNT1__,
		CLEAREVENTCOUNT2__,
		CLEAREVENTCOUNT3__,
		CLEAREVENTCOUNT4__,
		CLEAREVENTCOUNT5__,
		CLEAREVENTCOUNT6__,
		CLEAREVENTCOUNT7__,
		CLEARENEMYCOUNT0__,
		CLEARENEMYCOUNT1__,
		CLEARENEMYCOUNT2__,
		CLEARENEMYCOUNT3__,
		CLEARENEMYCOUNT4__,
		CLEARENEMYCOUNT5__,
		CLEARENEMYCOUNT6__,
		CLEARENEMYCOUNT7__,
		DATETIMEOPEN______,
		DATETIMECLOSE_____,
	}
}
