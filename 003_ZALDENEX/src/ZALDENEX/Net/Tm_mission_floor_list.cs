using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_mission_floor の1行.
	/// Columns of the row array, by index: 0 event_battle_id (int), 1 floor_end (int), 2 floor_start
	/// (int), 3 mission_scenario_id (int).
	/// </summary>
	public class Tm_mission_floor_list : IMsgPack
	{
		public int event_battle_id;
		public int floor_end;
		public int floor_start;
		public int mission_scenario_id;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			event_battle_id = Convert.ToInt32(obj[0]);
			floor_end = Convert.ToInt32(obj[1]);
			floor_start = Convert.ToInt32(obj[2]);
			mission_scenario_id = Convert.ToInt32(obj[3]);
		}
	}
}
