using System.IO;
using UnityEngine;
using System.Collections.Generic;
using Ionic.Zlib;


namespace ElbeRix.Unity
{
	/// <summary>
	/// データファイルコンテナクラス.
	/// </summary>
	public class DataFileContainer : BinaryContainer
	{
		///----------------------
		/// 予約フィールド
		///----------------------
		private readonly string FilePath;


		/// <summary>
		/// Gets a value indicating whether this <see cref="ElbeRix.Unity.DataFileContainer"/> is updated.
		/// </summary>
		/// <value><c>true</c> if is updated; otherwise, <c>false</c>.</value>
		public bool IsUpdated{ get; protected set; }


		///----------------------
		/// パブリック関数
		///----------------------
		/// <summary>
		/// バイナリコンテナクラスの新しいインスタンスを初期化する.
		/// </summary>
		/// <param name="saveFilePath">Save file path.</param>
		public DataFileContainer(string saveFilePath)
		{
			IsUpdated = false;
			FilePath = saveFilePath;
		}

		/// <summary>
		/// データを全削除する.
		/// </summary>
		public override void Clear()
		{
			base.Clear();
			// Clearing resets the dirty flag, so a clear followed by WriteTo leaves the file on
			// disk untouched.
			IsUpdated = false;
		}

		/// <summary>
		/// 指定したキーのデータを非圧縮で格納
		/// </summary>
		/// <param name="name">キー</param>
		/// <param name="data">書き込むデータ</param>
		public override bool Add(string name, byte[] data)
		{
			bool res = false;
			// Unlike the base class, an existing key is overwritten and counts as a change.
			if (Exists(name))
			{
				// This branch skips the base argument checks, so null or empty data can replace an
				// existing entry.
				this.dataDic[name] = data;
				res = true;
			}
			else
			{
				res = base.Add(name, data);
			}

			if (res)
			{
				IsUpdated = true;
			}

			return res;
		}

		/// <summary>
		/// 指定したキーのデータを削除
		/// </summary>
		/// <param name="name">キー</param>
		public override bool Remove(string name)
		{
			bool res = base.Remove(name);
			if (res)
			{
				IsUpdated = true;
			}

			return res;
		}







		/// <summary>
		/// ファイルから読み込む.
		/// </summary>
		public void ReadFrom()
		{
			// A missing file leaves the container empty and not updated.
			Clear();

			if (!ZALDENEX.IO.File.Exists(FilePath))
			{
				return;
			}

			byte[] data = ZALDENEX.IO.File.ReadAllBytes(FilePath);
			// The file holds the ToBinary layout wrapped in a zlib stream.
			ReadFrom(ZlibStream.UncompressBuffer(data));
		}

		/// <summary>
		/// ファイルへ書き出す.
		/// 更新がない場合は行わない.
		/// </summary>
		public void WriteTo()
		{
			// Skips disk I/O when nothing was added, replaced or removed since the last load or
			// write.
			if (!IsUpdated)
			{
				return;
			}

			ZALDENEX.IO.File.WriteAllBytes(FilePath, ZlibStream.CompressBuffer(ToBinary()));

			// Cleared only after the write returns; if writing throws, the data stays marked as
			// changed.
			IsUpdated = false;
		}
	}
}
