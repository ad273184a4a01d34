using System;
using System.IO;

namespace Tests.ElbeRix
{
	/// <summary>
	/// A fresh folder under the system's temp folder, deleted with its contents on Dispose.
	/// </summary>
	internal sealed class TempFolder : IDisposable
	{
		public TempFolder()
		{
			Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "elberix-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path);
		}

		public string Path { get; }

		/// <summary>The path of name inside the folder.</summary>
		public string File(string name)
		{
			return System.IO.Path.Combine(Path, name);
		}

		public void Dispose()
		{
			Directory.Delete(Path, true);
		}
	}
}
