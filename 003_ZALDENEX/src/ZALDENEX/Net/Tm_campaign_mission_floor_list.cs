using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_campaign_mission_floor の1行.
	/// Columns of the row array, by index: 0 campaign_mission_id (int), 1 event_battle_id (int), 2
	/// floor_end (int), 3 floor_start (int).
	/// </summary>
	public class Tm_campaign_mission_floor_list : IMsgPack
	{
		public int campaign_mission_id;
		public int event_battle_id;
		public int floor_end;
		public int floor_start;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			campaign_mission_id = Convert.ToInt32(obj[0]);
			event_battle_id = Convert.ToInt32(obj[1]);
			floor_end = Convert.ToInt32(obj[2]);
			floor_start = Convert.ToInt32(obj[3]);
		}
	}
}
