namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_ability_name (ParamName.Tm_ability_name). The file unpacks to an array of rows, each one a
	/// Tm_ability_name_list array.
	/// </summary>
	public class Tm_ability_name : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_ability_name_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_ability_name_list>(obj);
		}
	}
}
