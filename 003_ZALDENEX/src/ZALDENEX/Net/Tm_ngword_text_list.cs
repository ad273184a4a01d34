using System;
using System.Text;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ Tm_ngword_text の1行.
	/// Columns of the row array, by index: 0 word (string).
	/// </summary>
	public class Tm_ngword_text_list : IMsgPack
	{
		public string word;

		/// <summary>
		/// Fills the row from one MsgPack array, column by column in the order above.
		/// </summary>
		public void Parse(object[] obj)
		{
			word = Encoding.UTF8.GetString(obj[0] as byte[]);
		}
	}
}
