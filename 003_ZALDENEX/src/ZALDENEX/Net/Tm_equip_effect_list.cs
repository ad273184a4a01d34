using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_equip_effect の1行.
	/// Columns of the row array, by index: 0 effect_0_diff (int), 1 effect_0_init (int), 2
	/// effect_1_diff (int), 3 effect_1_init (int), 4 effect_2_diff (int), 5 effect_2_init (int), 6
	/// equip_effect_template_id (int), 7 filter_type (int), 8 target (int), 9 type (int).
	/// </summary>
	public class Tm_equip_effect_list : IMsgPack
	{
		public int effect_0_diff;
		public int effect_0_init;
		public int effect_1_diff;
		public int effect_1_init;
		public int effect_2_diff;
		public int effect_2_init;
		public int equip_effect_template_id;
		public int filter_type;
		public int target;
		public int type;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			effect_0_diff = Convert.ToInt32(obj[0]);
			effect_0_init = Convert.ToInt32(obj[1]);
			effect_1_diff = Convert.ToInt32(obj[2]);
			effect_1_init = Convert.ToInt32(obj[3]);
			effect_2_diff = Convert.ToInt32(obj[4]);
			effect_2_init = Convert.ToInt32(obj[5]);
			equip_effect_template_id = Convert.ToInt32(obj[6]);
			filter_type = Convert.ToInt32(obj[7]);
			target = Convert.ToInt32(obj[8]);
			type = Convert.ToInt32(obj[9]);
		}
	}
}
