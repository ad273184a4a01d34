using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_quest_hunt_card の1行.
	/// Columns of the row array, by index: 0 card_template_id (int).
	/// </summary>
	public class Tm_quest_hunt_card_list : IMsgPack
	{
		public int card_template_id;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			card_template_id = Convert.ToInt32(obj[0]);
		}
	}
}
