namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_multiplay_lot_reward (ParamName.Tm_multiplay_lot_reward). The file unpacks to an array of rows, each one a
	/// Tm_multiplay_lot_reward_list array.
	/// </summary>
	public class Tm_multiplay_lot_reward : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_multiplay_lot_reward_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_multiplay_lot_reward_list>(obj);
		}
	}
}
