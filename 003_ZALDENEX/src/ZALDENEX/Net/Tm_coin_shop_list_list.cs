using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_coin_shop_list の1行.
	/// Columns of the row array, by index: 0 coin (int), 1 draw_flag (int), 2 gain_template_id (int), 3
	/// gain_type (int), 4 gain_value (int), 5 item_template_id (int).
	/// </summary>
	public class Tm_coin_shop_list_list : IMsgPack
	{
		public int coin;
		public int draw_flag;
		public int gain_template_id;
		public int gain_type;
		public int gain_value;
		public int item_template_id;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			coin = Convert.ToInt32(obj[0]);
			draw_flag = Convert.ToInt32(obj[1]);
			gain_template_id = Convert.ToInt32(obj[2]);
			gain_type = Convert.ToInt32(obj[3]);
			gain_value = Convert.ToInt32(obj[4]);
			item_template_id = Convert.ToInt32(obj[5]);
		}
	}
}
