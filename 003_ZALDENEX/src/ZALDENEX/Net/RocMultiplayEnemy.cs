/*
 * Reads one enemy entry of four masked integers, the class code, enemy index, enemy id and
 * DropRewardFlg, from indices 0 to 3.
 */
using System;
using MessagePack;

namespace ZALDENEX.Net
{
	public class RocMultiplayEnemy : IMsgPack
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
		public int EnemyIndex { get { return this._EnemyIndex ^ (int)0x7D7D7D7D; } set { this._EnemyIndex = value ^ (int)0x7D7D7D7D; } }
		private			int _EnemyIndex;
		public int EnemyId { get { return this._EnemyId ^ (int)0x7D7D7D7D; } set { this._EnemyId = value ^ (int)0x7D7D7D7D; } }
		private			int _EnemyId;
		/// <summary>
		/// DropRewardFlg is an int read as given, so any nonzero value arrives unchanged, not only
		/// 1, and callers decide how to treat it.
		/// </summary>
		public int DropRewardFlg { get { return this._DropRewardFlg ^ (int)0x7D7D7D7D; } set { this._DropRewardFlg = value ^ (int)0x7D7D7D7D; } }
		private			int _DropRewardFlg;

		/// <summary>
		/// Needs at least four elements; each value is masked with 0x7D7D7D7D as its property
		/// setter runs.
		/// </summary>
		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32( obj[ 0 ] );
			this.EnemyIndex = Convert.ToInt32( obj[ 1 ] );
			this.EnemyId = Convert.ToInt32( obj[ 2 ] );
			this.DropRewardFlg = Convert.ToInt32( obj[ 3 ] );
		}
	}
}
