/*
 * Holds an event pack's payloads by name and copies them into a DataFileContainer. Its Unpack
 * reads ID, Version and an int32 count, then for each entry a name, an int32 length and the bytes,
 * keeping ImgIDList and ABundleList in step. LoadFrom feeds it plain, uncompressed bytes.
 */
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	public class EventPackData : ZALDENEX.Net.EventPackDataInfo
	{
		public EventPackData()
		{
		}

		public readonly Dictionary<string, ZALDENEX.Net.EventPackData.ABundle> ABundleList = new Dictionary<string, ZALDENEX.Net.EventPackData.ABundle>();

		public void WriteDataTo(ElbeRix.Unity.DataFileContainer dataContainer)
		{
			using (Dictionary<string, ZALDENEX.Net.EventPackData.ABundle>.Enumerator enumerator = this.ABundleList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<string, ZALDENEX.Net.EventPackData.ABundle> keyValuePair = enumerator.Current;
					dataContainer.Add(keyValuePair.Key, keyValuePair.Value.data);
				}
			}
		}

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
			// Cleared so that a second Unpack replaces the earlier entries instead of merging with
			// them. A name repeated in one payload makes Add throw.
			this.ABundleList.Clear();
			for (int i = 0; i < num; i++)
			{
				string text = reader.ReadString();
				ZALDENEX.Net.EventPackData.ABundle aboundle = new ZALDENEX.Net.EventPackData.ABundle();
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
