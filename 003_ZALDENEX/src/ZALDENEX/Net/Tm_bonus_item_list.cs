using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_bonus_item の1行.
	/// Columns of the row array, by index: 0 bonus_index (int), 1 bonus_item_event_template_id (int), 2
	/// present_template_id (int), 3 present_type (int), 4 present_value (int).
	/// </summary>
	public class Tm_bonus_item_list : IMsgPack
	{
		public int bonus_index;
		public int bonus_item_event_template_id;
		public int present_template_id;
		public int present_type;
		public int present_value;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			bonus_index = Convert.ToInt32(obj[0]);
			bonus_item_event_template_id = Convert.ToInt32(obj[1]);
			present_template_id = Convert.ToInt32(obj[2]);
			present_type = Convert.ToInt32(obj[3]);
			present_value = Convert.ToInt32(obj[4]);
		}
	}
}
