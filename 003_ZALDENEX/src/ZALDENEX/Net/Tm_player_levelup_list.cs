using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_player_levelup の1行.
	/// Columns of the row array, by index: 0 level (int), 1 total_exp (int).
	/// </summary>
	public class Tm_player_levelup_list : IMsgPack
	{
		public int level;
		public int total_exp;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			level = Convert.ToInt32(obj[0]);
			total_exp = Convert.ToInt32(obj[1]);
		}
	}
}
