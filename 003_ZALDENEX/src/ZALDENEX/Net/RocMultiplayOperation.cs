/*
 * Describes one multiplayer operation: a masked class code and template id, then four arrays of
 * RocMultiplayReward from indices 2 to 5. MsgPackHelper.ParseArrayList parses the arrays one after
 * another, and they are stored without masking.
 */
using System;
using MessagePack;

namespace ZALDENEX.Net
{
	public class RocMultiplayOperation : IMsgPack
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
		public int OperationTemplateId { get { return this._OperationTemplateId ^ (int)0x7D7D7D7D; } set { this._OperationTemplateId = value ^ (int)0x7D7D7D7D; } }
		private			int _OperationTemplateId;
		public RocMultiplayReward[] LeaderRecruitReward { get; protected set; }
		public RocMultiplayReward[] LeaderClearReward { get; protected set; }
		public RocMultiplayReward[] CommonClearReward { get; protected set; }
		public RocMultiplayReward[] OnetimeClearReward { get; protected set; }

		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32( obj[ 0 ] );
			this.OperationTemplateId = Convert.ToInt32( obj[ 1 ] );
			// The four arrays are positional: leader recruit at 2, leader clear at 3, common clear
			// at 4 and one-time clear at 5. Swapping an index would mix up reward kinds without
			// any error.
			this.LeaderRecruitReward = MsgPackHelper.ParseArrayList<RocMultiplayReward>( obj[ 2 ] as object[] );
			this.LeaderClearReward = MsgPackHelper.ParseArrayList<RocMultiplayReward>( obj[ 3 ] as object[] );
			this.CommonClearReward = MsgPackHelper.ParseArrayList<RocMultiplayReward>( obj[ 4 ] as object[] );
			this.OnetimeClearReward = MsgPackHelper.ParseArrayList<RocMultiplayReward>( obj[ 5 ] as object[] );
		}
	}
}
