using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_campaign_quest の1行.
	/// Columns of the row array, by index: 0 campaign_quest_id (int), 1 campaign_template_id (int), 2
	/// difficulty (int), 3 hunt_attribute_count (int), 4 hunt_card_attribute (int), 5 hunt_card_count
	/// (int), 6 hunt_card_rarity (int), 7 hunt_card_template_id (int), 8 hunt_gimmick_count (int), 9
	/// hunt_rarity_count (int), 10 hunt_silhouette_0 (int), 11 hunt_silhouette_0_count (int), 12
	/// hunt_silhouette_1 (int), 13 hunt_silhouette_1_count (int), 14 hunt_silhouette_2 (int), 15
	/// hunt_silhouette_2_count (int), 16 hunt_template_id (int), 17 hunt_zombie_count (int), 18
	/// mission_clear_enemy_count (int), 19 mission_clear_enemy_id (int), 20 mission_clear_event_count
	/// (int), 21 mission_clear_event_id (int), 22 reward_0_template_id (int), 23 reward_0_type (int),
	/// 24 reward_0_value (int), 25 reward_1_template_id (int), 26 reward_1_type (int), 27
	/// reward_1_value (int), 28 type (int).
	/// </summary>
	public class Tm_campaign_quest_list : IMsgPack
	{
		public int campaign_quest_id;
		public int campaign_template_id;
		public int difficulty;
		public int hunt_attribute_count;
		public int hunt_card_attribute;
		public int hunt_card_count;
		public int hunt_card_rarity;
		public int hunt_card_template_id;
		public int hunt_gimmick_count;
		public int hunt_rarity_count;
		public int hunt_silhouette_0;
		public int hunt_silhouette_0_count;
		public int hunt_silhouette_1;
		public int hunt_silhouette_1_count;
		public int hunt_silhouette_2;
		public int hunt_silhouette_2_count;
		public int hunt_template_id;
		public int hunt_zombie_count;
		public int mission_clear_enemy_count;
		public int mission_clear_enemy_id;
		public int mission_clear_event_count;
		public int mission_clear_event_id;
		public int reward_0_template_id;
		public int reward_0_type;
		public int reward_0_value;
		public int reward_1_template_id;
		public int reward_1_type;
		public int reward_1_value;
		public int type;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			campaign_quest_id = Convert.ToInt32(obj[0]);
			campaign_template_id = Convert.ToInt32(obj[1]);
			difficulty = Convert.ToInt32(obj[2]);
			hunt_attribute_count = Convert.ToInt32(obj[3]);
			hunt_card_attribute = Convert.ToInt32(obj[4]);
			hunt_card_count = Convert.ToInt32(obj[5]);
			hunt_card_rarity = Convert.ToInt32(obj[6]);
			hunt_card_template_id = Convert.ToInt32(obj[7]);
			hunt_gimmick_count = Convert.ToInt32(obj[8]);
			hunt_rarity_count = Convert.ToInt32(obj[9]);
			hunt_silhouette_0 = Convert.ToInt32(obj[10]);
			hunt_silhouette_0_count = Convert.ToInt32(obj[11]);
			hunt_silhouette_1 = Convert.ToInt32(obj[12]);
			hunt_silhouette_1_count = Convert.ToInt32(obj[13]);
			hunt_silhouette_2 = Convert.ToInt32(obj[14]);
			hunt_silhouette_2_count = Convert.ToInt32(obj[15]);
			hunt_template_id = Convert.ToInt32(obj[16]);
			hunt_zombie_count = Convert.ToInt32(obj[17]);
			mission_clear_enemy_count = Convert.ToInt32(obj[18]);
			mission_clear_enemy_id = Convert.ToInt32(obj[19]);
			mission_clear_event_count = Convert.ToInt32(obj[20]);
			mission_clear_event_id = Convert.ToInt32(obj[21]);
			reward_0_template_id = Convert.ToInt32(obj[22]);
			reward_0_type = Convert.ToInt32(obj[23]);
			reward_0_value = Convert.ToInt32(obj[24]);
			reward_1_template_id = Convert.ToInt32(obj[25]);
			reward_1_type = Convert.ToInt32(obj[26]);
			reward_1_value = Convert.ToInt32(obj[27]);
			type = Convert.ToInt32(obj[28]);
		}
	}
}
