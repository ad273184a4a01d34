// Game server stand-in: one POST to /game/api/<api>.php, its form fields and its secret_key signature.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace GameServer
{
	/// <summary>
	/// The body the client posts (NetRequest.GetPostData): form text "debug=..&amp;player_id=..&amp;...",
	/// then "&amp;secret_key=" and md5hex(url-unescaped(form text + secret key)). With debug=1 (the
	/// client's dummy-response mode) the plain key is sent in place of the hash.
	/// </summary>
	public class ApiRequest
	{
		private const string SECRET_KEY = "&secret_key=";

		private readonly Dictionary<string, string> m_fields = new Dictionary<string, string>();

		public ApiRequest(string api, string body)
		{
			Api = api;
			int signAt = body.LastIndexOf(SECRET_KEY, StringComparison.Ordinal);
			FormText = signAt < 0 ? body : body.Substring(0, signAt);
			Signature = signAt < 0 ? null : body.Substring(signAt + SECRET_KEY.Length);
			foreach (string pair in FormText.Split('&'))
			{
				int equal = pair.IndexOf('=');
				if (equal > 0)
				{
					m_fields[pair.Substring(0, equal)] = HttpUtility.UrlDecode(pair.Substring(equal + 1));
				}
			}
		}

		/// <summary>The api name of the URL (user_login, player_create, ...).</summary>
		public string Api { get; private set; }

		/// <summary>The signed part of the body.</summary>
		public string FormText { get; private set; }

		/// <summary>What came after secret_key=; null when the body has none.</summary>
		public string Signature { get; private set; }

		/// <summary>
		/// A form field as text, empty when missing.
		/// </summary>
		public string this[string name]
		{
			get
			{
				string value;
				return m_fields.TryGetValue(name, out value) ? value : string.Empty;
			}
		}

		/// <summary>
		/// A form field as a number, 0 when missing or not a number.
		/// </summary>
		public long GetLong(string name)
		{
			long value;
			return long.TryParse(this[name], out value) ? value : 0;
		}

		/// <summary>
		/// A string field the client sent as URL-escaped Base64 of UTF-8 (ZALDENEXNetAPI.StringToUTF8Base64);
		/// null when it is not Base64.
		/// </summary>
		public string GetBase64Text(string name)
		{
			try
			{
				return Encoding.UTF8.GetString(Convert.FromBase64String(this[name]));
			}
			catch (FormatException)
			{
				return null;
			}
		}

		/// <summary>
		/// Whether the signature is the one the client computes with key.
		/// </summary>
		public bool IsSigned(string key)
		{
			if (Signature == null)
			{
				return false;
			}
			if (this["debug"] == "1")
			{
				return Signature == key;
			}
			return Signature == ToMD5Hex(HttpUtility.UrlDecode(FormText + key));
		}

		private static string ToMD5Hex(string text)
		{
			byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text));
			StringBuilder hex = new StringBuilder(hash.Length * 2);
			foreach (byte b in hash)
			{
				hex.Append(b.ToString("x2"));
			}
			return hex.ToString();
		}
	}
}
