using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_logincampaign_bonus の1行.
	/// Columns of the row array, by index: 0 logincampaign_template_id (int), 1 template_id_0 (int), 2
	/// template_id_1 (int), 3 template_id_2 (int), 4 type_0 (int), 5 value_0 (int).
	/// </summary>
	public class Tm_logincampaign_bonus_list : IMsgPack
	{
		public int logincampaign_template_id;
		public int template_id_0;
		public int template_id_1;
		public int template_id_2;
		public int type_0;
		public int value_0;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			logincampaign_template_id = Convert.ToInt32(obj[0]);
			template_id_0 = Convert.ToInt32(obj[1]);
			template_id_1 = Convert.ToInt32(obj[2]);
			template_id_2 = Convert.ToInt32(obj[3]);
			type_0 = Convert.ToInt32(obj[4]);
			value_0 = Convert.ToInt32(obj[5]);
		}
	}
}
