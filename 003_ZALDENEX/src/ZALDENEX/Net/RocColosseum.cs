/*
 * Holds one colosseum record read from a positional object array. Parse reads thirteen slots in a
 * fixed order and writes each one through its property. LeagueList is built from slot 3 by
 * MsgPackHelper.ParseArrayList. Every scalar property keeps its value in a private field XOR-ed
 * with a repeated 0x7d mask: the setter applies the mask and the getter removes it, so callers
 * only see plain values.
 */
using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// 闘技場対戦データ
	/// </summary>
	public class RocColosseum : IMsgPack
	{
		/// <summary>
		/// XOR is its own inverse, so the setter's and getter's XOR with the same constant cancel
		/// out. For example, 5 is stored as 0x7d7d7d78 and read back as 5.
		/// </summary>
		protected const byte XOR_BIT8 = 0x7d;
		protected const ushort XOR_BIT16 = 0x7d7d;
		protected const uint XOR_BIT32 = 0x7d7d7d7d;
		protected const ulong XOR_BIT64 = 0x7d7d7d7d7d7d7d7d;

		/// <summary>ClassCode</summary>
		private int _ClassCode;
		/// <summary>闘技場テンプレートID</summary>
		private int _ColosseumTemplateId;
		/// <summary>次に戦える日時</summary>
		private ulong _LeastDatetime;
		/// <summary>リーグ情報一覧</summary>
		public global::ZALDENEX.Net.RocColosseumLeague[] LeagueList { get; protected set; }
		/// <summary>状態VALUE:Const.ColosseumState</summary>
		private int _State;
		/// <summary>開催開始日時</summary>
		private ulong _StartDatetime;
		/// <summary>開催終了日時</summary>
		private ulong _EndDatetime;
		/// <summary>途中開始日時</summary>
		private ulong _InterimStartDatetime;
		/// <summary>途中終了日時</summary>
		private ulong _InterimEndDatetime;
		/// <summary>名前変更後の2回目の開始日時</summary>
		private ulong _SecondStartDatetime;
		/// <summary>名前変更後の2回目の終了日時</summary>
		private ulong _SecondEndDatetime;
		/// <summary>過去を含めた勝利数(NPC)</summary>
		private int _TotalWinCount;
		/// <summary>過去を含めた敗北数(NPC)</summary>
		private int _TotalLoseCount;

		/// <summary>
		/// A new instance has zero in every backing field, so each int property reads 2105376125
		/// (0x7d7d7d7d) and each ulong property reads 0x7d7d7d7d7d7d7d7d until it is set or Parse
		/// runs. LeagueList stays null until then.
		/// </summary>
		public RocColosseum()
		{
		}

		/// <summary>
		/// Casting XOR_BIT32 to int keeps 0x7d7d7d7d because its top bit is clear, so negative
		/// values round-trip too: -1 is stored as 0x82828282 and read back as -1.
		/// </summary>
		public int ClassCode
		{
			get { return this._ClassCode ^ (int)XOR_BIT32; }
			set { this._ClassCode = value ^ (int)XOR_BIT32; }
		}

		public int ColosseumTemplateId
		{
			get { return this._ColosseumTemplateId ^ (int)XOR_BIT32; }
			set { this._ColosseumTemplateId = value ^ (int)XOR_BIT32; }
		}

		/// <summary>
		/// The 64-bit mask has no zero byte, so every byte of the stored field differs from the
		/// plain value.
		/// </summary>
		public ulong LeastDatetime
		{
			get { return this._LeastDatetime ^ XOR_BIT64; }
			set { this._LeastDatetime = value ^ XOR_BIT64; }
		}
		public int State
		{
			get { return this._State ^ (int)XOR_BIT32; }
			set { this._State = value ^ (int)XOR_BIT32; }
		}

		public ulong StartDatetime
		{
			get { return this._StartDatetime ^ XOR_BIT64; }
			set { this._StartDatetime = value ^ XOR_BIT64; }
		}

		public ulong EndDatetime
		{
			get { return this._EndDatetime ^ XOR_BIT64; }
			set { this._EndDatetime = value ^ XOR_BIT64; }
		}

		public ulong InterimStartDatetime
		{
			get { return this._InterimStartDatetime ^ XOR_BIT64; }
			set { this._InterimStartDatetime = value ^ XOR_BIT64; }
		}

		public ulong InterimEndDatetime
		{
			get { return this._InterimEndDatetime ^ XOR_BIT64; }
			set { this._InterimEndDatetime = value ^ XOR_BIT64; }
		}

		public ulong SecondStartDatetime
		{
			get { return this._SecondStartDatetime ^ XOR_BIT64; }
			set { this._SecondStartDatetime = value ^ XOR_BIT64; }
		}

		public ulong SecondEndDatetime
		{
			get { return this._SecondEndDatetime ^ XOR_BIT64; }
			set { this._SecondEndDatetime = value ^ XOR_BIT64; }
		}

		public int TotalWinCount
		{
			get { return this._TotalWinCount ^ (int)XOR_BIT32; }
			set { this._TotalWinCount = value ^ (int)XOR_BIT32; }
		}

		public int TotalLoseCount
		{
			get { return this._TotalLoseCount ^ (int)XOR_BIT32; }
			set { this._TotalLoseCount = value ^ (int)XOR_BIT32; }
		}
		/// <summary>
		/// パース処理
		/// </summary>
		public void Parse(object[] obj)
		{
			this.ClassCode = System.Convert.ToInt32(obj[0]);
			this.ColosseumTemplateId = System.Convert.ToInt32(obj[1]);
			this.LeastDatetime = System.Convert.ToUInt64(obj[2]);
			// The as-cast yields null when slot 3 is not an object array. What ParseArrayList
			// returns in that case is up to that helper.
			this.LeagueList = MsgPackHelper.ParseArrayList<global::ZALDENEX.Net.RocColosseumLeague>(obj[3] as object[]);
			this.State = System.Convert.ToInt32(obj[4]);
			this.StartDatetime = System.Convert.ToUInt64(obj[5]);
			this.EndDatetime = System.Convert.ToUInt64(obj[6]);
			this.InterimStartDatetime = System.Convert.ToUInt64(obj[7]);
			this.InterimEndDatetime = System.Convert.ToUInt64(obj[8]);
			this.SecondStartDatetime = System.Convert.ToUInt64(obj[9]);
			this.SecondEndDatetime = System.Convert.ToUInt64(obj[10]);
			this.TotalWinCount = System.Convert.ToInt32(obj[11]);
			this.TotalLoseCount = System.Convert.ToInt32(obj[12]);
		}
	}
}
