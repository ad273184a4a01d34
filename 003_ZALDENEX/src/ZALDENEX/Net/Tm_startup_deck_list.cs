using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_startup_deck の1行.
	/// Columns of the row array, by index: 0 card_template_id (int), 1 deck_0 (int), 2 deck_1 (int), 3
	/// group (int).
	/// </summary>
	public class Tm_startup_deck_list : IMsgPack
	{
		public int card_template_id;
		public int deck_0;
		public int deck_1;
		public int group;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			card_template_id = Convert.ToInt32(obj[0]);
			deck_0 = Convert.ToInt32(obj[1]);
			deck_1 = Convert.ToInt32(obj[2]);
			group = Convert.ToInt32(obj[3]);
		}

		/// <summary>
		/// Whether the card is this startup card (same card template).
		/// </summary>
		public bool IsStartup(CardInfo card)
		{
			return card.BaseCard.TemplateID == card_template_id;
		}
	}
}
