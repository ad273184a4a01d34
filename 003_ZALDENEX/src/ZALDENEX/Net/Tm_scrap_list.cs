using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_scrap の1行.
	/// Columns of the row array, by index: 0 card_template_id (int), 1 reward_reincarnate_0_count
	/// (int), 2 reward_reincarnate_0_template_id (int), 3 reward_reincarnate_0_type (int), 4
	/// reward_reincarnate_0_value (int), 5 reward_reincarnate_1_count (int), 6
	/// reward_reincarnate_1_template_id (int), 7 reward_reincarnate_1_type (int), 8
	/// reward_reincarnate_1_value (int).
	/// </summary>
	public class Tm_scrap_list : IMsgPack
	{
		public int card_template_id;
		public int reward_reincarnate_0_count;
		public int reward_reincarnate_0_template_id;
		public int reward_reincarnate_0_type;
		public int reward_reincarnate_0_value;
		public int reward_reincarnate_1_count;
		public int reward_reincarnate_1_template_id;
		public int reward_reincarnate_1_type;
		public int reward_reincarnate_1_value;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			card_template_id = Convert.ToInt32(obj[0]);
			reward_reincarnate_0_count = Convert.ToInt32(obj[1]);
			reward_reincarnate_0_template_id = Convert.ToInt32(obj[2]);
			reward_reincarnate_0_type = Convert.ToInt32(obj[3]);
			reward_reincarnate_0_value = Convert.ToInt32(obj[4]);
			reward_reincarnate_1_count = Convert.ToInt32(obj[5]);
			reward_reincarnate_1_template_id = Convert.ToInt32(obj[6]);
			reward_reincarnate_1_type = Convert.ToInt32(obj[7]);
			reward_reincarnate_1_value = Convert.ToInt32(obj[8]);
		}
	}
}
