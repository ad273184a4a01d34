using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_multiplay_lot_reward の1行.
	/// Columns of the row array, by index: 0 item_group_id (int), 1 type (int), 2 template_id (int), 3 value (int) (read when the row has them).
	/// </summary>
	public class Tm_multiplay_lot_reward_list : IMsgPack
	{
		public int item_group_id;
		public int type;
		public int template_id;
		public int value;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			item_group_id = Convert.ToInt32(obj[0]);
			type = obj.Length > 1 ? Convert.ToInt32(obj[1]) : 0;
			template_id = obj.Length > 2 ? Convert.ToInt32(obj[2]) : 0;
			value = obj.Length > 3 ? Convert.ToInt32(obj[3]) : 0;
		}
	}
}
