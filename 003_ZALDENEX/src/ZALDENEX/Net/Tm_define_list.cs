using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_define の1行.
	/// Columns of the row array, by index: 0 index (int), 1 value (int).
	/// </summary>
	public class Tm_define_list : IMsgPack
	{
		public int index;
		public int value;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			index = Convert.ToInt32(obj[0]);
			value = Convert.ToInt32(obj[1]);
		}
	}
}
