namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_mission_event_battle (ParamName.Tm_mission_event_battle). The file unpacks to an array of rows, each one a
	/// Tm_mission_event_battle_list array.
	/// </summary>
	public class Tm_mission_event_battle : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_mission_event_battle_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_mission_event_battle_list>(obj);
		}
	}
}
