// Stand-in for UnityEngine.WWW: a web request done with HttpClient (file:// URLs are read from disk).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
	/// <summary>
	/// Fetches a URL: http(s) through HttpClient in the background (GET, or POST when post data is given), file:// at once
	/// from disk. A coroutine may yield it: it resumes once <see cref="isDone"/> is true. <see cref="error"/> is null on
	/// success, else the failure (an HTTP status such as "404 Not Found", or the exception's message).
	/// </summary>
	public partial class WWW : IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient();

		readonly string m_Url;
		Task m_Task;
		byte[] m_Bytes;
		string m_Error;
		Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();

		public WWW(string url) : this(url, null, null)
		{
		}

		public WWW(string url, byte[] postData) : this(url, postData, null)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_Url = url;
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				ReadFile(new Uri(url).LocalPath);
				return;
			}
			if (!url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
			{
				m_Bytes = new byte[0];
				m_Error = "<url> malformed";
				return;
			}
			HttpRequestMessage request = new HttpRequestMessage((postData != null) ? HttpMethod.Post : HttpMethod.Get, url);
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
				request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
			}
			if (headers != null)
			{
				foreach (KeyValuePair<string, string> h in headers)
				{
					if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
					{
						request.Content.Headers.Remove(h.Key);
						request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				}
			}
			Requested?.Invoke(url, postData != null);
			m_Task = Send(request);
		}

		void ReadFile(string path)
		{
			try
			{
				m_Bytes = File.ReadAllBytes(path);
			}
			catch (Exception e)
			{
				m_Bytes = new byte[0];
				m_Error = "Couldn't open file " + path + ": " + e.Message;
			}
		}

		async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await s_Client.SendAsync(request).ConfigureAwait(false))
				{
					byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					Dictionary<string, string> headers = new Dictionary<string, string>();
					foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers)
					{
						headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					}
					foreach (KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers)
					{
						headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					}
					headers["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
					m_ResponseHeaders = headers;
					m_Bytes = body;
					if (!response.IsSuccessStatusCode)
					{
						m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				m_Bytes = new byte[0];
				m_Error = e.Message;
			}
		}

		public string url
		{
			get { return m_Url; }
		}

		/// <summary>True once the request has finished (successfully or not).</summary>
		public bool isDone
		{
			get { return m_Task == null || m_Task.IsCompleted; }
		}

		public float progress
		{
			get { return isDone ? 1f : 0f; }
		}

		/// <summary>The body received (empty until done).</summary>
		public byte[] bytes
		{
			get { return isDone ? (m_Bytes ?? new byte[0]) : new byte[0]; }
		}

		/// <summary>The body as UTF-8 text.</summary>
		public string text
		{
			get { return System.Text.Encoding.UTF8.GetString(bytes); }
		}

		public string error
		{
			get { return isDone ? m_Error : null; }
		}

		/// <summary>Response headers, names in upper case.</summary>
		public Dictionary<string, string> responseHeaders
		{
			get { return isDone ? m_ResponseHeaders : new Dictionary<string, string>(); }
		}

		/// <summary>The body as a texture (sized from PNG or JPEG data).</summary>
		public Texture2D texture
		{
			get
			{
				Texture2D tex = new Texture2D(2, 2);
				tex.LoadImage(bytes);
				return tex;
			}
		}

		/// <summary>Releases the request; a request still running is left to finish on its own.</summary>
		public void Dispose()
		{
			m_Bytes = null;
		}

		/// <summary>Encodes a string for a URL (UTF-8, spaces as '+').</summary>
		public static string EscapeURL(string s)
		{
			return HttpUtility.UrlEncode(s);
		}

		/// <summary>Decodes a URL-encoded string (UTF-8, '+' as space).</summary>
		public static string UnEscapeURL(string s)
		{
			return HttpUtility.UrlDecode(s);
		}
	}
}
