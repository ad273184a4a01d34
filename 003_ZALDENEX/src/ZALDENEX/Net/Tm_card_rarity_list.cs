using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_card_rarity の1行.
	/// Columns of the row array, by index: 0 fusionexp_sameattr (int), 1 fusionexp_samecard (int), 2
	/// fusionexp_someattr (int), 3 level_ability_0 (int), 4 level_ability_1 (int), 5 level_ability_2
	/// (int), 6 level_ability_3 (int), 7 level_ability_4 (int), 8 level_max_after (int), 9
	/// level_max_before (int), 10 rarity (int), 11 sell_value (int).
	/// </summary>
	public class Tm_card_rarity_list : IMsgPack
	{
		public int fusionexp_sameattr;
		public int fusionexp_samecard;
		public int fusionexp_someattr;
		public int level_ability_0;
		public int level_ability_1;
		public int level_ability_2;
		public int level_ability_3;
		public int level_ability_4;
		public int level_max_after;
		public int level_max_before;
		public int rarity;
		public int sell_value;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			fusionexp_sameattr = Convert.ToInt32(obj[0]);
			fusionexp_samecard = Convert.ToInt32(obj[1]);
			fusionexp_someattr = Convert.ToInt32(obj[2]);
			level_ability_0 = Convert.ToInt32(obj[3]);
			level_ability_1 = Convert.ToInt32(obj[4]);
			level_ability_2 = Convert.ToInt32(obj[5]);
			level_ability_3 = Convert.ToInt32(obj[6]);
			level_ability_4 = Convert.ToInt32(obj[7]);
			level_max_after = Convert.ToInt32(obj[8]);
			level_max_before = Convert.ToInt32(obj[9]);
			rarity = Convert.ToInt32(obj[10]);
			sell_value = Convert.ToInt32(obj[11]);
		}
	}
}
