using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_multiplay_enemy_status の1行.
	/// Columns of the row array, by index: 0 ai_id (int), 1 attack (int), 2 attack_interval (int), 3
	/// attack_range (int), 4 enemy_id (int), 5 hp (int), 6 run_anim_speed (int), 7 run_speed (int), 8
	/// scale (int), 9 silhouette (int), 10 walk_anim_speed (int), 11 walk_speed (int).
	/// </summary>
	public class Tm_multiplay_enemy_status_list : IMsgPack
	{
		public int ai_id;
		public int attack;
		public int attack_interval;
		public int attack_range;
		public int enemy_id;
		public int hp;
		public int run_anim_speed;
		public int run_speed;
		public int scale;
		public int silhouette;
		public int walk_anim_speed;
		public int walk_speed;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			ai_id = Convert.ToInt32(obj[0]);
			attack = Convert.ToInt32(obj[1]);
			attack_interval = Convert.ToInt32(obj[2]);
			attack_range = Convert.ToInt32(obj[3]);
			enemy_id = Convert.ToInt32(obj[4]);
			hp = Convert.ToInt32(obj[5]);
			run_anim_speed = Convert.ToInt32(obj[6]);
			run_speed = Convert.ToInt32(obj[7]);
			scale = Convert.ToInt32(obj[8]);
			silhouette = Convert.ToInt32(obj[9]);
			walk_anim_speed = Convert.ToInt32(obj[10]);
			walk_speed = Convert.ToInt32(obj[11]);
		}
	}
}
