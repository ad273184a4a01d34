namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_item (ParamName.Tm_item). The file unpacks to an array of rows, each one a
	/// Tm_item_list array.
	/// </summary>
	public class Tm_item : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_item_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_item_list>(obj);
		}
	}
}
