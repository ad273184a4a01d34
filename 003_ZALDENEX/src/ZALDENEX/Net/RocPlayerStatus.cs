/*
 * Decodes one player's profile from a twenty-slot array: identity, icon, level and fame progress,
 * and current and previous colosseum standing. Parse fills the properties from obj[0] to obj[19]
 * in declaration order. Each int passes through the 0x7D7D7D7D XOR mask, while the two strings are
 * stored plain. Nothing here raises change events, so readers see only what the last Parse stored.
 */
using UnityEngine;

namespace ZALDENEX.Net
{
    public class RocPlayerStatus : IMsgPack
    {
        /// <summary>
        /// The same masks as the other player classes. A masked int read before Parse returns
        /// 2105376125 (0x7D7D7D7D), because the backing field starts at 0.
        /// </summary>
        protected const byte XOR_BIT8 = 0x7D;
        protected const ushort XOR_BIT16 = 0x7D7D;
        protected const uint XOR_BIT32 = 0x7D7D7D7D;
        protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;

        private int _ClassCode;
        public int ClassCode
        {
            get{ return _ClassCode ^ (int)XOR_BIT32; }
            set{ _ClassCode = value ^ (int)XOR_BIT32; }
        }
        private int _PlayerId;
        public int PlayerId
        {
            get{ return _PlayerId ^ (int)XOR_BIT32; }
            set{ _PlayerId = value ^ (int)XOR_BIT32; }
        }
        /// <summary>
        /// An unmasked string, unlike the int members; only Parse or a subclass sets it, from slot
        /// 2.
        /// </summary>
        public string PlayerName { get; protected set; }
        private int _PlayerIcon;
        /// <summary>
        /// Read from slot 3, between the name and the legend flag.
        /// </summary>
        public int PlayerIcon
        {
            get{ return _PlayerIcon ^ (int)XOR_BIT32; }
            set{ _PlayerIcon = value ^ (int)XOR_BIT32; }
        }
        private int _IsColosseumLegend;
        public int IsColosseumLegend
        {
            get{ return _IsColosseumLegend ^ (int)XOR_BIT32; }
            set{ _IsColosseumLegend = value ^ (int)XOR_BIT32; }
        }
        public string OnlineId { get; protected set; }
        private int _Level;
        public int Level
        {
            get{ return _Level ^ (int)XOR_BIT32; }
            set{ _Level = value ^ (int)XOR_BIT32; }
        }
        private int _Exp;
        public int Exp
        {
            get{ return _Exp ^ (int)XOR_BIT32; }
            set{ _Exp = value ^ (int)XOR_BIT32; }
        }
        private int _FameLevel;
        public int FameLevel
        {
            get{ return _FameLevel ^ (int)XOR_BIT32; }
            set{ _FameLevel = value ^ (int)XOR_BIT32; }
        }
        private int _FameExp;
        public int FameExp
        {
            get{ return _FameExp ^ (int)XOR_BIT32; }
            set{ _FameExp = value ^ (int)XOR_BIT32; }
        }
        private int _MissionScenarioId;
        public int MissionScenarioId
        {
            get{ return _MissionScenarioId ^ (int)XOR_BIT32; }
            set{ _MissionScenarioId = value ^ (int)XOR_BIT32; }
        }
        private int _ColosseumRank;
        public int ColosseumRank
        {
            get{ return _ColosseumRank ^ (int)XOR_BIT32; }
            set{ _ColosseumRank = value ^ (int)XOR_BIT32; }
        }
        private int _ColosseumLeagueIndex;
        public int ColosseumLeagueIndex
        {
            get{ return _ColosseumLeagueIndex ^ (int)XOR_BIT32; }
            set{ _ColosseumLeagueIndex = value ^ (int)XOR_BIT32; }
        }
        private int _ColosseumTemplateId;
        public int ColosseumTemplateId
        {
            get{ return _ColosseumTemplateId ^ (int)XOR_BIT32; }
            set{ _ColosseumTemplateId = value ^ (int)XOR_BIT32; }
        }
        private int _ColosseumState;
        public int ColosseumState
        {
            get{ return _ColosseumState ^ (int)XOR_BIT32; }
            set{ _ColosseumState = value ^ (int)XOR_BIT32; }
        }
        /// <summary>
        /// The Prev trio mirrors ColosseumRank, ColosseumLeagueIndex and ColosseumTemplateId: the
        /// current values come from slots 11 to 13 and these from slots 15 to 17.
        /// </summary>
        private int _ColosseumRankPrev;
        public int ColosseumRankPrev
        {
            get{ return _ColosseumRankPrev ^ (int)XOR_BIT32; }
            set{ _ColosseumRankPrev = value ^ (int)XOR_BIT32; }
        }
        private int _ColosseumLeagueIndexPrev;
        public int ColosseumLeagueIndexPrev
        {
            get{ return _ColosseumLeagueIndexPrev ^ (int)XOR_BIT32; }
            set{ _ColosseumLeagueIndexPrev = value ^ (int)XOR_BIT32; }
        }
        private int _ColosseumTemplateIdPrev;
        public int ColosseumTemplateIdPrev
        {
            get{ return _ColosseumTemplateIdPrev ^ (int)XOR_BIT32; }
            set{ _ColosseumTemplateIdPrev = value ^ (int)XOR_BIT32; }
        }
        private int _ColosseumTotalWinCount;
        public int ColosseumTotalWinCount
        {
            get{ return _ColosseumTotalWinCount ^ (int)XOR_BIT32; }
            set{ _ColosseumTotalWinCount = value ^ (int)XOR_BIT32; }
        }
        private int _ChatDisabled;
        public int ChatDisabled
        {
            get{ return _ChatDisabled ^ (int)XOR_BIT32; }
            set{ _ChatDisabled = value ^ (int)XOR_BIT32; }
        }
        
