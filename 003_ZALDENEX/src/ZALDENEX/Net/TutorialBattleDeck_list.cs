using System;
using System.Text;

namespace ZALDENEX.Net
{
	/// <summary>
	/// チュートリアル対戦デッキの1行: one card of the deck and the rival that plays it.
	/// Columns of the row array, by index: 0 card_id (int), 1 enemy_attack (int),
	/// 2 enemy_chara_id (int), 3 enemy_name (string).
	/// </summary>
	public class TutorialBattleDeck_list : IMsgPack
	{
		public int card_id;
		public int enemy_attack;
		public int enemy_chara_id;
		public string enemy_name;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			card_id = Convert.ToInt32(obj[0]);
			enemy_attack = Convert.ToInt32(obj[1]);
			enemy_chara_id = Convert.ToInt32(obj[2]);
			enemy_name = Encoding.UTF8.GetString(obj[3] as byte[]);
		}
	}
}
