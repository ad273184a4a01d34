/*
 * Reads a player's ammunition state after the class code: current and max counts from indices 1
 * and 2 as masked ints, and the healing time from index 3 as a ulong masked with XOR_BIT64.
 */
using System;
using MessagePack;

namespace ZALDENEX.Net
{
	public class RocMultiplayPlayerSync : IMsgPack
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
		public int NowAmmunition { get { return this._NowAmmunition ^ (int)0x7D7D7D7D; } set { this._NowAmmunition = value ^ (int)0x7D7D7D7D; } }
		private			int _NowAmmunition;
		public int MaxAmmunition { get { return this._MaxAmmunition ^ (int)0x7D7D7D7D; } set { this._MaxAmmunition = value ^ (int)0x7D7D7D7D; } }
		private			int _MaxAmmunition;
		/// <summary>
		/// Unlike the int properties, this one XORs with the 64-bit constant, so get and set must
		/// both keep using XOR_BIT64 for the value to round-trip.
		/// </summary>
		public ulong HealingAmmunitionDate { get { return this._HealingAmmunitionDate ^ XOR_BIT64; } set { this._HealingAmmunitionDate = value ^ XOR_BIT64; } }
		private			ulong _HealingAmmunitionDate;

		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32( obj[ 0 ] );
			this.NowAmmunition = Convert.ToInt32( obj[ 1 ] );
			this.MaxAmmunition = Convert.ToInt32( obj[ 2 ] );
			// A negative or non-numeric element at index 3 makes Convert.ToUInt64 throw after the
			// two counts are already stored.
			this.HealingAmmunitionDate = Convert.ToUInt64( obj[ 3 ] );
		}
	}
}
