/*
 * Base record of a character icon pack, holding ID and Version. Both are serialised as two int32
 * values in that order, and Dump logs them to Unity's console.
 */
using UnityEngine;

namespace ZALDENEX.Net
{
	public class CharaIconPackInfo
	{
		public CharaIconPackInfo(int id, int version)
		{
			this.ID = id;
			this.Version = version;
		}

		public CharaIconPackInfo()
		{
		}

		public int ID { get; protected set; }

		public int Version { get; protected set; }

		public virtual void Pack(System.IO.BinaryWriter writer)
		{
			writer.Write(this.ID);
			writer.Write(this.Version);
		}

		/// <summary>
		/// Must read in the same order that Pack writes: ID, then Version.
		/// </summary>
		public virtual void Unpack(System.IO.BinaryReader reader)
		{
			this.ID = reader.ReadInt32();
			this.Version = reader.ReadInt32();
		}

		public void Dump()
		{
			string text = string.Empty;
			string text2 = text;
			text = text2 + "ID      : " + this.ID + "\n";
			text2 = text;
			text = text2 + "Version : " + this.Version + "\n";
			Debug.Log(text);
		}
	}
}
