using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_campaign の1行.
	/// Columns of the row array, by index: 0 campaign_template_id (int), 1 type (int).
	/// </summary>
	public class Tm_campaign_list : IMsgPack
	{
		public int campaign_template_id;
		public int type;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			campaign_template_id = Convert.ToInt32(obj[0]);
			type = Convert.ToInt32(obj[1]);
		}
	}
}
