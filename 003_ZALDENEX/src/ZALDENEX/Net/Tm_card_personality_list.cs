using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_card_personality の1行.
	/// Columns of the row array, by index: 0 personality (int), 1 ratio_atk (int), 2 ratio_def (int), 3
	/// ratio_hp (int), 4 ratio_int (int), 5 ratio_mp (int), 6 ratio_spd (int).
	/// </summary>
	public class Tm_card_personality_list : IMsgPack
	{
		public int personality;
		public int ratio_atk;
		public int ratio_def;
		public int ratio_hp;
		public int ratio_int;
		public int ratio_mp;
		public int ratio_spd;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			personality = Convert.ToInt32(obj[0]);
			ratio_atk = Convert.ToInt32(obj[1]);
			ratio_def = Convert.ToInt32(obj[2]);
			ratio_hp = Convert.ToInt32(obj[3]);
			ratio_int = Convert.ToInt32(obj[4]);
			ratio_mp = Convert.ToInt32(obj[5]);
			ratio_spd = Convert.ToInt32(obj[6]);
		}
	}
}
