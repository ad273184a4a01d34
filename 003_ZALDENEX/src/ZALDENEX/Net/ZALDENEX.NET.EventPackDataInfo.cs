/*
 * Describes an event pack as an ID, a Version and a list of image names. The record moves between
 * memory, a zlib-compressed file at rootDir/ID, and a length-prefixed block inside another stream.
 * Every route uses the private PackEx/UnpackEx layout: ID, Version, an int32 count, then one
 * length-prefixed string per name. Deletion works against a DataFileContainer rather than loose
 * files.
 */
namespace ZALDENEX.Net
{
	public class EventPackDataInfo : ZALDENEX.Net.EventPackInfo, ZALDENEX.Net.IPackDataInfo
	{
		public EventPackDataInfo()
		{
			this.ImgIDList = new string[0];
		}

		public string[] ImgIDList { get; protected set; }

		int ZALDENEX.Net.IPackDataInfo.ID
		{
			get
			{
				return this.ID;
			}
		}

		public const string FILE_EXTENSION = ".dat";

		public override void Pack(System.IO.BinaryWriter writer)
		{
			this.PackEx(writer);
		}

		public override void Unpack(System.IO.BinaryReader reader)
		{
			this.UnpackEx(reader);
		}

		public ZALDENEX.Net.EventPackDataInfo LoadFrom(string rootDir, int id)
		{
			this.LoadFrom(ZALDENEX.IO.File.ReadAllBytes(ZALDENEX.Net.EventPackDataInfo.GetLocalPath(rootDir, id.ToString())));
			return this;
		}

		/// <summary>
		/// Inflates the zlib data that WriteTo(rootDir) produces before reading it. Subclasses
		/// override this to read their own layout.
		/// </summary>
		public virtual void LoadFrom(byte[] data)
		{
			data = Ionic.Zlib.ZlibStream.UncompressBuffer(data);
			using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(data))
			using (System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(memoryStream))
			{
				this.UnpackEx(binaryReader);
			}
		}

		public void WriteTo(string rootDir)
		{
			using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
			{
				using (System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(memoryStream))
				{
					this.PackEx(binaryWriter);
				}
				ZALDENEX.IO.File.WriteAllBytes(this.GetInfoDataLocalPath(rootDir), Ionic.Zlib.ZlibStream.CompressBuffer(memoryStream.ToArray()));
			}
		}

		/// <summary>
		/// Removes each image name from the container without any name check. The info file at
		/// rootDir/ID is left in place.
		/// </summary>
		public void DeletePackData(ElbeRix.Unity.DataFileContainer dataContainer)
		{
			foreach (string text in this.ImgIDList)
			{
				dataContainer.Remove(text);
			}
		}

		public string GetInfoDataLocalPath(string rootDir)
		{
			return ZALDENEX.Net.EventPackDataInfo.GetLocalPath(rootDir, this.ID.ToString());
		}

		public static string GetLocalPath(string rootDir, string id)
		{
			return rootDir + "/" + id;
		}

		private void PackEx(System.IO.BinaryWriter writer)
		{
			base.Pack(writer);
			writer.Write(this.ImgIDList.Length);
			for (int i = 0; i < this.ImgIDList.Length; i++)
			{
				writer.Write(this.ImgIDList[i]);
			}
		}

		/// <summary>
		/// Private and non-virtual, so ReadFrom and this class's LoadFrom keep the info layout even
		/// when a subclass overrides Unpack.
		/// </summary>
		private void UnpackEx(System.IO.BinaryReader reader)
		{
			base.Unpack(reader);
			this.ImgIDList = new string[reader.ReadInt32()];
			for (int i = 0; i < this.ImgIDList.Length; i++)
			{
				this.ImgIDList[i] = reader.ReadString();
			}
		}

		/// <summary>
		/// Reads an int32 count and that many bytes, then unpacks from that block alone. The outer
		/// stream is left just after the record, the framing that WriteTo(BinaryWriter) writes.
		/// </summary>
		public void ReadFrom(System.IO.BinaryReader stream)
		{
			int count = stream.ReadInt32();
			byte[] value = stream.ReadBytes(count);
			using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(value))
			using (System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(memoryStream))
			{
				this.UnpackEx(binaryReader);
			}
		}

		public void WriteTo(System.IO.BinaryWriter stream)
		{
			using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
			{
				using (System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(memoryStream))
				{
					this.PackEx(binaryWriter);
				}
				byte[] array = memoryStream.ToArray();
				stream.Write(array.Length);
				stream.Write(array);
			}
		}
	}
}
