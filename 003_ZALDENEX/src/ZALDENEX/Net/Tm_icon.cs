namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_icon (ParamName.Tm_icon). The file unpacks to an array of rows, each one a
	/// Tm_icon_list array.
	/// </summary>
	public class Tm_icon : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_icon_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_icon_list>(obj);
		}
	}
}
