namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_scrap (ParamName.Tm_scrap). The file unpacks to an array of rows, each one a
	/// Tm_scrap_list array.
	/// </summary>
	public class Tm_scrap : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_scrap_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_scrap_list>(obj);
		}
	}
}
