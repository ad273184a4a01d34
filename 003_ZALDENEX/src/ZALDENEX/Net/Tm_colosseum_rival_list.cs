using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_colosseum_rival の1行.
	/// Columns of the row array, by index: 0 colosseum_template_id (int), 1 league_index (int), 2
	/// rival_icon (int), 3 rival_index (int).
	/// </summary>
	public class Tm_colosseum_rival_list : IMsgPack
	{
		public int colosseum_template_id;
		public int league_index;
		public int rival_icon;
		public int rival_index;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			colosseum_template_id = Convert.ToInt32(obj[0]);
			league_index = Convert.ToInt32(obj[1]);
			rival_icon = Convert.ToInt32(obj[2]);
			rival_index = Convert.ToInt32(obj[3]);
		}
	}
}
