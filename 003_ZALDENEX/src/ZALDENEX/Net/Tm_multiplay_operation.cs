namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_multiplay_operation (ParamName.Tm_multiplay_operation). The file unpacks to an array of rows, each one a
	/// Tm_multiplay_operation_list array.
	/// </summary>
	public class Tm_multiplay_operation : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_multiplay_operation_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_multiplay_operation_list>(obj);
		}
	}
}
