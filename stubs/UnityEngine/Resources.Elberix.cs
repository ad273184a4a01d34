// Stand-in for UnityEngine.Resources (ElbeRix's part): Load reads a file from the Resources folder beside the running assembly.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public partial class Resources
	{
		/// <summary>
		/// The asset at path (folders separated by '/', no extension) under the Resources folder: a file
		/// of that name with any extension, as a TextAsset; when no file backs it, the host's placeholder (else null).
		/// </summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string folder = Path.GetDirectoryName(file);
			if (!Directory.Exists(folder))
			{
				return LoadPlaceholder(path);
			}
			string found = Directory.GetFiles(folder, Path.GetFileName(file) + ".*")
				.Where(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(file))
				.OrderBy(f => f, StringComparer.Ordinal)
				.FirstOrDefault();
			if (found == null)
			{
				return LoadPlaceholder(path);
			}
			var asset = new TextAsset(File.ReadAllBytes(found));
			asset.name = Path.GetFileName(file);
			return asset;
		}
	}
}
