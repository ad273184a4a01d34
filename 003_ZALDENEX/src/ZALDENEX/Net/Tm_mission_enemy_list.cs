using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_mission_enemy の1行.
	/// Columns of the row array, by index: 0 mission_enemy_id (int), 1 silhouette (int), 2 name (string,
	/// a text key), 3 level (int), 4 icon_id (int), 5 is_skip (int), 6 cards (array of
	/// Tm_mission_enemy_card rows) — columns 1 to 6 read when the row has them.
	/// </summary>
	public class Tm_mission_enemy_list : IMsgPack
	{
		public int mission_enemy_id;
		public int silhouette;
		public string name = string.Empty;
		public int level;
		public int icon_id;
		public int is_skip;
		public Tm_mission_enemy_card_list[] cards = new Tm_mission_enemy_card_list[0];

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			mission_enemy_id = Convert.ToInt32(obj[0]);
			silhouette = obj.Length > 1 ? Convert.ToInt32(obj[1]) : 0;
			name = obj.Length > 2 && obj[2] is byte[] text ? System.Text.Encoding.UTF8.GetString(text) : string.Empty;
			level = obj.Length > 3 ? Convert.ToInt32(obj[3]) : 0;
			icon_id = obj.Length > 4 ? Convert.ToInt32(obj[4]) : 0;
			is_skip = obj.Length > 5 ? Convert.ToInt32(obj[5]) : 0;
			object[] rows = obj.Length > 6 ? obj[6] as object[] : null;
			if (rows == null)
			{
				cards = new Tm_mission_enemy_card_list[0];
				return;
			}
			cards = new Tm_mission_enemy_card_list[rows.Length];
			for (int i = 0; i < rows.Length; i++)
			{
				cards[i] = new Tm_mission_enemy_card_list();
				object[] row = rows[i] as object[];
				if (row != null)
				{
					cards[i].Parse(row);
				}
			}
		}
	}
}
