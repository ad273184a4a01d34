/*
 * Gathers the split payloads of one map and joins them into a single file. Each Unpack reads one
 * split and adds its bytes under the key ID_SplitID. Union then concatenates everything gathered,
 * stores the result under MapIDList, writes it through WriteTo and reports the outcome to a
 * callback. WriteToTemp saves a raw split unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZALDENEX.Net
{
	public class MapPackData : ZALDENEX.Net.MapPackDataInfo
	{
		public MapPackData()
		{
		}

		public override void LoadFrom(byte[] data)
		{
			using (System.IO.BinaryReader reader = new System.IO.BinaryReader(new System.IO.MemoryStream(data)))
			{
				this.Unpack(reader);
			}
		}

		public readonly Dictionary<string, ZALDENEX.Net.MapPackData.ABundle> ABundleList = new Dictionary<string, ZALDENEX.Net.MapPackData.ABundle>();

		/// <summary>
		/// Writes each entry to path/key.dat. It throws IOException at the first key that is not a
		/// plain file name, and earlier files remain.
		/// </summary>
		public override void WriteTo(string path)
		{
			using (Dictionary<string, ZALDENEX.Net.MapPackData.ABundle>.Enumerator enumerator = this.ABundleList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<string, ZALDENEX.Net.MapPackData.ABundle> keyValuePair = enumerator.Current;
					if (!ZALDENEX.Net.MapPackData.IsPlainFileName(keyValuePair.Key))
					{
						throw new System.IO.IOException("Invalid pack file name: " + keyValuePair.Key);
					}
					ZALDENEX.IO.File.WriteAllBytes(path + "/" + keyValuePair.Key + ZALDENEX.Net.MapPackDataInfo.FILE_EXTENSION, keyValuePair.Value.data);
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
		/// Reads only the four header int32 values, to name the file, and writes the whole
		/// unmodified data. ID 12 with split 0 gives path/12_0.dat.
		/// </summary>
		public void WriteToTemp(byte[] data, string rootDir, string path)
		{
			using (System.IO.BinaryReader reader = new System.IO.BinaryReader(new System.IO.MemoryStream(data)))
			{
				this.ID = reader.ReadInt32();
				this.Version = reader.ReadInt32();
				this.SplitID = reader.ReadInt32();
				this.SplitCount = reader.ReadInt32();
				string text = this.ID.ToString() + "_" + this.SplitID.ToString() + ZALDENEX.Net.MapPackDataInfo.FILE_EXTENSION;
				ZALDENEX.IO.File.WriteAllBytes(path + "/" + text, data);
			}
		}

		/// <summary>
		/// ABundleList is not cleared here, so successive calls collect one split each. Feeding the
		/// same split twice makes Add throw.
		/// </summary>
		public override void Unpack(System.IO.BinaryReader reader)
		{
			this.ID = reader.ReadInt32();
			this.Version = reader.ReadInt32();
			this.SplitID = reader.ReadInt32();
			this.SplitCount = reader.ReadInt32();
			this.MapIDList = reader.ReadString();
			// The stored name is read only to move past it. The key is rebuilt from ID and
			// SplitID, for example "12_3".
			string text = reader.ReadString();
			text = string.Concat(new object[]
			{
				this.ID,
				"_",
				this.SplitID
			});
			ZALDENEX.Net.MapPackData.ABundle aboundle = new ZALDENEX.Net.MapPackData.ABundle();
			int count = reader.ReadInt32();
			aboundle.data = reader.ReadBytes(count);
			this.ABundleList.Add(text, aboundle);
		}

		/// <summary>
		/// A first pass sums the lengths so that one array can hold every payload, and a second
		/// pass copies them in the dictionary's enumeration order. didEnd gets false after the file
		/// is written, or true after an exception has been logged.
		/// </summary>
		public void Union(string path, System.Action<bool> didEnd)
		{
			try
			{
				int num = 0;
				int num2 = 0;
				using (Dictionary<string, ZALDENEX.Net.MapPackData.ABundle>.Enumerator enumerator = this.ABundleList.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						KeyValuePair<string, ZALDENEX.Net.MapPackData.ABundle> keyValuePair = enumerator.Current;
						num2++;
						num += keyValuePair.Value.data.Length;
					}
				}
				int num3 = 0;
				byte[] array = new byte[num];
				using (Dictionary<string, ZALDENEX.Net.MapPackData.ABundle>.Enumerator enumerator2 = this.ABundleList.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						KeyValuePair<string, ZALDENEX.Net.MapPackData.ABundle> keyValuePair2 = enumerator2.Current;
						keyValuePair2.Value.data.CopyTo(array, num3);
						num3 += keyValuePair2.Value.data.Length;
					}
				}
				this.ABundleList.Clear();
				this.ABundleList.Add(this.MapIDList, new ZALDENEX.Net.MapPackData.ABundle
				{
					data = array
				});
				this.WriteTo(path);
				this.ABundleList.Clear();
				array = null;
				didEnd(false);
			}
			catch (System.Exception ex)
			{
				Debug.LogError(string.Concat(new string[]
				{
					"[MapPackData] ERROR !! Union : ",
					path,
					"\n",
					ex.Message
				}));
				didEnd(true);
			}
		}

		public class ABundle
		{
			public byte[] data;
		}
	}
}
