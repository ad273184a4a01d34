using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_carrier_supply の1行.
	/// Columns of the row array, by index: 0 carrier_template_id (int), 1 effect_id (int), 2 lot_index
	/// (int), 3 type (int), 4 value0 (int), 5 value1 (int).
	/// </summary>
	public class Tm_carrier_supply_list : IMsgPack
	{
		public int carrier_template_id;
		public int effect_id;
		public int lot_index;
		public int type;
		public int value0;
		public int value1;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			carrier_template_id = Convert.ToInt32(obj[0]);
			effect_id = Convert.ToInt32(obj[1]);
			lot_index = Convert.ToInt32(obj[2]);
			type = Convert.ToInt32(obj[3]);
			value0 = Convert.ToInt32(obj[4]);
			value1 = Convert.ToInt32(obj[5]);
		}
	}
}
