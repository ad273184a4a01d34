/*
 * Describes one movie pack piece: the base header plus the MovieIDList string. It is saved
 * zlib-compressed in an info file named rootDir/ID_SplitID, with no extension. WriteTo packs and
 * compresses. LoadFrom reads, decompresses and unpacks. DeletePackData removes the info file and
 * the matching .mp4. Pack and Unpack go through private copies, so these file operations keep this
 * format even when a subclass overrides Pack or Unpack.
 */
using System;
using System.IO;
using Ionic.Zlib;
using UnityEngine;

using RawArray = System.Byte[];

namespace ZALDENEX.Net
{
	/// <summary>
	/// 背景パックデータ情報
	/// </summary>
	public class MoviePackDataInfo : MoviePackInfo
	{
		/// <summary> Unity4.1.5で実機動作に問題が出ないサイズが見当たらないので1MByte分割で。Unity4.2では8KBまでは何とか動いたけど… </summary>
		public const int SPLIT_SIZE = 1 * 1024 * 1024;
		public const string FILE_EXTENSION_DAT = ".dat";
		public const string FILE_EXTENSION = ".mp4";

		public MoviePackDataInfo()
		{
			// Starting empty keeps Pack from writing a null string, which BinaryWriter rejects.
			MovieIDList = string.Empty;
		}
		public string MovieIDList { get; protected set; }
		
		/// <summary>
		/// パッキング
		/// </summary>
		/// <param name="writer">バイナリライター</param>
		public override void Pack( BinaryWriter writer )
		{
			PackEx( writer );
		}
		private void PackEx( BinaryWriter writer )
		{
			base.Pack( writer );
			writer.Write( MovieIDList );
		}
		public override void Unpack( BinaryReader reader )
		{
			UnpackEx( reader );
		}
		private void UnpackEx( BinaryReader reader )
		{
			base.Unpack( reader );
			MovieIDList = reader.ReadString();
		}
		public MoviePackDataInfo LoadFrom( string rootDir, int id, int splitid )
		{
			// The call is virtual, so a subclass's LoadFrom(byte[]) decides how these bytes are
			// read.
			LoadFrom( File.ReadAllBytes( GetLocalPath( rootDir, id.ToString(), splitid.ToString() ) ) );
			return this;
		}
		public virtual void LoadFrom( byte[] data )
		{
			// The whole file is inflated in memory before parsing.
			data = ZlibStream.UncompressBuffer( data );
			using( MemoryStream stream = new MemoryStream( data ) )
			{
				using( BinaryReader reader = new BinaryReader( stream ) )
				{
					UnpackEx( reader );
				}
			}
		}
		public virtual void WriteTo( string rootDir )
		{
			using( MemoryStream stream = new MemoryStream() )
			{
				using( BinaryWriter writer = new BinaryWriter( stream ) )
				{
					PackEx( writer );
				}
				File.WriteAllBytes( GetInfoDataLocalPath( rootDir ), ZlibStream.CompressBuffer( stream.ToArray() ) );
			}
		}
		public void DeletePackData( string rootDir, string path )
		{
			File.Delete( GetFilePath( path, MovieIDList + FILE_EXTENSION ) );
			File.Delete( GetInfoDataLocalPath( rootDir ) );
		}
		private static string GetFilePath( string dir, string fileName )
		{
			if( fileName.IndexOfAny( Path.GetInvalidFileNameChars() ) >= 0 || Path.GetFileName( fileName ) != fileName )
			{
				throw new IOException( "Invalid file name: " + fileName );
			}
			return dir + "/" + fileName;
		}
		public string GetInfoDataLocalPath( string rootDir )
		{
			return GetLocalPath( rootDir, ID.ToString(), SplitID.ToString() );
		}
		/// <summary>
		/// For rootDir root, id 12 and splitid 0, this returns root/12_0.
		/// </summary>
		public static string GetLocalPath( string rootDir, string id, string splitid )
		{
			return rootDir + "/" + id + "_" + splitid;
		}
	}
}
