using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_quest_reward_lot の1行.
	/// Columns of the row array, by index: 0 is_lucky (int), 1 quest_reward_lot_template_id (int), 2
	/// reward_lot_index (int), 3 reward_lot_name_index (int), 4 template_id_0 (int), 5 template_id_1
	/// (int), 6 template_id_2 (int), 7 type_0 (int), 8 type_1 (int), 9 type_2 (int), 10 value_0 (int),
	/// 11 value_1 (int), 12 value_2 (int).
	/// </summary>
	public class Tm_quest_reward_lot_list : IMsgPack
	{
		public int is_lucky;
		public int quest_reward_lot_template_id;
		public int reward_lot_index;
		public int reward_lot_name_index;
		public int template_id_0;
		public int template_id_1;
		public int template_id_2;
		public int type_0;
		public int type_1;
		public int type_2;
		public int value_0;
		public int value_1;
		public int value_2;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			is_lucky = Convert.ToInt32(obj[0]);
			quest_reward_lot_template_id = Convert.ToInt32(obj[1]);
			reward_lot_index = Convert.ToInt32(obj[2]);
			reward_lot_name_index = Convert.ToInt32(obj[3]);
			template_id_0 = Convert.ToInt32(obj[4]);
			template_id_1 = Convert.ToInt32(obj[5]);
			template_id_2 = Convert.ToInt32(obj[6]);
			type_0 = Convert.ToInt32(obj[7]);
			type_1 = Convert.ToInt32(obj[8]);
			type_2 = Convert.ToInt32(obj[9]);
			value_0 = Convert.ToInt32(obj[10]);
			value_1 = Convert.ToInt32(obj[11]);
			value_2 = Convert.ToInt32(obj[12]);
		}
	}
}
