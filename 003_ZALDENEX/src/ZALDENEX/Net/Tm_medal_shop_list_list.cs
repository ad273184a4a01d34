using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_medal_shop_list の1行.
	/// Columns of the row array, by index: 0 item_template_id (int).
	/// </summary>
	public class Tm_medal_shop_list_list : IMsgPack
	{
		public int item_template_id;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			item_template_id = Convert.ToInt32(obj[0]);
		}
	}
}
