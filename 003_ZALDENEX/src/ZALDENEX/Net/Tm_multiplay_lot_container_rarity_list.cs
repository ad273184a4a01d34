using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_multiplay_lot_container_rarity の1行.
	/// Columns of the row array, by index: 0 drop_reward_rarity_group_id (int), 1 item_group_id (int).
	/// </summary>
	public class Tm_multiplay_lot_container_rarity_list : IMsgPack
	{
		public int drop_reward_rarity_group_id;
		public int item_group_id;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			drop_reward_rarity_group_id = Convert.ToInt32(obj[0]);
			item_group_id = Convert.ToInt32(obj[1]);
		}
	}
}
