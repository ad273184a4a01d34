using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_mission_reward_debri の1行.
	/// Columns of the row array, by index: 0 index (int), 1 rank (int).
	/// </summary>
	public class Tm_mission_reward_debri_list : IMsgPack
	{
		public int index;
		public int rank;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			index = Convert.ToInt32(obj[0]);
			rank = Convert.ToInt32(obj[1]);
		}
	}
}
