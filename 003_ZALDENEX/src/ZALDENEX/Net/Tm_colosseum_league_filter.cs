namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_colosseum_league_filter (ParamName.Tm_colosseum_league_filter). The file unpacks to an array of rows, each one a
	/// Tm_colosseum_league_filter_list array.
	/// </summary>
	public class Tm_colosseum_league_filter : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_colosseum_league_filter_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_colosseum_league_filter_list>(obj);
		}
	}
}
