namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_card_levelup (ParamName.Tm_card_levelup). The file unpacks to an array of rows, each one a
	/// Tm_card_levelup_list array.
	/// </summary>
	public class Tm_card_levelup : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_card_levelup_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_card_levelup_list>(obj);
		}
	}
}
