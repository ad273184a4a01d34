/*
 * Carries colosseum session results decoded from a six-element object array: Parse fills five
 * masked integers and a RocColosseumPoint list, and every integer getter XORs its field with
 * XOR_BIT32 to undo the mask applied by its setter.
 */
using System;

namespace ZALDENEX.Net
{
	public class RocColosseumSession : IMsgPack
	{
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint XOR_BIT32 = 2105376125;
		protected const ulong XOR_BIT64 = 9042521604759584125;
		
		/// <summary>
		/// Every field starts at 0, so before Parse each getter returns 2105376125 rather than 0.
		/// </summary>
		private int _ClassCode;
		private int _ChainRate;
		private int _GainPoint;
		private int _TotalGainPoint;
		private int _Rank;

		public RocColosseumSession()
		{
		}

		public int ClassCode
		{
			get
			{
                return this._ClassCode ^ (int)XOR_BIT32;
			}
			
			set
            {
                this._ClassCode = value ^ (int)XOR_BIT32;
			}
		}

		public int ChainRate
		{
			get
			{
                return this._ChainRate ^ (int)XOR_BIT32;
			}
			
			set
            {
                this._ChainRate = value ^ (int)XOR_BIT32;
			}
		}

		public int GainPoint
		{
			get
			{
                return this._GainPoint ^ (int)XOR_BIT32;
			}
			
			set
            {
                this._GainPoint = value ^ (int)XOR_BIT32;
			}
		}

		public int TotalGainPoint
		{
			get
			{
                return this._TotalGainPoint ^ (int)XOR_BIT32;
			}
			
			set
            {
                this._TotalGainPoint = value ^ (int)XOR_BIT32;
			}
		}

		public RocColosseumPoint[] PointList { get; protected set; }
		
		public int Rank
		{
			get
			{
                return this._Rank ^ (int)XOR_BIT32;
			}
			
			set
            {
                this._Rank = value ^ (int)XOR_BIT32;
			}
		}

        /// <summary>
        /// Convert.ToInt32 returns 0 for a null element and throws OverflowException outside the
        /// int range. A shorter array throws IndexOutOfRangeException at the first missing index,
        /// leaving the properties assigned before it already set.
        /// </summary>
        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            ChainRate = System.Convert.ToInt32(obj[1]);
            GainPoint = System.Convert.ToInt32(obj[2]);
            TotalGainPoint = System.Convert.ToInt32(obj[3]);
            PointList = MsgPackHelper.ParseArrayList<RocColosseumPoint>(obj[4] as object[]);
            Rank = System.Convert.ToInt32(obj[5]);
        }
    }
}
