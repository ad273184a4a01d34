namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_startup_deck (ParamName.Tm_startup_deck). The file unpacks to an array of rows, each one a
	/// Tm_startup_deck_list array.
	/// </summary>
	public class Tm_startup_deck : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_startup_deck_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_startup_deck_list>(obj);
		}
	}
}
