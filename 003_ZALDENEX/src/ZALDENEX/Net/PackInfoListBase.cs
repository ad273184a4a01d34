using System.Collections.Generic;
using System.IO;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
	/// <summary>
	/// パックのバージョンリスト ({cdn}/data/asset/{type}/{ver}/.../0_v_v_0.dat): the packs of one
	/// kind in the current version.
	/// Binary form (ToBinary, kept in the local version list DB): an Int32 count, then each pack's
	/// own Pack record (Int32 ID, Int32 Version, then what its kind adds). The file on the CDN is
	/// that binary form zlib-compressed.
	/// </summary>
	public abstract class PackInfoListBase<T> where T : new()
	{
		/// <summary>
		/// パック一覧.
		/// </summary>
		public List<T> Items { get; private set; }

		protected PackInfoListBase()
		{
			Items = new List<T>();
		}

		/// <summary>
		/// Writes one pack's record.
		/// </summary>
		protected abstract void Pack(T item, BinaryWriter writer);

		/// <summary>
		/// Reads one pack's record.
		/// </summary>
		protected abstract void Unpack(T item, BinaryReader reader);

		/// <summary>
		/// Reads the list.
		/// </summary>
		/// <param name="data">リストのデータ</param>
		/// <param name="isDownloaded">true for the file as downloaded (compressed), false for ToBinary's form</param>
		public void LoadFrom(byte[] data, bool isDownloaded = false)
		{
			if (isDownloaded)
			{
				data = ZlibStream.UncompressBuffer(data);
			}

			Items.Clear();
			using (MemoryStream stream = new MemoryStream(data))
			using (BinaryReader reader = new BinaryReader(stream))
			{
				int count = reader.ReadInt32();
				for (int i = 0; i < count; ++i)
				{
					T item = new T();
					Unpack(item, reader);
					Items.Add(item);
				}
			}
		}

		/// <summary>
		/// The list in its uncompressed binary form.
		/// </summary>
		public byte[] ToBinary()
		{
			using (MemoryStream stream = new MemoryStream())
			{
				using (BinaryWriter writer = new BinaryWriter(stream))
				{
					writer.Write(Items.Count);
					foreach (T item in Items)
					{
						Pack(item, writer);
					}
				}
				return stream.ToArray();
			}
		}
	}
}
