using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_campaign_mission の1行.
	/// Columns of the row array, by index: 0 bg_id (int), 1 campaign_mission_id (int), 2
	/// campaign_quest_id (int), 3 direction (int), 4 failed_event_id (int), 5 floor (int), 6 move_exp
	/// (int), 7 move_hp (int), 8 move_retry_exp (int), 9 move_retry_hp (int), 10 step (int), 11 type
	/// (int).
	/// </summary>
	public class Tm_campaign_mission_list : IMsgPack
	{
		public int bg_id;
		public int campaign_mission_id;
		public int campaign_quest_id;
		public int direction;
		public int failed_event_id;
		public int floor;
		public int move_exp;
		public int move_hp;
		public int move_retry_exp;
		public int move_retry_hp;
		public int step;
		public int type;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			bg_id = Convert.ToInt32(obj[0]);
			campaign_mission_id = Convert.ToInt32(obj[1]);
			campaign_quest_id = Convert.ToInt32(obj[2]);
			direction = Convert.ToInt32(obj[3]);
			failed_event_id = Convert.ToInt32(obj[4]);
			floor = Convert.ToInt32(obj[5]);
			move_exp = Convert.ToInt32(obj[6]);
			move_hp = Convert.ToInt32(obj[7]);
			move_retry_exp = Convert.ToInt32(obj[8]);
			move_retry_hp = Convert.ToInt32(obj[9]);
			step = Convert.ToInt32(obj[10]);
			type = Convert.ToInt32(obj[11]);
		}
	}
}
