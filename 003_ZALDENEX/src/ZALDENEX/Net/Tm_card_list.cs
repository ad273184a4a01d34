using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_card の1行.
	/// Columns of the row array, by index: 0 ability (int), 1 ability_0 (int), 2 ability_1 (int), 3
	/// ability_2 (int), 4 ability_3 (int), 5 ability_4 (int), 6 add_exp (int), 7 atk_effect (int), 8
	/// atk_max (int), 9 atk_min (int), 10 attribute (int), 11 card_template_id (int), 12
	/// collection_index (int), 13 collection_page (int), 14 def_max (int), 15 def_min (int), 16
	/// disable_fusion_base (int), 17 disable_fusion_sacrifice (int), 18 disable_reincarnate_base (int),
	/// 19 disable_reincarnate_sacrifice (int), 20 disable_sell (int), 21 disable_trade (int), 22
	/// enable_hunt_present (int), 23 encount_area (int), 24 hp_max (int), 25 hp_min (int), 26
	/// hunt_template_id (int), 27 int_max (int), 28 int_min (int), 29 mp_max (int), 30 mp_min (int), 31
	/// rarity (int), 32 rarity_plus (int), 33 silhouette (int), 34 silhouette_collection_id (int), 35
	/// silhouette_extend_id (int), 36 spd_max (int), 37 spd_min (int), 38 special (int).
	/// </summary>
	public class Tm_card_list : IMsgPack
	{
		public int ability;
		public int ability_0;
		public int ability_1;
		public int ability_2;
		public int ability_3;
		public int ability_4;
		public int add_exp;
		public int atk_effect;
		public int atk_max;
		public int atk_min;
		public int attribute;
		public int card_template_id;
		public int collection_index;
		public int collection_page;
		public int def_max;
		public int def_min;
		public int disable_fusion_base;
		public int disable_fusion_sacrifice;
		public int disable_reincarnate_base;
		public int disable_reincarnate_sacrifice;
		public int disable_sell;
		public int disable_trade;
		public int enable_hunt_present;
		public int encount_area;
		public int hp_max;
		public int hp_min;
		public int hunt_template_id;
		public int int_max;
		public int int_min;
		public int mp_max;
		public int mp_min;
		public int rarity;
		public int rarity_plus;
		public int silhouette;
		public int silhouette_collection_id;
		public int silhouette_extend_id;
		public int spd_max;
		public int spd_min;
		public int special;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			ability = Convert.ToInt32(obj[0]);
			ability_0 = Convert.ToInt32(obj[1]);
			ability_1 = Convert.ToInt32(obj[2]);
			ability_2 = Convert.ToInt32(obj[3]);
			ability_3 = Convert.ToInt32(obj[4]);
			ability_4 = Convert.ToInt32(obj[5]);
			add_exp = Convert.ToInt32(obj[6]);
			atk_effect = Convert.ToInt32(obj[7]);
			atk_max = Convert.ToInt32(obj[8]);
			atk_min = Convert.ToInt32(obj[9]);
			attribute = Convert.ToInt32(obj[10]);
			card_template_id = Convert.ToInt32(obj[11]);
			collection_index = Convert.ToInt32(obj[12]);
			collection_page = Convert.ToInt32(obj[13]);
			def_max = Convert.ToInt32(obj[14]);
			def_min = Convert.ToInt32(obj[15]);
			disable_fusion_base = Convert.ToInt32(obj[16]);
			disable_fusion_sacrifice = Convert.ToInt32(obj[17]);
			disable_reincarnate_base = Convert.ToInt32(obj[18]);
			disable_reincarnate_sacrifice = Convert.ToInt32(obj[19]);
			disable_sell = Convert.ToInt32(obj[20]);
			disable_trade = Convert.ToInt32(obj[21]);
			enable_hunt_present = Convert.ToInt32(obj[22]);
			encount_area = Convert.ToInt32(obj[23]);
			hp_max = Convert.ToInt32(obj[24]);
			hp_min = Convert.ToInt32(obj[25]);
			hunt_template_id = Convert.ToInt32(obj[26]);
			int_max = Convert.ToInt32(obj[27]);
			int_min = Convert.ToInt32(obj[28]);
			mp_max = Convert.ToInt32(obj[29]);
			mp_min = Convert.ToInt32(obj[30]);
			rarity = Convert.ToInt32(obj[31]);
			rarity_plus = Convert.ToInt32(obj[32]);
			silhouette = Convert.ToInt32(obj[33]);
			silhouette_collection_id = Convert.ToInt32(obj[34]);
			silhouette_extend_id = Convert.ToInt32(obj[35]);
			spd_max = Convert.ToInt32(obj[36]);
			spd_min = Convert.ToInt32(obj[37]);
			special = Convert.ToInt32(obj[38]);
		}
	}
}
