using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_hunt_extension_effect の1行.
	/// Columns of the row array, by index: 0 hunt_template_id (int), 1 lot_index (int), 2 value0 (int).
	/// </summary>
	public class Tm_hunt_extension_effect_list : IMsgPack
	{
		public int hunt_template_id;
		public int lot_index;
		public int value0;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			hunt_template_id = Convert.ToInt32(obj[0]);
			lot_index = Convert.ToInt32(obj[1]);
			value0 = Convert.ToInt32(obj[2]);
		}
	}
}
