/*
 * Holds one page of colosseum ranking data decoded from a positional object array: Parse reads
 * five integers and a nested list by fixed index and assigns them through the properties. Each
 * integer property keeps its value in a private field XORed with XOR_BIT32 and XORs again on read,
 * so a getter returns exactly what its setter received.
 */
using System;

namespace ZALDENEX.Net
{
	public class RocColosseumRankingList : IMsgPack
	{
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint XOR_BIT32 = 2105376125;
		protected const ulong XOR_BIT64 = 9042521604759584125;
		
		/// <summary>
		/// Fields hold the masked form, so read them only through the properties; a new instance
		/// has them at 0, so ClassCode reads 0 ^ 2105376125 = 2105376125 until Parse or a setter
		/// runs.
		/// </summary>
		private int _ClassCode;
		private int _LeagueIndex;
		private int _PageIndex;
		private int _PageMax;
		private int _PlayerRank;

		public RocColosseumRankingList()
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

		public int LeagueIndex
		{
			get
			{
                return this._LeagueIndex ^ (int)XOR_BIT32;
			}
			
			set
            {
                this._LeagueIndex = value ^ (int)XOR_BIT32;
			}
		}

		public int PageIndex
		{
			get
			{
                return this._PageIndex ^ (int)XOR_BIT32;
			}
			
			set
            {
                this._PageIndex = value ^ (int)XOR_BIT32;
			}
		}

		public int PageMax
		{
			get
			{
                return this._PageMax ^ (int)XOR_BIT32;
			}
			
			set
            {
                this._PageMax = value ^ (int)XOR_BIT32;
			}
		}

		public int PlayerRank
		{
			get
			{
                return this._PlayerRank ^ (int)XOR_BIT32;
			}
			
			set
            {
                this._PlayerRank = value ^ (int)XOR_BIT32;
			}
		}

		public RocColosseumRanking[] RankingList { get; protected set; }

        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            LeagueIndex = System.Convert.ToInt32(obj[1]);
            PageIndex = System.Convert.ToInt32(obj[2]);
            PageMax = System.Convert.ToInt32(obj[3]);
            PlayerRank = System.Convert.ToInt32(obj[4]);
            // If element 5 is not an object[], the as cast passes null to
            // MsgPackHelper.ParseArrayList instead of throwing here.
            RankingList = MsgPackHelper.ParseArrayList<RocColosseumRanking>(obj[5] as object[]);
        }
    }
}
