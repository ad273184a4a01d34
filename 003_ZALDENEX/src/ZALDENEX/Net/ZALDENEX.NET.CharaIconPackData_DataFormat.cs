/*
 * Keeps a character icon pack's image payloads in memory and writes them out as separate files.
 * Its Unpack reads a layout unlike the info class: ID, Version, an int32 count, then for each
 * entry a name, an int32 length and that many bytes. This fills ImgIDList and ABundleList in the
 * same order.
 */
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	public class CharaIconPackData : ZALDENEX.Net.CharaIconPackDataInfo
	{
		public CharaIconPackData()
		{
		}

		public readonly Dictionary<string, ZALDENEX.Net.CharaIconPackData.ABundle> ABundleList = new Dictionary<string, ZALDENEX.Net.CharaIconPackData.ABundle>();

		/// <summary>
		/// Writes each payload to path/name.dat. Names are checked one at a time while writing, so
		/// files written before a rejected name stay on disk.
		/// </summary>
		public void WriteTo(string rootDir, string path)
		{
			using (Dictionary<string, ZALDENEX.Net.CharaIconPackData.ABundle>.Enumerator enumerator = this.ABundleList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<string, ZALDENEX.Net.CharaIconPackData.ABundle> keyValuePair = enumerator.Current;
					if (!ZALDENEX.Net.CharaIconPackData.IsPlainFileName(keyValuePair.Key))
					{
						throw new System.IO.IOException("Invalid pack file name: " + keyValuePair.Key);
					}
					ZALDENEX.IO.File.WriteAllBytes(path + "/" + keyValuePair.Key + ZALDENEX.Net.CharaIconPackDataInfo.FILE_EXTENSION, keyValuePair.Value.data);
				}
			}
		}

		private static bool IsPlainFileName(string name)
		{
			if (string.IsNullOrEmpty(name) || name == "." || name == "..")
			{
				return false;
			}
			return name.IndexOfAny(new char[] { '/', '\\' }) < 0 && name.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0;
		}

		/// <summary>
		/// Unlike the info class, this reads the bytes as they are, with no zlib step.
		/// </summary>
		public override void LoadFrom(byte[] data)
		{
			using (System.IO.BinaryReader reader = new System.IO.BinaryReader(new System.IO.MemoryStream(data)))
			{
				this.Unpack(reader);
			}
		}

		public override void Unpack(System.IO.BinaryReader reader)
		{
			this.ID = reader.ReadInt32();
			this.Version = reader.ReadInt32();
			int num = reader.ReadInt32();
			this.ImgIDList = new string[num];
			// Clearing makes a second Unpack replace the earlier entries, and a name repeated
			// within one payload makes Add throw.
			this.ABundleList.Clear();
			for (int i = 0; i < num; i++)
			{
				string text = reader.ReadString();
				ZALDENEX.Net.CharaIconPackData.ABundle aboundle = new ZALDENEX.Net.CharaIconPackData.ABundle();
				aboundle.data = reader.ReadBytes(reader.ReadInt32());
				this.ImgIDList[i] = text;
				this.ABundleList.Add(text, aboundle);
			}
		}

		public class ABundle
		{
			public byte[] data;
		}
	}
}
