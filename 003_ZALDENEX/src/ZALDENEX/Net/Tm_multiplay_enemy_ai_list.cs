using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_multiplay_enemy_ai の1行.
	/// Columns of the row array, by index: 0 ai_id (int), 1 before_reaction (int), 2 movement (int), 3
	/// reaction (int), 4 target (int).
	/// </summary>
	public class Tm_multiplay_enemy_ai_list : IMsgPack
	{
		public int ai_id;
		public int before_reaction;
		public int movement;
		public int reaction;
		public int target;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			ai_id = Convert.ToInt32(obj[0]);
			before_reaction = Convert.ToInt32(obj[1]);
			movement = Convert.ToInt32(obj[2]);
			reaction = Convert.ToInt32(obj[3]);
			target = Convert.ToInt32(obj[4]);
		}
	}
}
