namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_android_shop_list (ParamName.Tm_android_shop_list). The file unpacks to an array of rows, each one a
	/// Tm_android_shop_list_list array.
	/// </summary>
	public class Tm_android_shop_list : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_android_shop_list_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_android_shop_list_list>(obj);
		}
	}
}
