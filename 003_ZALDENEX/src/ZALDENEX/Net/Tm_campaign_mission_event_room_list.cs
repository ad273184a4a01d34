using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_campaign_mission_event_room の1行.
	/// Columns of the row array, by index: 0 after_event_id (int), 1 campaign_mission_id (int), 2
	/// enemy_id (int), 3 event_id (int), 4 floor (int), 5 position (int), 6 room_index (int).
	/// </summary>
	public class Tm_campaign_mission_event_room_list : IMsgPack
	{
		public int after_event_id;
		public int campaign_mission_id;
		public int enemy_id;
		public int event_id;
		public int floor;
		public int position;
		public int room_index;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			after_event_id = Convert.ToInt32(obj[0]);
			campaign_mission_id = Convert.ToInt32(obj[1]);
			enemy_id = Convert.ToInt32(obj[2]);
			event_id = Convert.ToInt32(obj[3]);
			floor = Convert.ToInt32(obj[4]);
			position = Convert.ToInt32(obj[5]);
			room_index = Convert.ToInt32(obj[6]);
		}
	}
}
