using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_player_restriction の1行.
	/// Columns of the row array, by index: 0 restriction_id (int), 1 restriction_level (int).
	/// </summary>
	public class Tm_player_restriction_list : IMsgPack
	{
		public int restriction_id;
		public int restriction_level;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			restriction_id = Convert.ToInt32(obj[0]);
			restriction_level = Convert.ToInt32(obj[1]);
		}
	}
}
