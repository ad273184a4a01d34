/*
 * Reads and writes model packs in two forms. ModelPackData parses a raw downloaded pack (an ID, a
 * version and a count of named byte blobs) and writes each blob as a ".dat" file.
 * ModelPackDataInfo keeps only ID, Version and ModelIDList. It stores them zlib-compressed in a
 * file named by the ID, or as a length-prefixed record in an info database through IPackDataInfo.
 * ModelPackInfo holds the ID and version that both forms share.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
	//----------------------------
	//----  モデルパックデータ  ----
	//----------------------------
	public class ModelPackData : ModelPackDataInfo
	{
		public readonly Dictionary<string, ABundle> ABundleList = new Dictionary<string, ABundle>();

		public ModelPackData() : base()
		{
		}

		/// <summary>
		/// Writes each bundle to path/name.dat. A name that resolves outside path, such as one with
		/// "..", throws ArgumentException, and any bundles already written stay on disk.
		/// </summary>
		public void WriteTo(string rootDir, string path)
		{
			foreach (var item in ABundleList) {
				string filePath = path+"/"+item.Key+FILE_EXTENSION;
				if (!IsInDirectory(path, filePath)) {
					throw new ArgumentException("Invalid bundle name: " + item.Key);
				}
				IO.File.WriteAllBytes( filePath, item.Value.data );
			}
		}

		/// <summary>
		/// Compares fully resolved paths. dir gets a trailing separator so that "models" does not
		/// also accept "models2/a.dat", and filePath must begin with it.
		/// </summary>
		private static bool IsInDirectory(string dir, string filePath)
		{
			string baseDir = System.IO.Path.GetFullPath(dir + "/");
			if (!baseDir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal)) {
				baseDir += System.IO.Path.DirectorySeparatorChar;
			}
			return System.IO.Path.GetFullPath(filePath).StartsWith(baseDir, StringComparison.Ordinal);
		}

		/// <summary>
		/// Downloaded packs are not compressed, so this override reads them directly, unlike the
		/// base version, which inflates zlib first.
		/// </summary>
		public override void LoadFrom(byte[] data)
		{
			//-- 展開
			using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
			{
				Unpack(reader);
			}
		}

		/// <summary>
		/// Layout: int32 ID, int32 Version, int32 bundle count, then for each bundle a string name,
		/// an int32 length and that many bytes. ModelIDList ends up holding the last name read, or
		/// empty when the count is zero; a repeated name makes Add throw.
		/// </summary>
		public override void Unpack(BinaryReader reader)
		{
			//-- 本体
			ID = reader.ReadInt32();
			Version = reader.ReadInt32();

			//-- ABundleデータ
			int abNum = reader.ReadInt32();
			ModelIDList = string.Empty;
			ABundleList.Clear();
			for (int i = 0; i < abNum; ++i)
			{
				var name = reader.ReadString();
				var ab = new ABundle();
				ab.data = reader.ReadBytes( reader.ReadInt32() );
				ModelIDList = name;
				ABundleList.Add(name, ab);
			}
		}

		public class ABundle {
			public byte[] data;
		}
	}

	public class ModelPackDataInfo : ModelPackInfo , IPackDataInfo
	{
		public const string FILE_EXTENSION = ".dat";

		public ModelPackDataInfo()
		{
			ModelIDList = string.Empty;
		}

		//-- 取得
		public string ModelIDList
		{
			get;
			protected set;
		}

		//------------------------------
		//--- データのパック
		//------------------------------
		public override void Pack(BinaryWriter writer)
		{
			PackEx(writer);
		}
		/// <summary>
		/// Pack and Unpack delegate to these private methods so the info layout (ID, Version,
		/// ModelIDList) stays fixed even where a subclass overrides Unpack.
		/// </summary>
		private void  PackEx(BinaryWriter writer)
		{
			base.Pack(writer);

			//-- ModelIDList
			writer.Write(ModelIDList);
		}

		//------------------------------
		//--- アンパック
		//------------------------------
		public override void Unpack(BinaryReader reader)
		{
			UnpackEx(reader);
		}
		private void UnpackEx(BinaryReader reader)
		{
			base.Unpack(reader);

			//-- ModelIDList
			ModelIDList = reader.ReadString();
		}

		/// <summary>
		/// Reads rootDir/id and parses it through the virtual LoadFrom, so the object's actual type
		/// decides the layout.
		/// </summary>
		public ModelPackDataInfo  LoadFrom(string rootDir, int id)
		{
			LoadFrom(ZALDENEX.IO.File.ReadAllBytes(GetLocalPath(rootDir, id.ToString())) );
			return this;
		}	
		/// <summary>
		/// Info files are zlib-compressed, as WriteTo(string) writes them.
		/// </summary>
		public virtual void LoadFrom(byte[] data)
		{
			data = ZlibStream.UncompressBuffer(data);

			//-- 展開
			using (MemoryStream srcStream = new MemoryStream(data))
			{
				using (BinaryReader reader = new BinaryReader(srcStream))
				{
					UnpackEx(reader);
				}
			}
		}

		public void WriteTo(string rootDir)
		{
			//-- 中身をメモリ上に出力
			using (MemoryStream srcStream = new MemoryStream())
			{
				using (BinaryWriter writer = new BinaryWriter(srcStream))
				{
					PackEx(writer);
				}


				// The file is named by the ID alone, with no extension, so ID 12 under "info" is
				// "info/12".
				ZALDENEX.IO.File.WriteAllBytes( GetInfoDataLocalPath(rootDir), ZlibStream.CompressBuffer(srcStream.ToArray()) );
			}
		}

		/// <summary>
		/// Deletes the model file named by ModelIDList, but only if it resolves inside path, and
		/// then this pack's info file.
		/// </summary>
		public void DeletePackData(string rootDir, string path)
		{
			//--- モデルの削除
			string fileName = "/" + ModelIDList + FILE_EXTENSION;
			if (IsInDirectory(path, path + fileName)) {
				ZALDENEX.IO.File.Delete( path + fileName );
			}

			//-- インフォを削除
			ZALDENEX.IO.File.Delete( GetInfoDataLocalPath(rootDir) );
		}

		private static bool IsInDirectory(string dir, string filePath)
		{
			string baseDir = System.IO.Path.GetFullPath(dir + "/");
			if (!baseDir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal)) {
				baseDir += System.IO.Path.DirectorySeparatorChar;
			}
			return System.IO.Path.GetFullPath(filePath).StartsWith(baseDir, StringComparison.Ordinal);
		}

		public string GetInfoDataLocalPath( string rootDir )
		{
			return GetLocalPath( rootDir, ID.ToString() );
		}

		public static string GetLocalPath( string rootDir, string id)
		{
			return rootDir+"/"+id;
		}

				//--- IPackDataInfo

		public void ReadFrom(BinaryReader stream)
		{
			// The whole length-prefixed block is consumed, so the outer stream lands on the next
			// record even if unpacking reads fewer bytes.
			var length = stream.ReadInt32();
			var data   = stream.ReadBytes( length );

			using (MemoryStream srcStream = new MemoryStream(data))
			{
				using (BinaryReader reader = new BinaryReader(srcStream))
				{
					UnpackEx(reader);
				}
			}
		}

		/// <summary>
		/// Writes the uncompressed info as an int32 length followed by the bytes, the form ReadFrom
		/// expects.
		/// </summary>
		public void WriteTo(BinaryWriter stream)
		{
			using (MemoryStream srcStream = new MemoryStream())
			{
				using (BinaryWriter writer = new BinaryWriter(srcStream))
				{
					PackEx(writer);
				}

				var pack = srcStream.ToArray();
				stream.Write( pack.Length );
				stream.Write( pack );
			}
		}

		/// <summary>
		/// Explicit implementation so the info database can read the ID through the interface.
		/// </summary>
		int IPackDataInfo.ID
		{
			get { return ID; }
		}
	}

	//----------------------------
	//----  モデルパックデータ  ----
	//----------------------------
	public class ModelPackInfo
	{
		//-- コンストラクタ
		public ModelPackInfo(int id, int version)
		{
			ID      = id;
			Version = version;
		}
		public ModelPackInfo() : base()
		{
		}

		//-- 取得
		public int ID
		{
			get;
			protected set;
		}
		public int Version
		{
			get;
			protected set;
		}

		//------------------------------
		//--- データのパック
		//------------------------------
		public virtual void Pack(BinaryWriter writer)
		{
			//-- 本体
			writer.Write(ID);
			writer.Write(Version);
		}

		//------------------------------
		//--- アンパック
		//------------------------------
		public virtual void Unpack(BinaryReader reader)
		{
			//-- 本体
			ID      = reader.ReadInt32();
			Version = reader.ReadInt32();
		}

		//------------------
		//----  ダンプ  ----
		//------------------
		public void Dump()
		{
			string log = string.Empty;
			log += "ID      : "+ID+"\n";
			log += "Version : "+Version+"\n";

			Debug.Log(log);
		}
	}
}
