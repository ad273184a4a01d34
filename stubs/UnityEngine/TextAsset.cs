// Stand-in for UnityEngine.TextAsset: the contents of a text or binary file under Resources.
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// A file's contents, as bytes and as UTF-8 text.
	/// </summary>
	public partial class TextAsset : Object
	{
		private readonly byte[] m_Bytes;

		public TextAsset(byte[] bytes)
		{
			m_Bytes = bytes;
		}

		public byte[] bytes
		{
			get { return m_Bytes; }
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(m_Bytes); }
		}
	}
}
