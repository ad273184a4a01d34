/*
 * Describes a character icon pack as an ID, a Version and a list of image names. The record can
 * live in memory, in a zlib-compressed file at rootDir/ID, or in a length-prefixed block inside
 * another binary stream. In this class every one of those routes goes through the private
 * PackEx/UnpackEx pair. DeletePackData uses the same name list to remove the per-image .dat files
 * together with the info file.
 */
namespace ZALDENEX.Net
{
	public class CharaIconPackDataInfo : ZALDENEX.Net.CharaIconPackInfo, ZALDENEX.Net.IPackDataInfo
	{
		public CharaIconPackDataInfo()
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

		/// <summary>
		/// Reads rootDir/id, which has no extension: rootDir "cache" and id 7 give "cache/7". It
		/// returns this for chaining, and the virtual byte overload decides whether the bytes are
		/// inflated.
		/// </summary>
		public ZALDENEX.Net.CharaIconPackDataInfo LoadFrom(string rootDir, int id)
		{
			this.LoadFrom(ZALDENEX.IO.File.ReadAllBytes(ZALDENEX.Net.CharaIconPackDataInfo.GetLocalPath(rootDir, id.ToString())));
			return this;
		}

		public virtual void LoadFrom(byte[] data)
		{
			// WriteTo(rootDir) stores the record zlib-compressed, so the bytes are inflated before
			// UnpackEx reads the plain layout.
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
		/// Deletes path/name.dat for each image name that passes IsPlainFileName and skips the
		/// rest, then deletes the info file. An empty list removes only the info file.
		/// </summary>
		public void DeletePackData(string rootDir, string path)
		{
			string text;
			foreach (string text2 in this.ImgIDList)
			{
				if (!ZALDENEX.Net.CharaIconPackDataInfo.IsPlainFileName(text2))
				{
					continue;
				}
				text = "/" + text2 + ZALDENEX.Net.CharaIconPackDataInfo.FILE_EXTENSION;
				ZALDENEX.IO.File.Delete(path + text);
			}
			ZALDENEX.IO.File.Delete(this.GetInfoDataLocalPath(rootDir));
		}

		/// <summary>
		/// Accepts a name only if it is one plain path segment. It rejects null or empty, "." and
		/// "..", any slash or backslash, and any platform-invalid file name character, so "icon_01"
		/// passes and "../icon" fails.
		/// </summary>
		private static bool IsPlainFileName(string name)
		{
			if (string.IsNullOrEmpty(name) || name == "." || name == "..")
			{
				return false;
			}
			return name.IndexOfAny(new char[] { '/', '\\' }) < 0 && name.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0;
		}

		public string GetInfoDataLocalPath(string rootDir)
		{
			return ZALDENEX.Net.CharaIconPackDataInfo.GetLocalPath(rootDir, this.ID.ToString());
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
		/// Private and non-virtual, so LoadFrom and ReadFrom keep the info layout even when a
		/// subclass overrides Unpack.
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
		/// Reads an int32 count and that many bytes, then unpacks from that block alone. This
		/// leaves the outer stream just past the record whatever UnpackEx consumes.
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
