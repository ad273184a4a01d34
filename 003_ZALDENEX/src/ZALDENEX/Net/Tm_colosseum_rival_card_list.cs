using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_colosseum_rival_card の1行.
	/// Columns of the row array, by index: 0 ability_0 (int), 1 ability_1 (int), 2 ability_2 (int), 3
	/// card_index (int), 4 card_template_id (int), 5 colosseum_template_id (int), 6 league_index (int),
	/// 7 level (int), 8 rival_index (int), 9 type (int).
	/// </summary>
	public class Tm_colosseum_rival_card_list : IMsgPack
	{
		public int ability_0;
		public int ability_1;
		public int ability_2;
		public int card_index;
		public int card_template_id;
		public int colosseum_template_id;
		public int league_index;
		public int level;
		public int rival_index;
		public int type;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			ability_0 = Convert.ToInt32(obj[0]);
			ability_1 = Convert.ToInt32(obj[1]);
			ability_2 = Convert.ToInt32(obj[2]);
			card_index = Convert.ToInt32(obj[3]);
			card_template_id = Convert.ToInt32(obj[4]);
			colosseum_template_id = Convert.ToInt32(obj[5]);
			league_index = Convert.ToInt32(obj[6]);
			level = Convert.ToInt32(obj[7]);
			rival_index = Convert.ToInt32(obj[8]);
			type = Convert.ToInt32(obj[9]);
		}
	}
}
