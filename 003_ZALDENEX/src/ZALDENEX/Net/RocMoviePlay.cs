using System;
using MessagePack;

namespace ZALDENEX.Net
{
	/// <summary>
	/// Only the class code is masked. The URL string is kept as is.
	/// </summary>
	public class RocMoviePlay : IMsgPack
	{
		/// <summary> XOR Key (1 Byte)</summary>
		protected const byte XOR_BIT8  = 125;
		/// <summary> XOR Key (2 Byte)</summary>
		protected const ushort XOR_BIT16 = 32125;
		/// <summary> XOR Key (4 Byte)</summary>
		protected const uint XOR_BIT32 = 2105376125;
		/// <summary> XOR Key (8 Byte)</summary>
		protected const ulong XOR_BIT64 = 9042521604759584125;

		public int ClassCode { get { return this._ClassCode ^ (int)0x7D7D7D7D; } set { this._ClassCode = value ^ (int)0x7D7D7D7D; } }
		private			int _ClassCode;
		public string MovieUrl { get; protected set; }

		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32( obj[ 0 ] );
			// The URL arrives as UTF-8 bytes. A null element, or one that is not a byte array,
			// makes GetString throw ArgumentNullException.
			this.MovieUrl = System.Text.Encoding.UTF8.GetString( obj[ 1 ] as byte[] );
		}
	}
}
