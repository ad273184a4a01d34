using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ElbeRix.Unity.IO
{
	/// <summary>
	/// Symmetric encryption of data and files with a text key, and hashed names.
	/// Format of encrypted data: 16 bytes of IV, then AES-256-CBC with PKCS7 padding of the data,
	/// the AES key being SHA-256 of the UTF-8 bytes of the text key (an empty key is valid).
	/// </summary>
	public static class MCEncryptHelper
	{
		private const int IV_SIZE = 16;

		/// <summary>
		/// Encrypts data with key; every call picks a new random IV.
		/// </summary>
		public static byte[] EncryptData(string key, byte[] data)
		{
			using (Aes aes = CreateAes(key))
			{
				aes.GenerateIV();
				using (ICryptoTransform encryptor = aes.CreateEncryptor())
				{
					byte[] body = encryptor.TransformFinalBlock(data, 0, data.Length);
					byte[] result = new byte[IV_SIZE + body.Length];
					Buffer.BlockCopy(aes.IV, 0, result, 0, IV_SIZE);
					Buffer.BlockCopy(body, 0, result, IV_SIZE, body.Length);
					return result;
				}
			}
		}

		/// <summary>
		/// Decrypts what EncryptData made with the same key; throws CryptographicException when the
		/// key is wrong or the data damaged.
		/// </summary>
		public static byte[] DecryptData(string key, byte[] data)
		{
			if (data.Length < IV_SIZE)
			{
				throw new CryptographicException("[MCEncryptHelper] data too short");
			}
			using (Aes aes = CreateAes(key))
			{
				byte[] iv = new byte[IV_SIZE];
				Buffer.BlockCopy(data, 0, iv, 0, IV_SIZE);
				aes.IV = iv;
				using (ICryptoTransform decryptor = aes.CreateDecryptor())
				{
					return decryptor.TransformFinalBlock(data, IV_SIZE, data.Length - IV_SIZE);
				}
			}
		}

		/// <summary>
		/// Writes data encrypted with key to filePath.
		/// </summary>
		public static void WriteToFile(byte[] data, string key, string filePath)
		{
			File.WriteAllBytes(filePath, EncryptData(key, data));
		}

		/// <summary>
		/// Reads and decrypts filePath; null when the file is missing or cannot be decrypted.
		/// </summary>
		public static byte[] ReadFromFile(string key, string filePath)
		{
			if (!File.Exists(filePath))
			{
				return null;
			}
			try
			{
				return DecryptData(key, File.ReadAllBytes(filePath));
			}
			catch (CryptographicException)
			{
				return null;
			}
		}

		/// <summary>
		/// Writes data AES-encrypted with key to filePath (same format as WriteToFile).
		/// </summary>
		public static void WriteToFileAES(byte[] data, string key, string filePath)
		{
			WriteToFile(data, key, filePath);
		}

		/// <summary>
		/// Reads what WriteToFileAES wrote; null when missing or not decryptable.
		/// </summary>
		public static byte[] ReadFromFileAES(string key, string filePath)
		{
			return ReadFromFile(key, filePath);
		}

		/// <summary>
		/// Lower-case hex MD5 of the UTF-8 text: a fixed-length name that does not show the text.
		/// </summary>
		public static string ToHashKey(string text)
		{
			byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text));
			StringBuilder builder = new StringBuilder(hash.Length * 2);
			foreach (byte b in hash)
			{
				builder.Append(b.ToString("x2"));
			}
			return builder.ToString();
		}

		private static Aes CreateAes(string key)
		{
			Aes aes = Aes.Create();
			aes.Mode = CipherMode.CBC;
			aes.Padding = PaddingMode.PKCS7;
			aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
			return aes;
		}
	}
}
