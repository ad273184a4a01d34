/*
 * Describes one split of a map pack with the base ID, Version, SplitID and SplitCount plus a
 * single MapIDList name. PackEx/UnpackEx append that name as one length-prefixed string after the
 * four base int32 values. The record is saved and loaded as a zlib-compressed file at
 * rootDir/ID_SplitID, or framed with an int32 length inside other streams. DeletePackData removes
 * the named .dat payload and the info file.
 */
using UnityEngine;

namespace ZALDENEX.Net
{
	public class MapPackDataInfo : ZALDENEX.Net.MapPackInfo, ZALDENEX.Net.IPackDataInfo, ZALDENEX.Net.ISplitPackDataInfo
	{
		public MapPackDataInfo()
		{
			this.MapIDList = string.Empty;
		}

		public string MapIDList { get; protected set; }

		int ZALDENEX.Net.ISplitPackDataInfo.SplitID
		{
			get
			{
				return this.SplitID;
			}
		}

		int ZALDENEX.Net.IPackDataInfo.ID
		{
			get
			{
				return this.ID;
			}
		}

		public const int SPLIT_SIZE = 524288;

		public const string FILE_EXTENSION = ".dat";

		public override void Pack(System.IO.BinaryWriter writer)
		{
			this.PackEx(writer);
		}

		private void PackEx(System.IO.BinaryWriter writer)
		{
			base.Pack(writer);
			writer.Write(this.MapIDList);
		}

		public override void Unpack(System.IO.BinaryReader reader)
		{
			this.UnpackEx(reader);
		}

		private void UnpackEx(System.IO.BinaryReader reader)
		{
			base.Unpack(reader);
			this.MapIDList = reader.ReadString();
		}

		/// <summary>
		/// Each split has its own file: id 12 with splitid 3 reads rootDir/12_3, with no extension.
		/// </summary>
		public ZALDENEX.Net.MapPackDataInfo LoadFrom(string rootDir, int id, int splitid)
		{
			this.LoadFrom(ZALDENEX.IO.File.ReadAllBytes(ZALDENEX.Net.MapPackDataInfo.GetLocalPath(rootDir, id.ToString(), splitid.ToString())));
			return this;
		}

		public virtual void LoadFrom(byte[] data)
		{
			data = Ionic.Zlib.ZlibStream.UncompressBuffer(data);
			using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(data))
			using (System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(memoryStream))
			{
				this.UnpackEx(binaryReader);
			}
		}

		/// <summary>
		/// Virtual so MapPackData can replace it. On that subclass, a call through this signature
		/// writes payload files instead of this compressed record.
		/// </summary>
		public virtual void WriteTo(string rootDir)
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
		/// Deletes path/MapIDList.dat only when the name is one plain file name. The info file is
		/// deleted in every case.
		/// </summary>
		public void DeletePackData(string rootDir, string path)
		{
			if (ZALDENEX.Net.MapPackDataInfo.IsPlainFileName(this.MapIDList))
			{
				string text = "/" + this.MapIDList + ZALDENEX.Net.MapPackDataInfo.FILE_EXTENSION;
				ZALDENEX.IO.File.Delete(path + text);
			}
			ZALDENEX.IO.File.Delete(this.GetInfoDataLocalPath(rootDir));
		}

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
			return ZALDENEX.Net.MapPackDataInfo.GetLocalPath(rootDir, this.ID.ToString(), this.SplitID.ToString());
		}

		public static string GetLocalPath(string rootDir, string id, string splitid)
		{
			return rootDir + "/" + id + "_" + splitid;
		}

		/// <summary>
		/// Consumes an int32 length plus that many bytes from the outer stream and unpacks from
		/// that block alone, matching WriteTo(BinaryWriter).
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
