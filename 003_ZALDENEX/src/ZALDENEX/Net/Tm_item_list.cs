using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_item の1行.
	/// Columns of the row array, by index: 0 attribute (int), 1 count_max (int), 2 disable_trade (int),
	/// 3 item_template_id (int), 4 type (int), 5 value (int).
	/// </summary>
	public class Tm_item_list : IMsgPack
	{
		public int attribute;
		public int count_max;
		public int disable_trade;
		public int item_template_id;
		public int type;
		public int value;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			attribute = Convert.ToInt32(obj[0]);
			count_max = Convert.ToInt32(obj[1]);
			disable_trade = Convert.ToInt32(obj[2]);
			item_template_id = Convert.ToInt32(obj[3]);
			type = Convert.ToInt32(obj[4]);
			value = Convert.ToInt32(obj[5]);
		}
	}
}
