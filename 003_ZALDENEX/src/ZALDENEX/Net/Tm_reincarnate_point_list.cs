using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_reincarnate_point の1行.
	/// Columns of the row array, by index: 0 base_rarity (int), 1 base_special (int), 2 point (int), 3
	/// sacrifice_rarity (int), 4 sacrifice_special (int).
	/// </summary>
	public class Tm_reincarnate_point_list : IMsgPack
	{
		public int base_rarity;
		public int base_special;
		public int point;
		public int sacrifice_rarity;
		public int sacrifice_special;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			base_rarity = Convert.ToInt32(obj[0]);
			base_special = Convert.ToInt32(obj[1]);
			point = Convert.ToInt32(obj[2]);
			sacrifice_rarity = Convert.ToInt32(obj[3]);
			sacrifice_special = Convert.ToInt32(obj[4]);
		}
	}
}
