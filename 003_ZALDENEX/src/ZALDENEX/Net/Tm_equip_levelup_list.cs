using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_equip_levelup の1行.
	/// Columns of the row array, by index: 0 equip_levelup_kit_id (int), 1 level (int).
	/// </summary>
	public class Tm_equip_levelup_list : IMsgPack
	{
		public int equip_levelup_kit_id;
		public int level;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			equip_levelup_kit_id = Convert.ToInt32(obj[0]);
			level = Convert.ToInt32(obj[1]);
		}
	}
}
