/*
 * Holds the header of a movie pack piece: ID, version, split index and split count. They are
 * written and read as four Int32 values in that order.
 */
using System;
using System.IO;
using UnityEngine;

using RawArray = System.Byte[];

namespace ZALDENEX.Net
{
	/// <summary>
	/// 背景パック情報
	/// </summary>
	public class MoviePackInfo
	{
		public MoviePackInfo( int id, int version, int splitid, int splitcount )
		{
			ID = id;
			Version = version;
			SplitID = splitid;
			// Stores one less than the given count, so splitcount 3 becomes 2. Unpack keeps the
			// value it reads unchanged.
			SplitCount = splitcount - 1;
		}
		public MoviePackInfo()
		{
		}

		public int ID { get; protected set; }
		public int Version { get; protected set; }
		public int SplitID { get; protected set; }
		public int SplitCount { get; protected set; }

		public virtual void Pack( BinaryWriter writer )
		{
			writer.Write( ID );
			writer.Write( Version );
			writer.Write( SplitID );
			writer.Write( SplitCount );
		}
		public virtual void Unpack( BinaryReader reader )
		{
			ID = reader.ReadInt32();
			Version = reader.ReadInt32();
			SplitID = reader.ReadInt32();
			SplitCount = reader.ReadInt32();
		}
		public void Dump()
		{
			string log = string.Empty;

			log += "ID         : " + ID + "\n";
			log += "Version    : " + Version + "\n";
			log += "SplitID    : " + SplitID + "\n";
			log += "SplitCount : " + SplitCount + "\n";
			// Logs the four fields to the Unity console.
			Debug.Log( log );
		}
	}
}
