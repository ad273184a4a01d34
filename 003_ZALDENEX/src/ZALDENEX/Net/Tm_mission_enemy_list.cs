using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_mission_enemy の1行.
	/// Columns of the row array, by index: 0 mission_enemy_id (int).
	/// </summary>
	public class Tm_mission_enemy_list : IMsgPack
	{
		public int mission_enemy_id;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			mission_enemy_id = Convert.ToInt32(obj[0]);
		}
	}
}
