using UnityEngine;
using System.IO;

namespace ZALDENEX.IO
{
	public class PSP2IOException : System.Exception
	{
		public PSP2IOException(string message):base(message)
		{
			
		}
	}
	public static class Directory
	{
		/// <summary>
		/// path のディレクトリの存在をチェックします。
		/// </summary>
		/// <param name="path"></param>
		static public bool Exists(string path)
		{
			return System.IO.Directory.Exists(path);
		}
		/// <summary>
		/// path のディレクトリを作成します。
		/// </summary>
		/// <param name="path"></param>
		static public void CreateDirectory(string path)
		{
			System.IO.Directory.CreateDirectory(path);
		}

		/// <summary>
		///  指定したパスにあるディレクトリを削除します。
		/// </summary>
		/// <param name="path">削除するディレクトリのパス</param>
		/// <param name="recursive">再帰的に削除する場合はtrue、そうでない場合はfalse。</param>
		/// <param name="bDeleteSlot">スロット削除時に true を指定。</param>
		static public void Delete(string path, bool recursive, bool bDeleteSlot = false)
		{
			if (recursive == false)
			{
				System.IO.Directory.Delete(path);
			}
			else
			{
				// When recursive is true, the files directly in path are deleted, then each
				// subdirectory the same way, then the directory itself.
				var di = new System.IO.DirectoryInfo(path);
				var fis	= di.GetFiles("*.*");
				
				// Appends a slash so each file name can be joined on directly. An empty path
				// throws here.
				if (path[path.Length - 1] != '/') path += "/";
				
				foreach (var fi in fis)
				{
					ZALDENEX.IO.File.Delete(path + fi.Name);
				}
				foreach (var sub in di.GetDirectories())
				{
					Delete(path + sub.Name, true, bDeleteSlot);
				}
				System.IO.Directory.Delete(path);
			}
		}
	}
}
