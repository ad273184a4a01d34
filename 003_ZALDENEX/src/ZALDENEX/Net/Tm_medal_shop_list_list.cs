using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_medal_shop_list の1行.
	/// Columns of the row array, by index: 0 item_template_id (int), 1 type (int), 2 template_id (int), 3 gain_value (int), 4 price (int), 5 limit_count (int), 6 limit_date (ulong) (read when the row has them).
	/// </summary>
	public class Tm_medal_shop_list_list : IMsgPack
	{
		public int item_template_id;
		public int type;
		public int template_id;
		public int gain_value;
		public int price;
		public int limit_count;
		public ulong limit_date;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			item_template_id = Convert.ToInt32(obj[0]);
			type = obj.Length > 1 ? Convert.ToInt32(obj[1]) : 0;
			template_id = obj.Length > 2 ? Convert.ToInt32(obj[2]) : 0;
			gain_value = obj.Length > 3 ? Convert.ToInt32(obj[3]) : 0;
			price = obj.Length > 4 ? Convert.ToInt32(obj[4]) : 0;
			limit_count = obj.Length > 5 ? Convert.ToInt32(obj[5]) : 0;
			limit_date = obj.Length > 6 ? Convert.ToUInt64(obj[6]) : 0;
		}
	}
}
