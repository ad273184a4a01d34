namespace ZALDENEX.Net
{
	/// <summary>
	/// チュートリアル対戦のバトルログ (StreamingAssets/Tutorial/{log}.dat, read by
	/// TutorialBattleLogFile). The file unpacks to an array of battle log lines, each one a
	/// RocBattleLog array as the server sends it for a real battle.
	/// </summary>
	public class TutorialBattleLog : IMsgPack
	{
		/// <summary>
		/// ログ行.
		/// </summary>
		public RocBattleLog[] items;

		/// <summary>
		/// Builds one log line from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<RocBattleLog>(obj);
		}
	}
}
