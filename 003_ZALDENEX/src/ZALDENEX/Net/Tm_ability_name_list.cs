using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_ability_name の1行.
	/// Columns of the row array, by index: 0 ability_template_id (int).
	/// </summary>
	public class Tm_ability_name_list : IMsgPack
	{
		public int ability_template_id;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			ability_template_id = Convert.ToInt32(obj[0]);
		}
	}
}
