/*
 * Static wrappers over System.IO.File for existence checks, deletion and whole-file byte reads and
 * writes. A helper maps a path under the MCSystem caches or permanent directory to a slot number.
 * Directory.Delete in this namespace removes files through File.Delete.
 */
using UnityEngine;
using System.IO;

namespace ZALDENEX.IO
{
	public static class File
	{
		public static string LastReadWritePath{get;private set;}
		
		static public bool Exists(string path)
		{
			return System.IO.File.Exists(path);
		}

		static public void Delete(string path)
		{
			System.IO.File.Delete(path);
		}
		
		/// <summary>
		/// file の内容をすべてバイトで読み込み、結果をバイト配列に戻します。
		/// </summary>
		/// <param name="path"></param>
		static public byte[] ReadAllBytes(string path)
		{
			return System.IO.File.ReadAllBytes( path );
		}
		
		/// <summary>
		/// 指定したファイルが存在しない場合は、新しいファイルを作成します。ファイルが既に存在する場合は、上書きします。
		/// </summary>
		/// <param name="path"></param>
		/// <param name="data"></param>
		static public void WriteAllBytes(string path, byte[] data)
		{
			System.IO.File.WriteAllBytes( path, data );
		}

		/// <summary>
		/// Writes each pathList[i] with dataList[i], in order. dataList needs at least as many
		/// entries as pathList, and files already written stay on disk if a later write throws.
		/// </summary>
		static public void WriteAllBytes(string[] pathList, byte[][] dataList)
		{
			for (int i = 0; i < pathList.Length; i++)
			{
				System.IO.File.WriteAllBytes(pathList[i], dataList[i]);
			}
		}
	}

	public static class FileIOHelper
	{
		public static bool IsBootLoad = false; //!< Boot 時の読み込みには true を指定。

		public static int GetSDSlotNumFrom(string path, bool bNativeValue = true)
		{
			path = path.Replace("//", "/");
			//ネイティブ値(Normaliｚe後)を返す。
			if ( System.Text.RegularExpressions.Regex.IsMatch(
				path, "^" + ElbeRix.Unity.MCSystem.PermanentDirectoryPath ) )
			{ return 0; }
			
			// Captures the folder name after the caches prefix without its leading zeros. For
			// "<caches>/003/x" the group is "3", and "000/" leaves "0". A non-numeric name makes
			// Convert.ToInt32 throw a FormatException.
			System.Text.RegularExpressions.Regex	reg = new System.Text.RegularExpressions.Regex(
				"^" + ElbeRix.Unity.MCSystem.CachesDirectoryPath + @"\/0*(\w+)\/" );
			System.Text.RegularExpressions.Match	match = reg.Match(path);
			if (match.Success)
			{
				return GetSDSlotNumFrom(System.Convert.ToInt32(match.Groups[1].Value), bNativeValue);
			}
			reg = new System.Text.RegularExpressions.Regex(
				"^" + ElbeRix.Unity.MCSystem.PermanentDirectoryPath + @"\/0*(\w+)\/" );
			match = reg.Match(path);
			if (match.Success)
			{
				return System.Convert.ToInt32( match.Groups[1].Value);
			}
			// Returned when the path matches none of the patterns.
			return 74;
		}
		
		/// <summary>
		/// ネイティブの SlotNum から Normalize 後の値に変換する。
		/// </summary>
		/// <returns>The SD slot number from.</returns>
		/// <param name="num">Number.</param>
		/// <param name="bNativeValue">If set to <c>true</c> b native value.</param>
		private static int GetSDSlotNumFrom(int num, bool bNativeValue=true)
		{
			// Adds one to the captured number, so folder 3 under the caches directory gives 4.
			int	nRet = 1  + num;
			return nRet;
		}
	}
}
