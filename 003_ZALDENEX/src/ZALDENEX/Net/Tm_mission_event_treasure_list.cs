using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_mission_event_treasure の1行.
	/// Columns of the row array, by index: 0 mission_treasure_id (int), 1 treasure_index (int), 2 reward_type_1 (int), 3 reward_id_1 (int), 4 reward_type_2 (int), 5 reward_id_2 (int), 6 reward_type_3 (int), 7 reward_id_3 (int), 8 reward_type_4 (int), 9 reward_id_4 (int) (read when the row has them).
	/// </summary>
	public class Tm_mission_event_treasure_list : IMsgPack
	{
		public int mission_treasure_id;
		public int treasure_index;
		public int reward_type_1;
		public int reward_id_1;
		public int reward_type_2;
		public int reward_id_2;
		public int reward_type_3;
		public int reward_id_3;
		public int reward_type_4;
		public int reward_id_4;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			mission_treasure_id = Convert.ToInt32(obj[0]);
			treasure_index = Convert.ToInt32(obj[1]);
			reward_type_1 = obj.Length > 2 ? Convert.ToInt32(obj[2]) : 0;
			reward_id_1 = obj.Length > 3 ? Convert.ToInt32(obj[3]) : 0;
			reward_type_2 = obj.Length > 4 ? Convert.ToInt32(obj[4]) : 0;
			reward_id_2 = obj.Length > 5 ? Convert.ToInt32(obj[5]) : 0;
			reward_type_3 = obj.Length > 6 ? Convert.ToInt32(obj[6]) : 0;
			reward_id_3 = obj.Length > 7 ? Convert.ToInt32(obj[7]) : 0;
			reward_type_4 = obj.Length > 8 ? Convert.ToInt32(obj[8]) : 0;
			reward_id_4 = obj.Length > 9 ? Convert.ToInt32(obj[9]) : 0;
		}
	}
}
