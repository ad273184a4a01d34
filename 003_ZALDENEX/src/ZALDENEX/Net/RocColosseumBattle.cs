/*
 * Holds one colosseum battle result read from a positional object array. Parse reads fifteen slots
 * in order, converting scalars to int or ulong and turning slots 10 to 12 into rival card and
 * present entries through MsgPackHelper.ParseArrayList. Each scalar lives in a private field
 * XOR-ed with a repeated 0x7d mask; the property setter applies the mask and the getter removes
 * it. The order of Parse's statements therefore has to match the layout of the incoming array slot
 * for slot.
 */
using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// 闘技場戦闘結果
	/// </summary>
	public class RocColosseumBattle : IMsgPack
	{
		/// <summary>
		/// These are the same masks as in RocColosseum. The int fields use the 32-bit mask and
		/// LeastChain uses the 64-bit one. For example, Win = 3 is kept as 0x7d7d7d7e.
		/// </summary>
		protected const byte XOR_BIT8 = 0x7d;
		protected const ushort XOR_BIT16 = 0x7d7d;
		protected const uint XOR_BIT32 = 0x7d7d7d7d;
		protected const ulong XOR_BIT64 = 0x7d7d7d7d7d7d7d7d;

		/// <summary>ClassCode</summary>
		private int _ClassCode;
		/// <summary>勝敗数</summary>
		private int _Win;
		/// <summary>連敗数</summary>
		private int _Lose;
		/// <summary>連勝数</summary>
		private int _Chain;
		/// <summary>連敗数</summary>
		private int _Least;
		/// <summary>アリーナイベント勝敗数</summary>
		private int _EventWin;
		/// <summary>アリーナイベント連敗数</summary>
		private int _EventLose;
		/// <summary>アリーナイベント連勝数</summary>
		private int _EventChain;
		/// <summary>連敗可能日時</summary>
		private ulong _LeastChain;
		/// <summary>戦闘結果 VALUE:TemplateConst.Arena.Battle.Result</summary>
		private int _Result;
		/// <summary>ライバルアリーナカード情報</summary>
		public RocColosseumRivalCard[] RivalCardList { get; protected set; }
		/// <summary>報酬一覧</summary>
		public global::ZALDENEX.Net.RocPresentInfo[] RewardList { get; protected set; }
		/// <summary>NPC専用の報酬リスト</summary>
		public global::ZALDENEX.Net.RocPresentInfo[] NpcRewardList { get; protected set; }
		/// <summary>過去を含めた勝利数</summary>
		private int _TotalWinCount;
		/// <summary>過去を含めた敗北数</summary>
		private int _TotalLoseCount;

		/// <summary>
		/// After construction, every int property reads 2105376125 and LeastChain reads
		/// 0x7d7d7d7d7d7d7d7d, because the zeroed fields get unmasked. The three list properties
		/// are null until Parse or a setter fills them.
		/// </summary>
		public RocColosseumBattle()
		{
		}

		public int ClassCode
		{
			get { return this._ClassCode ^ (int)XOR_BIT32; }
			set { this._ClassCode = value ^ (int)XOR_BIT32; }
		}

		public int Win
		{
			get { return this._Win ^ (int)XOR_BIT32; }
			set { this._Win = value ^ (int)XOR_BIT32; }
		}

		public int Lose
		{
			get { return this._Lose ^ (int)XOR_BIT32; }
			set { this._Lose = value ^ (int)XOR_BIT32; }
		}

		public int Chain
		{
			get { return this._Chain ^ (int)XOR_BIT32; }
			set { this._Chain = value ^ (int)XOR_BIT32; }
		}

		public int Least
		{
			get { return this._Least ^ (int)XOR_BIT32; }
			set { this._Least = value ^ (int)XOR_BIT32; }
		}

		public int EventWin
		{
			get { return this._EventWin ^ (int)XOR_BIT32; }
			set { this._EventWin = value ^ (int)XOR_BIT32; }
		}

		public int EventLose
		{
			get { return this._EventLose ^ (int)XOR_BIT32; }
			set { this._EventLose = value ^ (int)XOR_BIT32; }
		}

		public int EventChain
		{
			get { return this._EventChain ^ (int)XOR_BIT32; }
			set { this._EventChain = value ^ (int)XOR_BIT32; }
		}

		/// <summary>
		/// The field is a ulong, so the 64-bit mask is applied without a cast. Setting 0 stores
		/// 0x7d7d7d7d7d7d7d7d, and reading that back gives 0.
		/// </summary>
		public ulong LeastChain
		{
			get { return this._LeastChain ^ XOR_BIT64; }
			set { this._LeastChain = value ^ XOR_BIT64; }
		}
		public int Result
		{
			get { return this._Result ^ (int)XOR_BIT32; }
			set { this._Result = value ^ (int)XOR_BIT32; }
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
			this.Win = System.Convert.ToInt32(obj[1]);
			this.Lose = System.Convert.ToInt32(obj[2]);
			this.Chain = System.Convert.ToInt32(obj[3]);
			this.Least = System.Convert.ToInt32(obj[4]);
			this.EventWin = System.Convert.ToInt32(obj[5]);
			this.EventLose = System.Convert.ToInt32(obj[6]);
			this.EventChain = System.Convert.ToInt32(obj[7]);
			this.LeastChain = System.Convert.ToUInt64(obj[8]);
			this.Result = System.Convert.ToInt32(obj[9]);
			// A slot that is not an object array reaches ParseArrayList as null. RewardList and
			// NpcRewardList share an element type, so only their slot numbers (11 and 12) keep
			// them apart.
			this.RivalCardList = MsgPackHelper.ParseArrayList<global::ZALDENEX.Net.RocColosseumRivalCard>(obj[10] as object[]);
			this.RewardList = MsgPackHelper.ParseArrayList<global::ZALDENEX.Net.RocPresentInfo>(obj[11] as object[]);
			this.NpcRewardList = MsgPackHelper.ParseArrayList<global::ZALDENEX.Net.RocPresentInfo>(obj[12] as object[]);
			// The totals come after the three lists in the array, so they sit at slots 13 and 14.
			this.TotalWinCount = System.Convert.ToInt32(obj[13]);
			this.TotalLoseCount = System.Convert.ToInt32(obj[14]);
		}
	}
}
