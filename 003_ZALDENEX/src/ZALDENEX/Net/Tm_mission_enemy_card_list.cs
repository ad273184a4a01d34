using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_mission_enemy_card の1行.
	/// Columns of the row array, by index: 0 ability_0 (int), 1 ability_1 (int), 2 ability_2 (int), 3
	/// card_index (int), 4 card_template_id (int), 5 ext_atk (int), 6 ext_def (int), 7 ext_hp (int), 8
	/// ext_int (int), 9 ext_mp (int), 10 ext_spd (int), 11 level (int), 12 type (int).
	/// </summary>
	public class Tm_mission_enemy_card_list : IMsgPack
	{
		public int ability_0;
		public int ability_1;
		public int ability_2;
		public int card_index;
		public int card_template_id;
		public int ext_atk;
		public int ext_def;
		public int ext_hp;
		public int ext_int;
		public int ext_mp;
		public int ext_spd;
		public int level;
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
			ext_atk = Convert.ToInt32(obj[5]);
			ext_def = Convert.ToInt32(obj[6]);
			ext_hp = Convert.ToInt32(obj[7]);
			ext_int = Convert.ToInt32(obj[8]);
			ext_mp = Convert.ToInt32(obj[9]);
			ext_spd = Convert.ToInt32(obj[10]);
			level = Convert.ToInt32(obj[11]);
			type = Convert.ToInt32(obj[12]);
		}
	}
}
