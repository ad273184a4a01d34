using System;
using System.Text;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_colosseum_tier_text の1行.
	/// Columns of the row array, by index: 0 tier_id (int), 1 tier_name (string).
	/// </summary>
	public class Tm_colosseum_tier_text_list : IMsgPack
	{
		public int tier_id;
		public string tier_name;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			tier_id = Convert.ToInt32(obj[0]);
			tier_name = Encoding.UTF8.GetString(obj[1] as byte[]);
		}
	}
}
