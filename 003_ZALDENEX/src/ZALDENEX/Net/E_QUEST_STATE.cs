namespace ZALDENEX.Net
{
	/// <summary>
	/// Progress states of RocQuest.State, as ServerDefine's QUEST_STATE codes number them.
	/// </summary>
	public enum E_QUEST_STATE
	{
		/// <summary>Everything done: the quest has gone into the history (QUEST_STATE_ARCHIVE).</summary>
		DONEALL = (int)ServerDefine.QUEST_STATE_ARCHIVE,
	}
}
