using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_mission_event_treasure の1行.
	/// Columns of the row array, by index: 0 mission_treasure_id (int), 1 treasure_index (int).
	/// </summary>
	public class Tm_mission_event_treasure_list : IMsgPack
	{
		public int mission_treasure_id;
		public int treasure_index;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			mission_treasure_id = Convert.ToInt32(obj[0]);
			treasure_index = Convert.ToInt32(obj[1]);
		}
	}
}