        /// <summary>
        /// Slot order is fixed, with strings at 2 and 5 between the int slots, so a layout change
        /// that moves either one shifts the conversion of every later field. A conversion failure
        /// or a short array throws partway through, leaving the fields assigned so far in place.
        /// </summary>
        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            PlayerId = System.Convert.ToInt32(obj[1]);
            // The as cast gives null when the slot is not a byte array, which makes GetString
            // throw ArgumentNullException.
            PlayerName = System.Text.Encoding.UTF8.GetString(obj[2] as byte[]);
            PlayerIcon = System.Convert.ToInt32(obj[3]);
            IsColosseumLegend = System.Convert.ToInt32(obj[4]);
            OnlineId = System.Text.Encoding.UTF8.GetString(obj[5] as byte[]);
            Level = System.Convert.ToInt32(obj[6]);
            Exp = System.Convert.ToInt32(obj[7]);
            FameLevel = System.Convert.ToInt32(obj[8]);
            FameExp = System.Convert.ToInt32(obj[9]);
            MissionScenarioId = System.Convert.ToInt32(obj[10]);
            ColosseumRank = System.Convert.ToInt32(obj[11]);
            ColosseumLeagueIndex = System.Convert.ToInt32(obj[12]);
            ColosseumTemplateId = System.Convert.ToInt32(obj[13]);
            ColosseumState = System.Convert.ToInt32(obj[14]);
            ColosseumRankPrev = System.Convert.ToInt32(obj[15]);
            ColosseumLeagueIndexPrev = System.Convert.ToInt32(obj[16]);
            ColosseumTemplateIdPrev = System.Convert.ToInt32(obj[17]);
            ColosseumTotalWinCount = System.Convert.ToInt32(obj[18]);
            // Slot 19 is the last one read; any extra trailing elements in obj are ignored.
            ChatDisabled = System.Convert.ToInt32(obj[19]);
        }
    }

}
