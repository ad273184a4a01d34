/*
 * Holds the collection card list reply. Parse reads four slots, building the card array from slot
 * 1 and the bonus present array from slot 3 via MsgPackHelper.ParseArrayList. ClassCode and the
 * BonusIssued flag come from slots 0 and 2 and are XOR-masked.
 */
using System;


namespace ZALDENEX.Net
{
	/// <summary>
	/// コレクションカードリスト
	/// </summary>
	public class RocCollectionCardlist : IMsgPack
	{
		#region 変数宣言
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint XOR_BIT32 = 2105376125;
		protected const ulong XOR_BIT64 = 9042521604759584125;
		
		/// <summary>
		/// クラスコード
		/// </summary>
		private Int32 _ClassCode;
		/// <summary>
		/// ボーナス発生フラグ
		/// </summary>
		private Int32 _BonusIssued;
		
		#endregion //変数宣言


		#region プロパティ
		
		/// <summary>
		/// クラスコード
		/// </summary>
		public Int32 ClassCode
		{
			get { return (Int32)(_ClassCode ^ XOR_BIT32); }
			set { _ClassCode = (Int32)value ^ (Int32)XOR_BIT32; }
		}
		/// <summary>
		/// カードリスト
		/// </summary>
		public RocCollectionCard[] CardList { get; protected set; }
		/// <summary>
		/// ボーナス発生フラグ
		/// </summary>
		public Int32 BonusIssued
		{
			get { return (Int32)(_BonusIssued ^ XOR_BIT32); }
			set { _BonusIssued = (Int32)value ^ (Int32)XOR_BIT32; }
		}
		/// <summary>
		/// ボーナスアイテムリスト
		/// </summary>
		public RocPresentInfo[] PresentInfoList { get; protected set; }
		
		#endregion //プロパティ



		#region メソッド
		
		/// <summary>
		/// パース
		/// </summary>
		public void Parse(object[] obj)
		{
			ClassCode = Convert.ToInt32(obj[0]);
			// The nested arrays interleave with scalars, so the slot order 0 to 3 must match the
			// sender exactly.
			CardList = MsgPackHelper.ParseArrayList<RocCollectionCard>(obj[1] as object[]);
			// BonusIssued is an Int32 taken as sent, and PresentInfoList is parsed from slot 3
			// regardless of its value.
			BonusIssued = Convert.ToInt32(obj[2]);
			PresentInfoList = MsgPackHelper.ParseArrayList<RocPresentInfo>(obj[3] as object[]);
		}
		
		#endregion //メソッド
	}
}
