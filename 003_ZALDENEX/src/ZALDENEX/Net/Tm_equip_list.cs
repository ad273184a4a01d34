using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_equip の1行.
	/// Columns of the row array, by index: 0 equip_eff_0 (int), 1 equip_eff_1 (int), 2 equip_eff_2
	/// (int), 3 equip_eff_3 (int), 4 equip_eff_4 (int), 5 equip_eff_5 (int), 6 equip_template_id (int).
	/// </summary>
	public class Tm_equip_list : IMsgPack
	{
		public int equip_eff_0;
		public int equip_eff_1;
		public int equip_eff_2;
		public int equip_eff_3;
		public int equip_eff_4;
		public int equip_eff_5;
		public int equip_template_id;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			equip_eff_0 = Convert.ToInt32(obj[0]);
			equip_eff_1 = Convert.ToInt32(obj[1]);
			equip_eff_2 = Convert.ToInt32(obj[2]);
			equip_eff_3 = Convert.ToInt32(obj[3]);
			equip_eff_4 = Convert.ToInt32(obj[4]);
			equip_eff_5 = Convert.ToInt32(obj[5]);
			equip_template_id = Convert.ToInt32(obj[6]);
		}
	}
}
