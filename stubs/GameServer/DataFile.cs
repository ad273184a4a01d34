// Game server stand-in: packs a downloadable data file the way the client's VersionManager, ParamFile and Localization unpack it.
using System;
using System.Security.Cryptography;
using System.Text;
using Ionic.Zlib;

namespace GameServer
{
	/// <summary>
	/// The client reads its data files as MCEncryptHelper.DecryptData("", zlib(MessagePack)).
	/// This packs them in that form: MessagePack, zlib, then MCEncryptHelper's format (16 bytes of
	/// IV, then AES-256-CBC with PKCS7 padding, the key being SHA-256 of the UTF-8 text key).
	/// </summary>
	public static class DataFile
	{
		/// <summary>
		/// The file the client unpacks to value, encrypted with the empty key as the client reads it.
		/// </summary>
		public static byte[] Pack(object value)
		{
			return Encrypt(string.Empty, ZlibStream.CompressBuffer(WireWriter.Pack(value)));
		}

		/// <summary>
		/// MCEncryptHelper.EncryptData: a new random IV each call, prefixed to the cipher text.
		/// </summary>
		public static byte[] Encrypt(string key, byte[] data)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Mode = CipherMode.CBC;
				aes.Padding = PaddingMode.PKCS7;
				aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
				aes.GenerateIV();
				using (ICryptoTransform encryptor = aes.CreateEncryptor())
				{
					byte[] body = encryptor.TransformFinalBlock(data, 0, data.Length);
					byte[] result = new byte[aes.IV.Length + body.Length];
					Buffer.BlockCopy(aes.IV, 0, result, 0, aes.IV.Length);
					Buffer.BlockCopy(body, 0, result, aes.IV.Length, body.Length);
					return result;
				}
			}
		}
	}
}
