using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_hunt_extension の1行.
	/// Columns of the row array, by index: 0 hunt_template_id (int), 1 type (int).
	/// </summary>
	public class Tm_hunt_extension_list : IMsgPack
	{
		public int hunt_template_id;
		public int type;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			hunt_template_id = Convert.ToInt32(obj[0]);
			type = Convert.ToInt32(obj[1]);
		}
	}
}
