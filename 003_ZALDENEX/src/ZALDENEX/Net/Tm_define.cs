namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_define (ParamName.Tm_define). The file unpacks to an array of rows, each one a
	/// Tm_define_list array.
	/// </summary>
	public class Tm_define : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_define_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_define_list>(obj);
		}
	}
}
