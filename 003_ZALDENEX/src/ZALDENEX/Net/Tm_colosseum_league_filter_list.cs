using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_colosseum_league_filter の1行.
	/// Columns of the row array, by index: 0 card_template_id (int), 1 colosseum_template_id (int), 2
	/// league_index (int).
	/// </summary>
	public class Tm_colosseum_league_filter_list : IMsgPack
	{
		public int card_template_id;
		public int colosseum_template_id;
		public int league_index;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			card_template_id = Convert.ToInt32(obj[0]);
			colosseum_template_id = Convert.ToInt32(obj[1]);
			league_index = Convert.ToInt32(obj[2]);
		}
	}
}
