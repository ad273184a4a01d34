/*
 * Keeps a list of pack info records and persists it as one zlib-compressed file, named info.dat in
 * the given directory when no container is attached. Records are looked up by ID and added at most
 * once per key. IsUpdated tracks changes, so WriteTo writes nothing when the list is unchanged.
 * SplitPackDataInfoDB keys records by ID and SplitID instead, and PackDataVersionListDB is a
 * DataFileContainer opened on a save path.
 */
using UnityEngine;
using System.IO;
using Ionic.Zlib;
using ElbeRix.Unity;
using System.Linq;
using ZALDENEX.Net;

namespace ZALDENEX {
	public class PackDataInfoDB<InfoType>
		where InfoType : IPackDataInfo, new()
	{
		private string dirPath;
		private DataFileContainer dataContainer;

		protected readonly System.Collections.Generic.List<InfoType> infoList = new System.Collections.Generic.List<InfoType>();

		public PackDataInfoDB(string _dirPath)
		{
			dirPath = _dirPath;
			// Ensures a trailing slash, so "cache/icons" becomes "cache/icons/". The path must not
			// be empty, since its last character is read directly.
			if( _dirPath[_dirPath.Length-1] != '/' ) {
				dirPath = _dirPath + "/";
			}

			IsUpdated = false;
		}

		public bool IsUpdated
		{
			get;
			protected set;
		}

		//----
		public void Clear()
		{
			infoList.Clear();

			IsUpdated = false;
		}

		public virtual InfoType Get(int id)
		{
			// Linear search; a missing ID returns the type's default, which is null for classes.
			return infoList.FirstOrDefault( i => i.ID == id );
		}
	
		public virtual void Add(InfoType info)
		{
			// A record whose ID is already present is ignored, and IsUpdated is left as it was.
			if( infoList.Any( i => i.ID == info.ID ) ) {
				return;
			}

			infoList.Add(info);

			IsUpdated = true;
		}

		public virtual void Remove(int id)
		{
			var target = Get(id);
			if( target == null ) {
				return;
			}

			infoList.Remove(target);
			IsUpdated = true;
		}

		public void ReadFrom()
		{
			// Replaces the list rather than merging into it and leaves IsUpdated false; if the
			// file is missing, the list is empty.
			Clear();

			if( !IsFileExists(FilePath) ) {
				return;
			}

			byte[] packedData = ReadAllBytes(FilePath);
			packedData = ZlibStream.UncompressBuffer(packedData);

			//-- パースして、要素を追加
			using (MemoryStream stream = new MemoryStream(packedData))
			using (BinaryReader reader = new BinaryReader(stream))
			{
				// After inflating, the layout is an int32 count followed by the records as
				// InfoType.ReadFrom reads them.
				int len = reader.ReadInt32();
				for (int i = 0; i<len; ++i)
				{
					InfoType info = new InfoType();
					info.ReadFrom(reader);
					infoList.Add(info);
				}
			}
		}

		public void WriteTo()
		{
			// Skipped unless Add or Remove changed the list since the last read, clear or write.
			if( !IsUpdated ) {
				return;
			}

			byte[] packedData = null;
			using (MemoryStream stream = new MemoryStream())
			{
				using (BinaryWriter writer = new BinaryWriter(stream))
				{
					//-- 要素の数
					writer.Write(infoList.Count);

					//-- 要素
					foreach( var info in infoList )
					{
						info.WriteTo(writer);
					}
				}

				packedData = stream.ToArray();
			}

			WriteAllBytes(FilePath, ZlibStream.CompressBuffer(packedData) );
			IsUpdated = false;
		}

		private bool IsFileExists( string path) {
			// With a container attached, reads and writes go to it, keyed by dirPath, instead of
			// to a file.
			if( dataContainer != null ) {
				return dataContainer.Exists(path);
			}
			else {
				return ZALDENEX.IO.File.Exists(path);
			}
		}
		private byte[] ReadAllBytes(string path)
		{
			if( dataContainer != null ) {
				return dataContainer.Get(path);
			}
			else {
				return ZALDENEX.IO.File.ReadAllBytes(path);
			}
		}
		private void WriteAllBytes(string path, byte[] data)
		{
			if( dataContainer != null ) {
				dataContainer.Add(path, data);
			}
			else {
				ZALDENEX.IO.File.WriteAllBytes(path, data);
			}
		}

		private string FilePath {
			get {
				if( dataContainer != null ) {
					return dirPath;
				}
				else {
					return dirPath + "info.dat";
				}
			}
		}
	}

	public class SplitPackDataInfoDB<InfoType> : PackDataInfoDB<InfoType>
		where InfoType : ISplitPackDataInfo, new()
	{

		public SplitPackDataInfoDB( string _dirPath)
			:base(_dirPath)
		{
		}

		public override InfoType Get(int id)
		{
			// Records here can share an ID across splits, so the single-key lookup and removal
			// throw; use the overloads that take splitID.
			throw new System.NotSupportedException();
		}
			
		public InfoType Get(int id, int splitID)
		{
			return infoList.FirstOrDefault(i => i.ID == id && i.SplitID == splitID );
		}

		public override void Add(InfoType info)
		{
			if( infoList.Any(i => i.ID == info.ID && i.SplitID == info.SplitID) ) {
				return;
			}

			infoList.Add(info);

			IsUpdated = true;
		}

		public override void Remove(int id)
		{
			throw new System.NotSupportedException();
		}

		public void Remove(int id, int splitID)
		{
			var target = Get(id, splitID);
			if( target == null ) {
				return;
			}

			infoList.Remove(target);
			IsUpdated = true;
		}

	}

	public class PackDataVersionListDB : DataFileContainer
	{
		public PackDataVersionListDB(string saveFilePath
		)
			: base( saveFilePath )
		{
			
		}
	}
}
