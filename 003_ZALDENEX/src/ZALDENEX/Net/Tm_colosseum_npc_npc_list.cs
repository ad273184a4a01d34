using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_colosseum_npc_npc の1行.
	/// Columns of the row array, by index: 0 colosseum_template_id (int), 1 npc_index (int), 2 npc_name
	/// (int).
	/// </summary>
	public class Tm_colosseum_npc_npc_list : IMsgPack
	{
		public int colosseum_template_id;
		public int npc_index;
		public int npc_name;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			colosseum_template_id = Convert.ToInt32(obj[0]);
			npc_index = Convert.ToInt32(obj[1]);
			npc_name = Convert.ToInt32(obj[2]);
		}
	}
}
