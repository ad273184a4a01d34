namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_quest_hunt_card (ParamName.Tm_quest_hunt_card). The file unpacks to an array of rows, each one a
	/// Tm_quest_hunt_card_list array.
	/// </summary>
	public class Tm_quest_hunt_card : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_quest_hunt_card_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_quest_hunt_card_list>(obj);
		}
	}
}
