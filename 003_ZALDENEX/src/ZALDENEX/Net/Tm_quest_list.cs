using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_quest の1行.
	/// Columns of the row array, by index: 0 can_giveup (int), 1 can_restart (int), 2 category (int), 3
	/// difficulty (int), 4 number (int), 5 occur_char (int), 6 quest_reward_lot_0_template_id (int), 7
	/// quest_reward_lot_1_template_id (int), 8 quest_template_id (int), 9 reward_0_0_template_id (int),
	/// 10 reward_0_0_type (int), 11 reward_0_0_value (int), 12 reward_0_1_template_id (int), 13
	/// reward_0_1_type (int), 14 reward_0_1_value (int), 15 reward_1_0_template_id (int), 16
	/// reward_1_0_type (int), 17 reward_1_0_value (int), 18 reward_1_1_template_id (int), 19
	/// reward_1_1_type (int), 20 reward_1_1_value (int), 21 reward_exp_0 (int), 22 reward_exp_1 (int),
	/// 23 seanario_id (int), 24 time_limit_event_id (int), 25 type (int).
	/// </summary>
	public class Tm_quest_list : IMsgPack
	{
		public int can_giveup;
		public int can_restart;
		public int category;
		public int difficulty;
		public int number;
		public int occur_char;
		public int quest_reward_lot_0_template_id;
		public int quest_reward_lot_1_template_id;
		public int quest_template_id;
		public int reward_0_0_template_id;
		public int reward_0_0_type;
		public int reward_0_0_value;
		public int reward_0_1_template_id;
		public int reward_0_1_type;
		public int reward_0_1_value;
		public int reward_1_0_template_id;
		public int reward_1_0_type;
		public int reward_1_0_value;
		public int reward_1_1_template_id;
		public int reward_1_1_type;
		public int reward_1_1_value;
		public int reward_exp_0;
		public int reward_exp_1;
		public int seanario_id;
		public int time_limit_event_id;
		public int type;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			can_giveup = Convert.ToInt32(obj[0]);
			can_restart = Convert.ToInt32(obj[1]);
			category = Convert.ToInt32(obj[2]);
			difficulty = Convert.ToInt32(obj[3]);
			number = Convert.ToInt32(obj[4]);
			occur_char = Convert.ToInt32(obj[5]);
			quest_reward_lot_0_template_id = Convert.ToInt32(obj[6]);
			quest_reward_lot_1_template_id = Convert.ToInt32(obj[7]);
			quest_template_id = Convert.ToInt32(obj[8]);
			reward_0_0_template_id = Convert.ToInt32(obj[9]);
			reward_0_0_type = Convert.ToInt32(obj[10]);
			reward_0_0_value = Convert.ToInt32(obj[11]);
			reward_0_1_template_id = Convert.ToInt32(obj[12]);
			reward_0_1_type = Convert.ToInt32(obj[13]);
			reward_0_1_value = Convert.ToInt32(obj[14]);
			reward_1_0_template_id = Convert.ToInt32(obj[15]);
			reward_1_0_type = Convert.ToInt32(obj[16]);
			reward_1_0_value = Convert.ToInt32(obj[17]);
			reward_1_1_template_id = Convert.ToInt32(obj[18]);
			reward_1_1_type = Convert.ToInt32(obj[19]);
			reward_1_1_value = Convert.ToInt32(obj[20]);
			reward_exp_0 = Convert.ToInt32(obj[21]);
			reward_exp_1 = Convert.ToInt32(obj[22]);
			seanario_id = Convert.ToInt32(obj[23]);
			time_limit_event_id = Convert.ToInt32(obj[24]);
			type = Convert.ToInt32(obj[25]);
		}
	}
}
