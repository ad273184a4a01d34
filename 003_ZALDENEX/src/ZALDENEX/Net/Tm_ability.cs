namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_ability (ParamName.Tm_ability). The file unpacks to an array of rows, each one a
	/// Tm_ability_list array.
	/// </summary>
	public class Tm_ability : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_ability_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_ability_list>(obj);
		}
	}
}
