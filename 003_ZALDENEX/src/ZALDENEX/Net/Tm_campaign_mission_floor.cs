namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_campaign_mission_floor (ParamName.Tm_campaign_mission_floor). The file unpacks to an array of rows, each one a
	/// Tm_campaign_mission_floor_list array.
	/// </summary>
	public class Tm_campaign_mission_floor : IMsgPack
	{
		/// <summary>
		/// 行データ.
		/// </summary>
		public Tm_campaign_mission_floor_list[] items;

		/// <summary>
		/// Builds one row from each element of the array.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_campaign_mission_floor_list>(obj);
		}
	}
}
