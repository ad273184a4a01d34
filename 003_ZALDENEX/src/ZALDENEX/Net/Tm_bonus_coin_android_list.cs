using System;
using System.Text;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_bonus_coin_android の1行.
	/// Columns of the row array, by index: 0 android_id (string), 1 bonus_coin_0 (int), 2 bonus_coin_1
	/// (int), 3 bonus_coin_event_template_id (int).
	/// </summary>
	public class Tm_bonus_coin_android_list : IMsgPack
	{
		public string android_id;
		public int bonus_coin_0;
		public int bonus_coin_1;
		public int bonus_coin_event_template_id;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			android_id = Encoding.UTF8.GetString(obj[0] as byte[]);
			bonus_coin_0 = Convert.ToInt32(obj[1]);
			bonus_coin_1 = Convert.ToInt32(obj[2]);
			bonus_coin_event_template_id = Convert.ToInt32(obj[3]);
		}
	}
}
