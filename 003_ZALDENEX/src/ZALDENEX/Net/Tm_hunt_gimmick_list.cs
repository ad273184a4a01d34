using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_hunt_gimmick の1行.
	/// Columns of the row array, by index: 0 hunt_gimmick_id (int), 1 type (int), 2 value0 (int), 3
	/// value1 (int), 4 value2 (int), 5 value3 (int).
	/// </summary>
	public class Tm_hunt_gimmick_list : IMsgPack
	{
		public int hunt_gimmick_id;
		public int type;
		public int value0;
		public int value1;
		public int value2;
		public int value3;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			hunt_gimmick_id = Convert.ToInt32(obj[0]);
			type = Convert.ToInt32(obj[1]);
			value0 = Convert.ToInt32(obj[2]);
			value1 = Convert.ToInt32(obj[3]);
			value2 = Convert.ToInt32(obj[4]);
			value3 = Convert.ToInt32(obj[5]);
		}
	}
}
