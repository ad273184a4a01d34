using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_mission の1行.
	/// Columns of the row array, by index: 0 bg_id (int), 1 clear_enemy_count_0 (int), 2
	/// clear_enemy_count_1 (int), 3 clear_enemy_count_2 (int), 4 clear_enemy_count_3 (int), 5
	/// clear_enemy_count_4 (int), 6 clear_enemy_count_5 (int), 7 clear_enemy_count_6 (int), 8
	/// clear_enemy_count_7 (int), 9 clear_enemy_id_0 (int), 10 clear_enemy_id_1 (int), 11
	/// clear_enemy_id_2 (int), 12 clear_enemy_id_3 (int), 13 clear_enemy_id_4 (int), 14
	/// clear_enemy_id_5 (int), 15 clear_enemy_id_6 (int), 16 clear_enemy_id_7 (int), 17
	/// clear_event_count_0 (int), 18 clear_event_count_1 (int), 19 clear_event_count_2 (int), 20
	/// clear_event_count_3 (int), 21 clear_event_count_4 (int), 22 clear_event_count_5 (int), 23
	/// clear_event_count_6 (int), 24 clear_event_count_7 (int), 25 clear_event_id_0 (int), 26
	/// clear_event_id_1 (int), 27 clear_event_id_2 (int), 28 clear_event_id_3 (int), 29
	/// clear_event_id_4 (int), 30 clear_event_id_5 (int), 31 clear_event_id_6 (int), 32
	/// clear_event_id_7 (int), 33 direction (int), 34 failed_event_id (int), 35 final_clear_count
	/// (int), 36 final_clear_type (int), 37 flag (int), 38 floor (int), 39 mission_scenario_id (int),
	/// 40 move_exp (int), 41 move_hp (int), 42 move_retry_exp (int), 43 move_retry_hp (int), 44 step
	/// (int), 45 success_event_id (int), 46 type (int).
	/// </summary>
	public class Tm_mission_list : IMsgPack
	{
		public int bg_id;
		public int clear_enemy_count_0;
		public int clear_enemy_count_1;
		public int clear_enemy_count_2;
		public int clear_enemy_count_3;
		public int clear_enemy_count_4;
		public int clear_enemy_count_5;
		public int clear_enemy_count_6;
		public int clear_enemy_count_7;
		public int clear_enemy_id_0;
		public int clear_enemy_id_1;
		public int clear_enemy_id_2;
		public int clear_enemy_id_3;
		public int clear_enemy_id_4;
		public int clear_enemy_id_5;
		public int clear_enemy_id_6;
		public int clear_enemy_id_7;
		public int clear_event_count_0;
		public int clear_event_count_1;
		public int clear_event_count_2;
		public int clear_event_count_3;
		public int clear_event_count_4;
		public int clear_event_count_5;
		public int clear_event_count_6;
		public int clear_event_count_7;
		public int clear_event_id_0;
		public int clear_event_id_1;
		public int clear_event_id_2;
		public int clear_event_id_3;
		public int clear_event_id_4;
		public int clear_event_id_5;
		public int clear_event_id_6;
		public int clear_event_id_7;
		public int direction;
		public int failed_event_id;
		public int final_clear_count;
		public int final_clear_type;
		public int flag;
		public int floor;
		public int mission_scenario_id;
		public int move_exp;
		public int move_hp;
		public int move_retry_exp;
		public int move_retry_hp;
		public int step;
		public int success_event_id;
		public int type;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			bg_id = Convert.ToInt32(obj[0]);
			clear_enemy_count_0 = Convert.ToInt32(obj[1]);
			clear_enemy_count_1 = Convert.ToInt32(obj[2]);
			clear_enemy_count_2 = Convert.ToInt32(obj[3]);
			clear_enemy_count_3 = Convert.ToInt32(obj[4]);
			clear_enemy_count_4 = Convert.ToInt32(obj[5]);
			clear_enemy_count_5 = Convert.ToInt32(obj[6]);
			clear_enemy_count_6 = Convert.ToInt32(obj[7]);
			clear_enemy_count_7 = Convert.ToInt32(obj[8]);
			clear_enemy_id_0 = Convert.ToInt32(obj[9]);
			clear_enemy_id_1 = Convert.ToInt32(obj[10]);
			clear_enemy_id_2 = Convert.ToInt32(obj[11]);
			clear_enemy_id_3 = Convert.ToInt32(obj[12]);
			clear_enemy_id_4 = Convert.ToInt32(obj[13]);
			clear_enemy_id_5 = Convert.ToInt32(obj[14]);
			clear_enemy_id_6 = Convert.ToInt32(obj[15]);
			clear_enemy_id_7 = Convert.ToInt32(obj[16]);
			clear_event_count_0 = Convert.ToInt32(obj[17]);
			clear_event_count_1 = Convert.ToInt32(obj[18]);
			clear_event_count_2 = Convert.ToInt32(obj[19]);
			clear_event_count_3 = Convert.ToInt32(obj[20]);
			clear_event_count_4 = Convert.ToInt32(obj[21]);
			clear_event_count_5 = Convert.ToInt32(obj[22]);
			clear_event_count_6 = Convert.ToInt32(obj[23]);
			clear_event_count_7 = Convert.ToInt32(obj[24]);
			clear_event_id_0 = Convert.ToInt32(obj[25]);
			clear_event_id_1 = Convert.ToInt32(obj[26]);
			clear_event_id_2 = Convert.ToInt32(obj[27]);
			clear_event_id_3 = Convert.ToInt32(obj[28]);
			clear_event_id_4 = Convert.ToInt32(obj[29]);
			clear_event_id_5 = Convert.ToInt32(obj[30]);
			clear_event_id_6 = Convert.ToInt32(obj[31]);
			clear_event_id_7 = Convert.ToInt32(obj[32]);
			direction = Convert.ToInt32(obj[33]);
			failed_event_id = Convert.ToInt32(obj[34]);
			final_clear_count = Convert.ToInt32(obj[35]);
			final_clear_type = Convert.ToInt32(obj[36]);
			flag = Convert.ToInt32(obj[37]);
			floor = Convert.ToInt32(obj[38]);
			mission_scenario_id = Convert.ToInt32(obj[39]);
			move_exp = Convert.ToInt32(obj[40]);
			move_hp = Convert.ToInt32(obj[41]);
			move_retry_exp = Convert.ToInt32(obj[42]);
			move_retry_hp = Convert.ToInt32(obj[43]);
			step = Convert.ToInt32(obj[44]);
			success_event_id = Convert.ToInt32(obj[45]);
			type = Convert.ToInt32(obj[46]);
		}
	}
}
