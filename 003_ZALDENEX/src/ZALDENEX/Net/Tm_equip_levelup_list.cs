using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_equip_levelup の1行.
	/// Columns of the row array, by index: 0 equip_levelup_kit_id (int), 1 level (int), 2 equip_levelup_kit_num (int), 3 equip_levelup_money (int) (read when the row has them).
	/// </summary>
	public class Tm_equip_levelup_list : IMsgPack
	{
		public int equip_levelup_kit_id;
		public int level;
		public int equip_levelup_kit_num;
		public int equip_levelup_money;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			equip_levelup_kit_id = Convert.ToInt32(obj[0]);
			level = Convert.ToInt32(obj[1]);
			equip_levelup_kit_num = obj.Length > 2 ? Convert.ToInt32(obj[2]) : 0;
			equip_levelup_money = obj.Length > 3 ? Convert.ToInt32(obj[3]) : 0;
		}
	}
}
