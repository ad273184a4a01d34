using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_bonus_item_event の1行.
	/// Columns of the row array, by index: 0 bonus_item_event_template_id (int), 1 interval_coin (int).
	/// </summary>
	public class Tm_bonus_item_event_list : IMsgPack
	{
		public int bonus_item_event_template_id;
		public int interval_coin;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			bonus_item_event_template_id = Convert.ToInt32(obj[0]);
			interval_coin = Convert.ToInt32(obj[1]);
		}
	}
}
