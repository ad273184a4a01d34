using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_campaign_hunt の1行.
	/// Columns of the row array, by index: 0 campaign_quest_id (int).
	/// </summary>
	public class Tm_campaign_hunt_list : IMsgPack
	{
		public int campaign_quest_id;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			campaign_quest_id = Convert.ToInt32(obj[0]);
		}
	}
}
