using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_ability の1行.
	/// Columns of the row array, by index: 0 ability_effect (int), 1 ability_effect2 (int), 2
	/// ability_template_id (int), 3 buf_atk (int), 4 buf_def (int), 5 buf_int (int), 6 buf_spd (int), 7
	/// cardmove_atk (int), 8 cardmove_def (int), 9 debuf_atk (int), 10 debuf_def (int), 11 debuf_int
	/// (int), 12 debuf_spd (int), 13 trigger (int), 14 type (int), 15 use (int), 16 use_hp (int).
	/// </summary>
	public class Tm_ability_list : IMsgPack
	{
		public int ability_effect;
		public int ability_effect2;
		public int ability_template_id;
		public int buf_atk;
		public int buf_def;
		public int buf_int;
		public int buf_spd;
		public int cardmove_atk;
		public int cardmove_def;
		public int debuf_atk;
		public int debuf_def;
		public int debuf_int;
		public int debuf_spd;
		public int trigger;
		public int type;
		public int use;
		public int use_hp;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			ability_effect = Convert.ToInt32(obj[0]);
			ability_effect2 = Convert.ToInt32(obj[1]);
			ability_template_id = Convert.ToInt32(obj[2]);
			buf_atk = Convert.ToInt32(obj[3]);
			buf_def = Convert.ToInt32(obj[4]);
			buf_int = Convert.ToInt32(obj[5]);
			buf_spd = Convert.ToInt32(obj[6]);
			cardmove_atk = Convert.ToInt32(obj[7]);
			cardmove_def = Convert.ToInt32(obj[8]);
			debuf_atk = Convert.ToInt32(obj[9]);
			debuf_def = Convert.ToInt32(obj[10]);
			debuf_int = Convert.ToInt32(obj[11]);
			debuf_spd = Convert.ToInt32(obj[12]);
			trigger = Convert.ToInt32(obj[13]);
			type = Convert.ToInt32(obj[14]);
			use = Convert.ToInt32(obj[15]);
			use_hp = Convert.ToInt32(obj[16]);
		}
	}
}
