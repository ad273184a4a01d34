using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_reincarnate_levelup の1行.
	/// Columns of the row array, by index: 0 gp (int), 1 point (int), 2 rarity (int), 3 special (int).
	/// </summary>
	public class Tm_reincarnate_levelup_list : IMsgPack
	{
		public int gp;
		public int point;
		public int rarity;
		public int special;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			gp = Convert.ToInt32(obj[0]);
			point = Convert.ToInt32(obj[1]);
			rarity = Convert.ToInt32(obj[2]);
			special = Convert.ToInt32(obj[3]);
		}
	}
}
