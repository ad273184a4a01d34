using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_hunt_ticket の1行.
	/// Columns of the row array, by index: 0 count (int), 1 hunt_template_id (int), 2 priority (int), 3
	/// ticket_template_id (int), 4 use_type (int).
	/// </summary>
	public class Tm_hunt_ticket_list : IMsgPack
	{
		public int count;
		public int hunt_template_id;
		public int priority;
		public int ticket_template_id;
		public int use_type;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			count = Convert.ToInt32(obj[0]);
			hunt_template_id = Convert.ToInt32(obj[1]);
			priority = Convert.ToInt32(obj[2]);
			ticket_template_id = Convert.ToInt32(obj[3]);
			use_type = Convert.ToInt32(obj[4]);
		}
	}
}
