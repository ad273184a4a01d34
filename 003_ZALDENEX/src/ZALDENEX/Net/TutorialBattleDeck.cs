namespace ZALDENEX.Net
{
	/// <summary>
	/// チュートリアル対戦のデッキ (StreamingAssets/Tutorial/{deck}.dat, read by
	/// TutorialBattleLogFile). The file unpacks to an array of rows, each one a
	/// TutorialBattleDeck_list array; the first row also names the rival.
	/// </summary>
	public class TutorialBattleDeck : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public TutorialBattleDeck_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<TutorialBattleDeck_list>(obj);
		}
	}
}
