using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_mission_event_battle の1行.
	/// Columns of the row array, by index: 0 battle_index (int), 1 enemy_id (int), 2 mission_battle_id
	/// (int).
	/// </summary>
	public class Tm_mission_event_battle_list : IMsgPack
	{
		public int battle_index;
		public int enemy_id;
		public int mission_battle_id;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			battle_index = Convert.ToInt32(obj[0]);
			enemy_id = Convert.ToInt32(obj[1]);
			mission_battle_id = Convert.ToInt32(obj[2]);
		}
	}
}
