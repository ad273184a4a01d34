/*
 * Base record of a map pack split: ID, Version, SplitID and SplitCount. They are packed as four
 * int32 values in that order, and Dump logs all four to Unity's console.
 */
using UnityEngine;

namespace ZALDENEX.Net
{
	public class MapPackInfo
	{
		public MapPackInfo(int id, int version, int splitid, int splitcount)
		{
			this.ID = id;
			this.Version = version;
			this.SplitID = splitid;
			// Stores one less than the argument, so splitcount 4 becomes 3. Unpack keeps the value
			// it reads without any adjustment.
			this.SplitCount = splitcount - 1;
		}

		public MapPackInfo()
		{
		}

		public int ID { get; protected set; }

		public int Version { get; protected set; }

		public int SplitID { get; protected set; }

		public int SplitCount { get; protected set; }

		public virtual void Pack(System.IO.BinaryWriter writer)
		{
			writer.Write(this.ID);
			writer.Write(this.Version);
			writer.Write(this.SplitID);
			writer.Write(this.SplitCount);
		}

		public virtual void Unpack(System.IO.BinaryReader reader)
		{
			this.ID = reader.ReadInt32();
			this.Version = reader.ReadInt32();
			this.SplitID = reader.ReadInt32();
			this.SplitCount = reader.ReadInt32();
		}

		public void Dump()
		{
			string text = string.Empty;
			string text2 = text;
			text = text2 + "ID      : " + this.ID + "\n";
			text2 = text;
			text = text2 + "Version : " + this.Version + "\n";
			text2 = text;
			text = text2 + "SplitID    : " + this.SplitID + "\n";
			text2 = text;
			text = text2 + "SplitCount : " + this.SplitCount + "\n";
			Debug.Log(text);
		}
	}
}
