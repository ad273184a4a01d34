using System;
using System.Text;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_hunt_name の1行.
	/// Columns of the row array, by index: 0 hunt_template_id (int), 1 name (string).
	/// </summary>
	public class Tm_hunt_name_list : IMsgPack
	{
		public int hunt_template_id;
		public string name;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			hunt_template_id = Convert.ToInt32(obj[0]);
			name = Encoding.UTF8.GetString(obj[1] as byte[]);
		}
	}
}
