using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_huntfever_gauge の1行.
	/// Columns of the row array, by index: 0 gauge (int), 1 level (int).
	/// </summary>
	public class Tm_huntfever_gauge_list : IMsgPack
	{
		public int gauge;
		public int level;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			gauge = Convert.ToInt32(obj[0]);
			level = Convert.ToInt32(obj[1]);
		}
	}
}
