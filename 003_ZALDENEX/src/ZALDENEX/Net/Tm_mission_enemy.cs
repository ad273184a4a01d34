namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_mission_enemy (ParamName.Tm_mission_enemy). The file unpacks to an array of rows, each one a
	/// Tm_mission_enemy_list array.
	/// </summary>
	public class Tm_mission_enemy : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_mission_enemy_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_mission_enemy_list>(obj);
		}
	}
}
