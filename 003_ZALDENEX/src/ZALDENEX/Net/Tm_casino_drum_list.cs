using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_casino_drum の1行.
	/// Columns of the row array, by index: 0 casino_template_id (int).
	/// </summary>
	public class Tm_casino_drum_list : IMsgPack
	{
		public int casino_template_id;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			casino_template_id = Convert.ToInt32(obj[0]);
		}
	}
}
