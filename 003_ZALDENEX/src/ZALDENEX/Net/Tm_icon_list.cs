using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_icon の1行.
	/// Columns of the row array, by index: 0 icon_template_id (int).
	/// </summary>
	public class Tm_icon_list : IMsgPack
	{
		public int icon_template_id;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			icon_template_id = Convert.ToInt32(obj[0]);
		}
	}
}
