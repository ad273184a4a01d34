/*
 * Holds movie data chunks and writes them out as .mp4 files. Unpack reads the header, the ID list,
 * a name and a length-prefixed byte block. It stores the block under the key ID_SplitID. Union
 * joins all the stored blocks into one array keyed by MovieIDList, writes it through WriteTo and
 * empties the list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ionic.Zlib;
using UnityEngine;

using RawArray = System.Byte[];

namespace ZALDENEX.Net
{
	public class MoviePackData : MoviePackDataInfo
	{
		public class ABundle
		{
			public RawArray data;
		}
		public readonly Dictionary<string, ABundle> ABundleList = new Dictionary<string, ABundle>();

		public MoviePackData()
		{
		}
		/// <summary>
		/// Unlike the base LoadFrom, these bytes are read as they are, with no zlib decompression.
		/// </summary>
		public override void LoadFrom( byte[] data )
		{
			using( BinaryReader reader = new BinaryReader( new MemoryStream( data ) ) )
			{
				Unpack( reader );
			}
		}

		public override void WriteTo( string path )
		{
			foreach( var bundle in ABundleList )
			{
				File.WriteAllBytes( GetFilePath( path, bundle.Key + FILE_EXTENSION ), bundle.Value.data );
			}
		}
		private static string GetFilePath( string dir, string fileName )
		{
			// Throws IOException for names with invalid characters or any directory part. For
			// example, ../a.mp4 fails because its file name is a.mp4.
			if( fileName.IndexOfAny( Path.GetInvalidFileNameChars() ) >= 0 || Path.GetFileName( fileName ) != fileName )
			{
				throw new IOException( "Invalid file name: " + fileName );
			}
			return dir + "/" + fileName;
		}
		public void WriteToTemp( byte[] data, string rootDir, string path )
		{
			using( BinaryReader reader = new BinaryReader( new MemoryStream( data ) ) )
			{
				ID = reader.ReadInt32();
				Version = reader.ReadInt32();
				SplitID = reader.ReadInt32();
				SplitCount = reader.ReadInt32();
				// For ID 12 and SplitID 0, the raw bytes go to path/12_0.dat.
				var localPath = ID.ToString() + "_" + SplitID.ToString() + FILE_EXTENSION_DAT;
				File.WriteAllBytes( path + "/" + localPath, data );
			}
			// The base call writes the compressed info file under rootDir, not the bundles.
			base.WriteTo( rootDir );
		}

		public override void Unpack( BinaryReader reader )
		{
			{
				this.ID = reader.ReadInt32();
				this.Version = reader.ReadInt32();
				
				// 分割情報
				this.SplitID = reader.ReadInt32();
				this.SplitCount = reader.ReadInt32();
				
				this.MovieIDList = reader.ReadString();

				string package_name = reader.ReadString();
				// 結合データを取った後に、新しい名前を付ける
				package_name = ID + "_" + SplitID;

				ABundle data = new ABundle();
				int size = reader.ReadInt32();
				data.data = reader.ReadBytes(size);
				
				// Add throws ArgumentException if this ID_SplitID key is already present.
				ABundleList.Add(package_name, data);
			}
		}

		public void Union( string path )
		{
			int wholeSize = 0;
			int splitCount = 0;
			foreach( var bundle in ABundleList )
			{
				++splitCount;
				wholeSize += bundle.Value.data.Length;
			}
			int currentLocation = 0;
			byte[] rawData = new byte[wholeSize];
			foreach( var bundle in ABundleList )
			{
				// Blocks are appended in enumeration order. Chunks of 1 MB, 1 MB and 300 KB give
				// one array of about 2.3 MB.
				bundle.Value.data.CopyTo( rawData, currentLocation );
				currentLocation += bundle.Value.data.Length;
			}
			this.ABundleList.Clear();
			ABundleList.Add( MovieIDList, new ABundle() { data = rawData } );
			WriteTo( path );
			this.ABundleList.Clear();
		}
	}
}
