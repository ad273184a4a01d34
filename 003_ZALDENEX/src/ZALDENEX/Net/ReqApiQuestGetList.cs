namespace ZALDENEX.Net
{
	// 要求：クエストリスト
	public class ReqApiQuestGetList : ReqApiBase
	{
		/// <summary>
		/// Lists quests. Sends only the base fields.
		/// </summary>
		public ReqApiQuestGetList()
			: base()
		{
		}

		public override string ApiName { get { return "quest_get_list"; } }
		public override bool IsSync { get { return false; } }

	}
}
