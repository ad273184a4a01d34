using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_campaign_quest_team_reward の1行.
	/// Columns of the row array, by index: 0 campaign_quest_id (int), 1 campaign_template_id (int), 2
	/// contribution_end (int), 3 contribution_start (int), 4 rank (int), 5 template_id_0 (int), 6
	/// template_id_1 (int), 7 type_0 (int), 8 type_1 (int), 9 value_0 (int), 10 value_1 (int).
	/// </summary>
	public class Tm_campaign_quest_team_reward_list : IMsgPack
	{
		public int campaign_quest_id;
		public int campaign_template_id;
		public int contribution_end;
		public int contribution_start;
		public int rank;
		public int template_id_0;
		public int template_id_1;
		public int type_0;
		public int type_1;
		public int value_0;
		public int value_1;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			campaign_quest_id = Convert.ToInt32(obj[0]);
			campaign_template_id = Convert.ToInt32(obj[1]);
			contribution_end = Convert.ToInt32(obj[2]);
			contribution_start = Convert.ToInt32(obj[3]);
			rank = Convert.ToInt32(obj[4]);
			template_id_0 = Convert.ToInt32(obj[5]);
			template_id_1 = Convert.ToInt32(obj[6]);
			type_0 = Convert.ToInt32(obj[7]);
			type_1 = Convert.ToInt32(obj[8]);
			value_0 = Convert.ToInt32(obj[9]);
			value_1 = Convert.ToInt32(obj[10]);
		}
	}
}
