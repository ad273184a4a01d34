/*
 * Reads and writes silhouette icon packs in two mirrored forms. SilhouetteIconPackData parses a
 * raw downloaded pack (an ID, a version and named image blobs), writes each blob as a ".dat" file
 * and records every name in ImgIDList. SilhouetteIconPackDataInfo keeps ID, Version and ImgIDList,
 * saved zlib-compressed under its ID or as a length-prefixed database record, and can delete the
 * images it lists. SilhouetteIconPackInfo holds the ID and version that both share.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Ionic.Zlib;
using UnityEngine;

namespace ZALDENEX.Net
{
	//----------------------------
	//----  シルエットアイコンパックデータ  ----
	//----------------------------
	public class SilhouetteIconPackDataInfo : SilhouetteIconPackInfo , IPackDataInfo
	{
		public const string FILE_EXTENSION = ".dat";

		public SilhouetteIconPackDataInfo()
		{
			// Starts as an empty array so Pack and DeletePackData work before any load.
			ImgIDList = new string[0];
		}

		//-- 取得
		public string[] ImgIDList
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
		/// Info layout: ID, Version, an int32 image count, then one string per image. It is private
		/// and non-virtual so the derived raw-pack Unpack cannot change it.
		/// </summary>
		private void  PackEx(BinaryWriter writer)
		{
			base.Pack(writer);

			//-- ImgIDList
			writer.Write(ImgIDList.Length);
			for (int i = 0; i < ImgIDList.Length; ++i) {
				writer.Write(ImgIDList[i]);				
			}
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

			//-- ImgIDList
			ImgIDList = new string[reader.ReadInt32()];
			for (int i = 0; i < ImgIDList.Length; ++i) {
				ImgIDList[i] = reader.ReadString();
			}
		}

		/// <summary>
		/// Goes through the private LoadFromEx, so it always inflates and reads the info layout,
		/// even on a SilhouetteIconPackData.
		/// </summary>
		public SilhouetteIconPackDataInfo  LoadFrom(string rootDir, int id)
		{
			LoadFromEx(ZALDENEX.IO.File.ReadAllBytes(GetLocalPath(rootDir, id.ToString())) );
			return this;
		}	
		/// <summary>
		/// SilhouetteIconPackData overrides this to read an uncompressed raw pack instead.
		/// </summary>
		public virtual void LoadFrom(byte[] data)
		{
			LoadFromEx(data);
		}
		private void LoadFromEx(byte[] data)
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


				ZALDENEX.IO.File.WriteAllBytes( GetInfoDataLocalPath(rootDir), ZlibStream.CompressBuffer(srcStream.ToArray()) );
			}
		}

		public void DeletePackData(string rootDir, string path)
		{
			//--- 画像の削除
			string fileName;
			// Each listed image at path/id.dat is deleted only if it resolves inside path; the
			// info file is deleted last.
			foreach( var imgID in ImgIDList ) {
				fileName = "/" + imgID + FILE_EXTENSION;
				if (IsInDirectory(path, path + fileName)) {
					ZALDENEX.IO.File.Delete( path + fileName );
				}
			}

			//-- インフォを削除
			ZALDENEX.IO.File.Delete( GetInfoDataLocalPath(rootDir) );
		}

		private static bool IsInDirectory(string dir, string filePath)
		{
			// The trailing separator makes "img" accept "img/a.dat" but reject "img2/a.dat".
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
			// The int32 prefix tells how many bytes belong to this record; all of them are read
			// before parsing, which keeps the outer reader aligned.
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
		/// Packs into a scratch stream first, because the length has to be written before the
		/// bytes.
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

		int IPackDataInfo.ID
		{
			get { return ID; }
		}
	}



//----------------------------
	//----  シルエットアイコンパックデータ  ----
	//----------------------------
	public class SilhouetteIconPackData : SilhouetteIconPackDataInfo
	{
		public readonly Dictionary<string, ABundle> ABundleList = new Dictionary<string, ABundle>();

		public SilhouetteIconPackData() : base()
		{
		}

		/// <summary>
		/// Writes every image blob to path/name.dat. It throws ArgumentException on the first name
		/// that resolves outside path, and files already written stay.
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

		private static bool IsInDirectory(string dir, string filePath)
		{
			string baseDir = System.IO.Path.GetFullPath(dir + "/");
			if (!baseDir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal)) {
				baseDir += System.IO.Path.DirectorySeparatorChar;
			}
			return System.IO.Path.GetFullPath(filePath).StartsWith(baseDir, StringComparison.Ordinal);
		}
		/// <summary>
		/// Downloaded packs arrive uncompressed and go straight to Unpack.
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
		/// Raw layout: ID, Version, an int32 count, then for each image a string name, an int32
		/// length and the bytes. ImgIDList receives every name in order, so DeletePackData can
		/// remove the files later; a repeated name makes the dictionary Add throw.
		/// </summary>
		public override void Unpack(BinaryReader reader)
		{
			//-- 本体
			ID      = reader.ReadInt32();
			Version = reader.ReadInt32();

			//-- ABundleデータ
			int abNum = reader.ReadInt32();
			ImgIDList = new string[abNum];
			ABundleList.Clear();
			for (int i = 0; i < abNum; ++i)
			{
				string name = reader.ReadString();
				var ab = new ABundle();
				ab.data = reader.ReadBytes( reader.ReadInt32() );
				ImgIDList[i] = name;
				ABundleList.Add(name, ab);
			}
		}

		public class ABundle {
			public byte[] data;
		}
	}

	//----------------------------
	//----  SilhouetteIconパックデータ  ----
	//----------------------------
	public class SilhouetteIconPackInfo
	{
		//-- コンストラクタ
		public SilhouetteIconPackInfo(int id, int version)
		{
			ID      = id;
			Version = version;
		}
		public SilhouetteIconPackInfo() : base()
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
