using System;
using System.Text;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_android_shop_list の1行.
	/// Columns of the row array, by index: 0 android_id (string), 1 coin_0 (int), 2 draw_flag (int), 3
	/// view_priority (int).
	/// </summary>
	public class Tm_android_shop_list_list : IMsgPack
	{
		public string android_id;
		public int coin_0;
		public int draw_flag;
		public int view_priority;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			android_id = Encoding.UTF8.GetString(obj[0] as byte[]);
			coin_0 = Convert.ToInt32(obj[1]);
			draw_flag = Convert.ToInt32(obj[2]);
			view_priority = Convert.ToInt32(obj[3]);
		}
	}
}
