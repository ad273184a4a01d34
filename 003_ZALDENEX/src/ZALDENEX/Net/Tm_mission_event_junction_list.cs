using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_mission_event_junction の1行.
	/// Columns of the row array, by index: 0 floor (int), 1 mission_scenario_id (int).
	/// </summary>
	public class Tm_mission_event_junction_list : IMsgPack
	{
		public int floor;
		public int mission_scenario_id;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			floor = Convert.ToInt32(obj[0]);
			mission_scenario_id = Convert.ToInt32(obj[1]);
		}
	}
}
