using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_colosseum の1行.
	/// Columns of the row array, by index: 0 colosseum_template_id (int), 1 end_datetime (ulong), 2
	/// interim_end_datetime (ulong), 3 second_end_datetime (ulong), 4 start_datetime (ulong).
	/// </summary>
	public class Tm_colosseum_list : IMsgPack
	{
		public int colosseum_template_id;
		public ulong end_datetime;
		public ulong interim_end_datetime;
		public ulong second_end_datetime;
		public ulong start_datetime;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			colosseum_template_id = Convert.ToInt32(obj[0]);
			end_datetime = Convert.ToUInt64(obj[1]);
			interim_end_datetime = Convert.ToUInt64(obj[2]);
			second_end_datetime = Convert.ToUInt64(obj[3]);
			start_datetime = Convert.ToUInt64(obj[4]);
		}
	}
}
