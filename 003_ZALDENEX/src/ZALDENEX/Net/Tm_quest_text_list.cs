using System;
using System.Text;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_quest_text の1行.
	/// Columns of the row array, by index: 0 client_name_1 (string), 1 client_name_2 (string), 2
	/// event_end (int), 3 event_start (int), 4 quest_template_id (int), 5 scene_dungeonicon_id (int), 6
	/// scene_worldmap_id (int).
	/// </summary>
	public class Tm_quest_text_list : IMsgPack
	{
		public string client_name_1;
		public string client_name_2;
		public int event_end;
		public int event_start;
		public int quest_template_id;
		public int scene_dungeonicon_id;
		public int scene_worldmap_id;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			client_name_1 = Encoding.UTF8.GetString(obj[0] as byte[]);
			client_name_2 = Encoding.UTF8.GetString(obj[1] as byte[]);
			event_end = Convert.ToInt32(obj[2]);
			event_start = Convert.ToInt32(obj[3]);
			quest_template_id = Convert.ToInt32(obj[4]);
			scene_dungeonicon_id = Convert.ToInt32(obj[5]);
			scene_worldmap_id = Convert.ToInt32(obj[6]);
		}
	}
}
