using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_multiplay_wave_patern の1行.
	/// Columns of the row array, by index: 0 coincident_enemy_1 (int), 1 coincident_enemy_2 (int), 2
	/// coincident_enemy_3 (int), 3 conversion_cnt_1 (int), 4 conversion_cnt_2 (int), 5 enemy_cnt (int),
	/// 6 message_id_1 (int), 7 message_id_2 (int), 8 wave_patern_id (int).
	/// </summary>
	public class Tm_multiplay_wave_patern_list : IMsgPack
	{
		public int coincident_enemy_1;
		public int coincident_enemy_2;
		public int coincident_enemy_3;
		public int conversion_cnt_1;
		public int conversion_cnt_2;
		public int enemy_cnt;
		public int message_id_1;
		public int message_id_2;
		public int wave_patern_id;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			coincident_enemy_1 = Convert.ToInt32(obj[0]);
			coincident_enemy_2 = Convert.ToInt32(obj[1]);
			coincident_enemy_3 = Convert.ToInt32(obj[2]);
			conversion_cnt_1 = Convert.ToInt32(obj[3]);
			conversion_cnt_2 = Convert.ToInt32(obj[4]);
			enemy_cnt = Convert.ToInt32(obj[5]);
			message_id_1 = Convert.ToInt32(obj[6]);
			message_id_2 = Convert.ToInt32(obj[7]);
			wave_patern_id = Convert.ToInt32(obj[8]);
		}
	}
}
