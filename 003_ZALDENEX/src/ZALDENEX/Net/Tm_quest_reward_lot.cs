namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_quest_reward_lot (ParamName.Tm_quest_reward_lot). The file unpacks to an array of rows, each one a
	/// Tm_quest_reward_lot_list array.
	/// </summary>
	public class Tm_quest_reward_lot : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_quest_reward_lot_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_quest_reward_lot_list>(obj);
		}
	}
}
