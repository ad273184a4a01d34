using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_quest_hunt の1行.
	/// Columns of the row array, by index: 0 card_attribute (int), 1 card_rarity (int), 2
	/// card_template_id (int), 3 count_attribute (int), 4 count_card (int), 5 count_damage (int), 6
	/// count_gimmick (int), 7 count_missshot (int), 8 count_rarity (int), 9 count_silhouette_0 (int),
	/// 10 count_silhouette_1 (int), 11 count_silhouette_2 (int), 12 count_zombie (int), 13
	/// hunt_seanario_id (int), 14 hunt_template_id (int), 15 one_time (int), 16 silhouette_0 (int), 17
	/// silhouette_1 (int), 18 silhouette_2 (int).
	/// </summary>
	public class Tm_quest_hunt_list : IMsgPack
	{
		public int card_attribute;
		public int card_rarity;
		public int card_template_id;
		public int count_attribute;
		public int count_card;
		public int count_damage;
		public int count_gimmick;
		public int count_missshot;
		public int count_rarity;
		public int count_silhouette_0;
		public int count_silhouette_1;
		public int count_silhouette_2;
		public int count_zombie;
		public int hunt_seanario_id;
		public int hunt_template_id;
		public int one_time;
		public int silhouette_0;
		public int silhouette_1;
		public int silhouette_2;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			card_attribute = Convert.ToInt32(obj[0]);
			card_rarity = Convert.ToInt32(obj[1]);
			card_template_id = Convert.ToInt32(obj[2]);
			count_attribute = Convert.ToInt32(obj[3]);
			count_card = Convert.ToInt32(obj[4]);
			count_damage = Convert.ToInt32(obj[5]);
			count_gimmick = Convert.ToInt32(obj[6]);
			count_missshot = Convert.ToInt32(obj[7]);
			count_rarity = Convert.ToInt32(obj[8]);
			count_silhouette_0 = Convert.ToInt32(obj[9]);
			count_silhouette_1 = Convert.ToInt32(obj[10]);
			count_silhouette_2 = Convert.ToInt32(obj[11]);
			count_zombie = Convert.ToInt32(obj[12]);
			hunt_seanario_id = Convert.ToInt32(obj[13]);
			hunt_template_id = Convert.ToInt32(obj[14]);
			one_time = Convert.ToInt32(obj[15]);
			silhouette_0 = Convert.ToInt32(obj[16]);
			silhouette_1 = Convert.ToInt32(obj[17]);
			silhouette_2 = Convert.ToInt32(obj[18]);
		}
	}
}
