using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_colosseum_reward の1行.
	/// Columns of the row array, by index: 0 colosseum_template_id (int), 1 end_rank (int), 2
	/// league_index (int), 3 start_rank (int), 4 tier_id (int).
	/// </summary>
	public class Tm_colosseum_reward_list : IMsgPack
	{
		public int colosseum_template_id;
		public int end_rank;
		public int league_index;
		public int start_rank;
		public int tier_id;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			colosseum_template_id = Convert.ToInt32(obj[0]);
			end_rank = Convert.ToInt32(obj[1]);
			league_index = Convert.ToInt32(obj[2]);
			start_rank = Convert.ToInt32(obj[3]);
			tier_id = Convert.ToInt32(obj[4]);
		}
	}
}
