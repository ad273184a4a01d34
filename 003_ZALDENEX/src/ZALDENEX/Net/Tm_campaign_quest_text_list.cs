using System;
using System.Text;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_campaign_quest_text の1行.
	/// Columns of the row array, by index: 0 campaign_quest_id (int), 1 client_message_1 (string), 2
	/// client_name_1 (string), 3 client_name_2 (string), 4 event_end (int), 5 event_start (int), 6
	/// scene_dungeonicon_id (int), 7 scene_worldmap_id (int), 8 summary_1 (string), 9 summary_2
	/// (string).
	/// </summary>
	public class Tm_campaign_quest_text_list : IMsgPack
	{
		public int campaign_quest_id;
		public string client_message_1;
		public string client_name_1;
		public string client_name_2;
		public int event_end;
		public int event_start;
		public int scene_dungeonicon_id;
		public int scene_worldmap_id;
		public string summary_1;
		public string summary_2;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			campaign_quest_id = Convert.ToInt32(obj[0]);
			client_message_1 = Encoding.UTF8.GetString(obj[1] as byte[]);
			client_name_1 = Encoding.UTF8.GetString(obj[2] as byte[]);
			client_name_2 = Encoding.UTF8.GetString(obj[3] as byte[]);
			event_end = Convert.ToInt32(obj[4]);
			event_start = Convert.ToInt32(obj[5]);
			scene_dungeonicon_id = Convert.ToInt32(obj[6]);
			scene_worldmap_id = Convert.ToInt32(obj[7]);
			summary_1 = Encoding.UTF8.GetString(obj[8] as byte[]);
			summary_2 = Encoding.UTF8.GetString(obj[9] as byte[]);
		}
	}
}
