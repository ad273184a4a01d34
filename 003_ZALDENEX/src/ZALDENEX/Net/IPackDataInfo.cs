using System.IO;

namespace ZALDENEX.Net
{
	/// <summary>
	/// ダウンロード済みパックの記録 (one entry of a PackDataInfoDB index file).
	/// </summary>
	public interface IPackDataInfo
	{
		/// <summary>
		/// パックID.
		/// </summary>
		int ID { get; }

		/// <summary>
		/// Reads the entry as WriteTo wrote it.
		/// </summary>
		void ReadFrom(BinaryReader stream);

		/// <summary>
		/// Writes the entry into the index file.
		/// </summary>
		void WriteTo(BinaryWriter stream);
	}
}
