namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_equip (ParamName.Tm_equip). The file unpacks to an array of rows, each one a
	/// Tm_equip_list array.
	/// </summary>
	public class Tm_equip : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_equip_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_equip_list>(obj);
		}
	}
}
