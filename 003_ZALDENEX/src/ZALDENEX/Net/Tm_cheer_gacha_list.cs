using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_cheer_gacha の1行.
	/// Columns of the row array, by index: 0 template_id (int), 1 type (int), 2 value (int).
	/// </summary>
	public class Tm_cheer_gacha_list : IMsgPack
	{
		public int template_id;
		public int type;
		public int value;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			template_id = Convert.ToInt32(obj[0]);
			type = Convert.ToInt32(obj[1]);
			value = Convert.ToInt32(obj[2]);
		}
	}
}
