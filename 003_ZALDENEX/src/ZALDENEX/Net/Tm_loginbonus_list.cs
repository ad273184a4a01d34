using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_loginbonus の1行.
	/// Columns of the row array, by index: 0 loginbonus_template_id (int).
	/// </summary>
	public class Tm_loginbonus_list : IMsgPack
	{
		public int loginbonus_template_id;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			loginbonus_template_id = Convert.ToInt32(obj[0]);
		}
	}
}
