namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_bonus_item_event (ParamName.Tm_bonus_item_event). The file unpacks to an array of rows, each one a
	/// Tm_bonus_item_event_list array.
	/// </summary>
	public class Tm_bonus_item_event : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_bonus_item_event_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_bonus_item_event_list>(obj);
		}
	}
}
