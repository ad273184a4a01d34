// Stand-in for UnityEngine.Application (app part): the system language and opening a URL in the device's browser.
using System.Globalization;

namespace UnityEngine
{
	public static partial class Application
	{
		/// <summary>
		/// The device's language: Japanese when the process culture is Japanese, English for English
		/// cultures, otherwise Unknown. Settable, e.g. by tests.
		/// </summary>
		public static SystemLanguage systemLanguage { get; set; } = LanguageOf(CultureInfo.CurrentUICulture);

		/// <summary>
		/// The URL last handed to the browser; null until one is opened.
		/// </summary>
		public static string lastOpenedURL { get; private set; }

		/// <summary>
		/// Hands the URL to the device's browser. There is no browser here: the URL is kept and logged.
		/// </summary>
		public static void OpenURL(string url)
		{
			lastOpenedURL = url;
			Debug.Log("[Application] OpenURL " + url);
		}

		static SystemLanguage LanguageOf(CultureInfo culture)
		{
			switch (culture.TwoLetterISOLanguageName)
			{
			case "ja":
				return SystemLanguage.Japanese;
			case "en":
				return SystemLanguage.English;
			default:
				return SystemLanguage.Unknown;
			}
		}
	}
}
