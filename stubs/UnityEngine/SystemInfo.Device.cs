// Stand-in for UnityEngine.SystemInfo (device part): the device's unique identifier.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static partial class SystemInfo
	{
		/// <summary>
		/// An identifier stable for this machine and user: a hex hash of the machine and user names.
		/// Settable, e.g. by tests.
		/// </summary>
		public static string deviceUniqueIdentifier { get; set; } = HashOf(Environment.MachineName + "/" + Environment.UserName);

		static string HashOf(string text)
		{
			byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(text));
			return Convert.ToHexString(hash).ToLowerInvariant();
		}
	}
}
