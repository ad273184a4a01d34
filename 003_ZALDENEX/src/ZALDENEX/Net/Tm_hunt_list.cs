using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_hunt の1行.
	/// Columns of the row array, by index: 0 attacker (int), 1 carrier_template_id (int), 2
	/// casino_template_id (int), 3 has_extension (int), 4 hunt_gimmick_id (int), 5 hunt_template_id
	/// (int), 6 hunter (int), 7 invisible (int), 8 map_asset_id (int), 9 straight (int), 10
	/// unlock_level (int), 11 walker (int), 12 zombie_count (int).
	/// </summary>
	public class Tm_hunt_list : IMsgPack
	{
		public int attacker;
		public int carrier_template_id;
		public int casino_template_id;
		public int has_extension;
		public int hunt_gimmick_id;
		public int hunt_template_id;
		public int hunter;
		public int invisible;
		public int map_asset_id;
		public int straight;
		public int unlock_level;
		public int walker;
		public int zombie_count;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			attacker = Convert.ToInt32(obj[0]);
			carrier_template_id = Convert.ToInt32(obj[1]);
			casino_template_id = Convert.ToInt32(obj[2]);
			has_extension = Convert.ToInt32(obj[3]);
			hunt_gimmick_id = Convert.ToInt32(obj[4]);
			hunt_template_id = Convert.ToInt32(obj[5]);
			hunter = Convert.ToInt32(obj[6]);
			invisible = Convert.ToInt32(obj[7]);
			map_asset_id = Convert.ToInt32(obj[8]);
			straight = Convert.ToInt32(obj[9]);
			unlock_level = Convert.ToInt32(obj[10]);
			walker = Convert.ToInt32(obj[11]);
			zombie_count = Convert.ToInt32(obj[12]);
		}
	}
}
