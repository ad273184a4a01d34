using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_multiplay_wave の1行.
	/// Columns of the row array, by index: 0 drop_reward_rarity_group_id (int), 1 operation_template_id
	/// (int), 2 wave_index (int), 3 wave_patern_id (int).
	/// </summary>
	public class Tm_multiplay_wave_list : IMsgPack
	{
		public int drop_reward_rarity_group_id;
		public int operation_template_id;
		public int wave_index;
		public int wave_patern_id;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			drop_reward_rarity_group_id = Convert.ToInt32(obj[0]);
			operation_template_id = Convert.ToInt32(obj[1]);
			wave_index = Convert.ToInt32(obj[2]);
			wave_patern_id = Convert.ToInt32(obj[3]);
		}
	}
}
