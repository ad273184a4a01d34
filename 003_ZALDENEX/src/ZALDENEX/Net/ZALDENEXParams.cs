using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータを使う判定.
	/// </summary>
	public static class ZALDENEXParams
	{
		/// <summary>
		/// NGワードを含むか (the list of the loaded Tm_ngword_text table).
		/// </summary>
		public static bool isNGWord(string text)
		{
			return isNGWord(text, ZALDENEXApp.SharedInstance.ParamManager.GetTmNgWordTextList());
		}

		/// <summary>
		/// NGワードを含むか: true when the text contains one of the words, ignoring case.
		/// </summary>
		public static bool isNGWord(string text, Tm_ngword_text_list[] list)
		{
			foreach (Tm_ngword_text_list ng in list)
			{
				if (!string.IsNullOrEmpty(ng.word) && text.IndexOf(ng.word, StringComparison.OrdinalIgnoreCase) >= 0)
				{
					return true;
				}
			}
			return false;
		}
	}
}
