// Replacement for BlowFishCS.BlowFish: Blowfish in ECB mode with a hex key, text in and hex text out; the cipher is BouncyCastle's.
using System;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;

namespace BlowFishCS
{
	/// <summary>
	/// Blowfish cipher keyed by a hex string.
	/// </summary>
	public class BlowFish
	{
		const int BLOCK_SIZE = 8;

		private byte[] m_Key;

		/// <summary>
		/// Takes the key as hex digits; a key that is not hex digits is taken as its UTF-8 bytes.
		/// </summary>
		public BlowFish(string hexKey)
		{
			try
			{
				m_Key = Convert.FromHexString(hexKey);
			}
			catch (FormatException)
			{
				m_Key = Encoding.UTF8.GetBytes(hexKey);
			}
		}

		/// <summary>
		/// Encrypts the UTF-8 bytes of the text, zero-padded to whole 8-byte blocks, in ECB mode
		/// and returns the cipher text as lower-case hex.
		/// </summary>
		public string Encrypt_ECB(string pt)
		{
			byte[] plain = Encoding.UTF8.GetBytes(pt);
			byte[] data = new byte[(plain.Length + BLOCK_SIZE - 1) / BLOCK_SIZE * BLOCK_SIZE];
			Array.Copy(plain, data, plain.Length);
			BlowfishEngine engine = new BlowfishEngine();
			engine.Init(true, new KeyParameter(m_Key));
			for (int i = 0; i < data.Length; i += BLOCK_SIZE)
			{
				engine.ProcessBlock(data, i, data, i);
			}
			return Convert.ToHexString(data).ToLowerInvariant();
		}
	}
}
