/*
 * Holds named byte arrays in a dictionary and converts them to and from one binary blob. ToBinary
 * writes an Int32 entry count followed by each entry through WriteTo. ReadFrom(byte[]) clears the
 * dictionary and reads the same layout back through ReadFrom(BinaryReader). Add, Remove and Clear
 * are virtual so subclasses can act around changes.
 */
using System.IO;
using UnityEngine;
using System.Collections.Generic;
using System.Text;


using System;





namespace ElbeRix.Unity
{
	/// <summary>
	/// バイナリコンテナクラス.
	/// </summary>
	public class BinaryContainer
	{
		///----------------------
		/// 予約フィールド
		///----------------------
		protected readonly Dictionary<string,byte[]> dataDic = new Dictionary<string, byte[]>();


		///----------------------
		/// パブリック関数
		///----------------------

		/// <summary>
		/// バイナリコンテナクラスの新しいインスタンスを初期化する.
		/// </summary>
		public BinaryContainer()
		{ }





		/**************************************************
		 * セーブに関する関数
		 **************************************************/
		/// <summary>
		/// データを全削除する.
		/// </summary>
		public virtual void Clear()
		{
			this.dataDic.Clear();
		}

		/// <summary>
		/// 指定 Key のデータが存在するか.
		/// </summary>
		/// <param name="name">Name.</param>
		public bool Exists(string name)
		{
			return this.dataDic.ContainsKey(name);
		}

		/// <summary>
		/// 指定 Key のデータを取得する.
		/// </summary>
		/// <returns>The data.</returns>
		/// <param name="name">Name.</param>
		public byte[] Get(string name)
		{
			if (!this.dataDic.ContainsKey(name))
			{
				return null;
			}
			return this.dataDic[name];
		}

		/// <summary>
		/// 指定 Key に対するデータを追加する.
		/// </summary>
		/// <param name="name">キー</param>
		/// <param name="data">書き込むデータ</param>
		public virtual bool Add(string name, byte[] data)
		{
			// Rejects null or empty names and null or zero-length data, so every entry added here
			// has at least one payload byte.
			if (string.IsNullOrEmpty(name) || (data == null) || data.Length <= 0)
			{
				throw new System.ArgumentException();
			}

			// An existing key is kept unchanged and false is returned.
			if (this.dataDic.ContainsKey(name))
			{
				return false;
			}

			this.dataDic.Add(name, data);

			return true;
		}

		/// <summary>
		/// 指定 Key のデータを削除する.
		/// </summary>
		/// <returns>削除できたか.</returns>
		/// <param name="name">Name.</param>
		public virtual bool Remove(string name)
		{
			return this.dataDic.Remove(name);
		}

		/// <summary>
		/// バイナリから内部オブジェクトへ読み込む.
		/// </summary>
		public void ReadFrom(byte[] data)
		{
			// Clearing first means a blob replaces the contents rather than merging into them.
			Clear();

			using (var ms = new MemoryStream(data))
			using (var binaryReader = new BinaryReader(ms))
			{
				int dataCount = binaryReader.ReadInt32();
				for (int i = 0; i < dataCount; ++i)
				{
					ReadFrom(binaryReader);
				}
			}
		}

		/// <summary>
		/// バイナリから内部オブジェクトへ読み込む.
		/// </summary>
		public void ReadFrom(BinaryReader reader)
		{
			// Each entry is an Int32 byte length plus the UTF-8 name bytes, then an Int32 length
			// plus the payload; for example, key "ab" with 3 data bytes takes 4+2+4+3 = 13 bytes.
			int length = reader.ReadInt32();
			string name = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(length));
			length = reader.ReadInt32();
			byte[] data = reader.ReadBytes(length);
			// Writes to the dictionary directly, not through the virtual Add, so zero-length
			// payloads are accepted and subclass change tracking does not run; a repeated name
			// throws.
			this.dataDic.Add(name, data);
		}

		/// <summary>
		/// 内部オブジェクトをバイナリへ書き込む.
		/// </summary>
		/// <returns>バイト配列.</returns>
		public byte[] ToBinary()
		{
			byte[] byteData = null;
			using (MemoryStream ms = new MemoryStream())
			using (BinaryWriter binaryWriter = new BinaryWriter(ms))
			{
				binaryWriter.Write(this.dataDic.Count);
				foreach (KeyValuePair<string,byte[]> kv in this.dataDic)
				{
					WriteTo(binaryWriter, kv.Key, kv.Value);
				}

				byteData = ms.ToArray();
			}

			return byteData;
		}

		/// <summary>
		/// バイナリに書き込む.
		/// </summary>
		/// <param name="writer">ライター.</param>
		/// <param name="name">キー.</param>
		/// <param name="data">書き込むデータ.</param>
		private static void WriteTo(BinaryWriter writer, string name, byte[] data)
		{
			byte[] nameBytes = System.Text.Encoding.UTF8.GetBytes(name);
			// The prefix is the UTF-8 byte count, not the character count, so non-ASCII names read
			// back with the right length.
			writer.Write(nameBytes.Length);
			writer.Write(nameBytes);
			writer.Write(data.Length);
			writer.Write(data);
		}
		public string Dump()
		{
			var sb = new System.Text.StringBuilder();
			sb.Append("[BinaryContainer] ダンプ情報\n");
			int i = 1;
			foreach (KeyValuePair<string,byte[]> kv in this.dataDic)
			{
				// Each line shows a 1-based index, the key padded to 30 columns and the payload
				// size in bytes.
				sb.Append(string.Format("\t{0,4} : {1,-30} {2,10} [B]\n", i, kv.Key, kv.Value.Length));
				++i;
			}
			sb.Append("[BinaryContainer]---------\n");

			return sb.ToString();
		}
	}
}
