namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_huntfever_gauge (ParamName.Tm_huntfever_gauge). The file unpacks to an array of rows, each one a
	/// Tm_huntfever_gauge_list array.
	/// </summary>
	public class Tm_huntfever_gauge : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_huntfever_gauge_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_huntfever_gauge_list>(obj);
		}
	}
}
