using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_colosseum_league の1行.
	/// Columns of the row array, by index: 0 card_bit_special (int), 1 card_count_max (int), 2
	/// card_count_min (int), 3 card_count_s0 (int), 4 card_count_s1 (int), 5 card_count_s2 (int), 6
	/// card_count_special (int), 7 card_count_sr (int), 8 card_count_sur (int), 9 card_count_ur (int),
	/// 10 card_level_end (int), 11 card_level_start (int), 12 card_same (int), 13 colosseum_template_id
	/// (int), 14 league_index (int), 15 name_index (int), 16 player_level_end (int), 17
	/// player_level_start (int), 18 sort_index (int).
	/// </summary>
	public class Tm_colosseum_league_list : IMsgPack
	{
		public int card_bit_special;
		public int card_count_max;
		public int card_count_min;
		public int card_count_s0;
		public int card_count_s1;
		public int card_count_s2;
		public int card_count_special;
		public int card_count_sr;
		public int card_count_sur;
		public int card_count_ur;
		public int card_level_end;
		public int card_level_start;
		public int card_same;
		public int colosseum_template_id;
		public int league_index;
		public int name_index;
		public int player_level_end;
		public int player_level_start;
		public int sort_index;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			card_bit_special = Convert.ToInt32(obj[0]);
			card_count_max = Convert.ToInt32(obj[1]);
			card_count_min = Convert.ToInt32(obj[2]);
			card_count_s0 = Convert.ToInt32(obj[3]);
			card_count_s1 = Convert.ToInt32(obj[4]);
			card_count_s2 = Convert.ToInt32(obj[5]);
			card_count_special = Convert.ToInt32(obj[6]);
			card_count_sr = Convert.ToInt32(obj[7]);
			card_count_sur = Convert.ToInt32(obj[8]);
			card_count_ur = Convert.ToInt32(obj[9]);
			card_level_end = Convert.ToInt32(obj[10]);
			card_level_start = Convert.ToInt32(obj[11]);
			card_same = Convert.ToInt32(obj[12]);
			colosseum_template_id = Convert.ToInt32(obj[13]);
			league_index = Convert.ToInt32(obj[14]);
			name_index = Convert.ToInt32(obj[15]);
			player_level_end = Convert.ToInt32(obj[16]);
			player_level_start = Convert.ToInt32(obj[17]);
			sort_index = Convert.ToInt32(obj[18]);
		}
	}
}
