namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_loginbonus (ParamName.Tm_loginbonus). The file unpacks to an array of rows, each one a
	/// Tm_loginbonus_list array.
	/// </summary>
	public class Tm_loginbonus : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_loginbonus_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_loginbonus_list>(obj);
		}
	}
}
