using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_card_levelup の1行.
	/// Columns of the row array, by index: 0 exp (int), 1 level (int), 2 total_exp (int).
	/// </summary>
	public class Tm_card_levelup_list : IMsgPack
	{
		public int exp;
		public int level;
		public int total_exp;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			exp = Convert.ToInt32(obj[0]);
			level = Convert.ToInt32(obj[1]);
			total_exp = Convert.ToInt32(obj[2]);
		}
	}
}
