namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_reincarnate_point (ParamName.Tm_reincarnate_point). The file unpacks to an array of rows, each one a
	/// Tm_reincarnate_point_list array.
	/// </summary>
	public class Tm_reincarnate_point : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_reincarnate_point_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_reincarnate_point_list>(obj);
		}
	}
}
