/*
 * Holds a snapshot of the player's counters, flags and coin totals decoded from one positional
 * message-pack array, and tells listeners when it changes. Parse fills every property from obj[0]
 * through obj[26] in a fixed order. Each numeric property passes through an XOR mask on the way in
 * and on the way out, so callers see plain values while the backing fields hold masked ones.
 * SendChangeEvent raises the static DidChangeEvent with this instance, and the friend-info
 * UpdateFrom overload calls it, so subscribers can re-read the properties.
 */
using UnityEngine;

namespace ZALDENEX.Net
{
    public class RocPlayerAsync : IMsgPack, ISendChangeEvent
    {
        /// <summary>
        /// Static, so one subscription receives changes from every RocPlayerAsync instance; a
        /// handler tells them apart by the instance passed in.
        /// </summary>
        static public event System.Action<RocPlayerAsync> DidChangeEvent;

        /// <summary>
        /// XOR masks, one per integer width. A masked property stores value ^ mask and returns
        /// field ^ mask, and since x ^ m ^ m == x the read gives back what was written; for
        /// example, writing 1 to a 32-bit property stores 0x7D7D7D7C.
        /// </summary>
        protected const byte XOR_BIT8 = 0x7D;
        protected const ushort XOR_BIT16 = 0x7D7D;
        /// <summary>
        /// The (int) casts of this uint constant keep the same bit pattern, because 0x7D7D7D7D is
        /// below int.MaxValue.
        /// </summary>
        protected const uint XOR_BIT32 = 0x7D7D7D7D;
        protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;

        /// <summary>
        /// The backing field starts at 0, so until the setter or Parse runs, the ClassCode getter
        /// returns 0 ^ 0x7D7D7D7D, which is 2105376125, not 0. The same holds for every masked int
        /// property in this class.
        /// </summary>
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
        private int _IsColosseumLegend;
        public int IsColosseumLegend
        {
            get{ return _IsColosseumLegend ^ (int)XOR_BIT32; }
            set{ _IsColosseumLegend = value ^ (int)XOR_BIT32; }
        }
        private int _MessageCount;
        public int MessageCount
        {
            get{ return _MessageCount ^ (int)XOR_BIT32; }
            set{ _MessageCount = value ^ (int)XOR_BIT32; }
        }
        private int _PresentCount;
        public int PresentCount
        {
            get{ return _PresentCount ^ (int)XOR_BIT32; }
            set{ _PresentCount = value ^ (int)XOR_BIT32; }
        }
        private int _FriendRequestCount;
        public int FriendRequestCount
        {
            get{ return _FriendRequestCount ^ (int)XOR_BIT32; }
            set{ _FriendRequestCount = value ^ (int)XOR_BIT32; }
        }
        private int _FriendCheerPoint;
        public int FriendCheerPoint
        {
            get{ return _FriendCheerPoint ^ (int)XOR_BIT32; }
            set{ _FriendCheerPoint = value ^ (int)XOR_BIT32; }
        }
        private int _FriendCheerCount;
        public int FriendCheerCount
        {
            get{ return _FriendCheerCount ^ (int)XOR_BIT32; }
            set{ _FriendCheerCount = value ^ (int)XOR_BIT32; }
        }
        private int _PurchaseMonth;
        public int PurchaseMonth
        {
            get{ return _PurchaseMonth ^ (int)XOR_BIT32; }
            set{ _PurchaseMonth = value ^ (int)XOR_BIT32; }
        }
        private int _MessageOnedayCount;
        public int MessageOnedayCount
        {
            get{ return _MessageOnedayCount ^ (int)XOR_BIT32; }
            set{ _MessageOnedayCount = value ^ (int)XOR_BIT32; }
        }
        private int _PresentOnedayCount;
        public int PresentOnedayCount
        {
            get{ return _PresentOnedayCount ^ (int)XOR_BIT32; }
            set{ _PresentOnedayCount = value ^ (int)XOR_BIT32; }
        }
        private int _TradeOnedayCount;
        public int TradeOnedayCount
        {
            get{ return _TradeOnedayCount ^ (int)XOR_BIT32; }
            set{ _TradeOnedayCount = value ^ (int)XOR_BIT32; }
        }
        private int _TradeRequestCount;
        public int TradeRequestCount
        {
            get{ return _TradeRequestCount ^ (int)XOR_BIT32; }
            set{ _TradeRequestCount = value ^ (int)XOR_BIT32; }
        }
        private int _TradeAnswerCount;
        public int TradeAnswerCount
        {
            get{ return _TradeAnswerCount ^ (int)XOR_BIT32; }
            set{ _TradeAnswerCount = value ^ (int)XOR_BIT32; }
        }
        private int _CanFreeHunt;
        public int CanFreeHunt
        {
            get{ return _CanFreeHunt ^ (int)XOR_BIT32; }
            set{ _CanFreeHunt = value ^ (int)XOR_BIT32; }
        }
        private int _IsLoginBonus;
        public int IsLoginBonus
        {
            get{ return _IsLoginBonus ^ (int)XOR_BIT32; }
            set{ _IsLoginBonus = value ^ (int)XOR_BIT32; }
        }
        private int _CampaignPlayerstate;
        public int CampaignPlayerstate
        {
            get{ return _CampaignPlayerstate ^ (int)XOR_BIT32; }
            set{ _CampaignPlayerstate = value ^ (int)XOR_BIT32; }
        }
        /// <summary>
        /// The one 64-bit numeric property, masked with XOR_BIT64, so every byte of the stored
        /// field differs from the value; an unset instance reads back 0x7D7D7D7D7D7D7D7D.
        /// </summary>
        private ulong _RecentLastDatetime;
        public ulong RecentLastDatetime
        {
            get{ return _RecentLastDatetime ^ (ulong)XOR_BIT64; }
            set{ _RecentLastDatetime = value ^ (ulong)XOR_BIT64; }
        }
        private int _ColosseumTemplateId;
        public int ColosseumTemplateId
        {
            get{ return _ColosseumTemplateId ^ (int)XOR_BIT32; }
            set{ _ColosseumTemplateId = value ^ (int)XOR_BIT32; }
        }
        private int _CampaignTemplateId;
        public int CampaignTemplateId
        {
            get{ return _CampaignTemplateId ^ (int)XOR_BIT32; }
            set{ _CampaignTemplateId = value ^ (int)XOR_BIT32; }
        }
        private int _LastColosseumTemplateId;
        public int LastColosseumTemplateId
        {
            get{ return _LastColosseumTemplateId ^ (int)XOR_BIT32; }
            set{ _LastColosseumTemplateId = value ^ (int)XOR_BIT32; }
        }
        /// <summary>
        /// The only unmasked member: the array reference is kept as parsed, and only Parse or a
        /// subclass can replace it.
        /// </summary>
        public RocSignboardImage[] SignboardImageList { get; protected set; }

        private int _ColosseumTicketPurchaseCount;
        public int ColosseumTicketPurchaseCount
        {
            get{ return _ColosseumTicketPurchaseCount ^ (int)XOR_BIT32; }
            set{ _ColosseumTicketPurchaseCount = value ^ (int)XOR_BIT32; }
        }
        private int _Coin;
        public int Coin
        {
            get{ return _Coin ^ (int)XOR_BIT32; }
            set{ _Coin = value ^ (int)XOR_BIT32; }
        }
        private int _CoinPresented;
        public int CoinPresented
        {
            get{ return _CoinPresented ^ (int)XOR_BIT32; }
            set{ _CoinPresented = value ^ (int)XOR_BIT32; }
        }
        private int _CoinPurchased;
        public int CoinPurchased
        {
            get{ return _CoinPurchased ^ (int)XOR_BIT32; }
            set{ _CoinPurchased = value ^ (int)XOR_BIT32; }
        }
        private int _MultiplayMaintenanceState;
        public int MultiplayMaintenanceState
        {
            get{ return _MultiplayMaintenanceState ^ (int)XOR_BIT32; }
            set{ _MultiplayMaintenanceState = value ^ (int)XOR_BIT32; }
        }

        /// <summary>
        /// Reads a positional array whose slot order is the wire layout. Every assignment takes a
        /// fixed index, so inserting or reordering a field shifts every later one. Convert.ToInt32
        /// accepts any boxed numeric type but throws OverflowException when the value does not fit.
        /// A short array throws IndexOutOfRangeException partway through, leaving the earlier
        /// properties already set.
        /// </summary>
        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            PlayerId = System.Convert.ToInt32(obj[1]);
            IsColosseumLegend = System.Convert.ToInt32(obj[2]);
            MessageCount = System.Convert.ToInt32(obj[3]);
            PresentCount = System.Convert.ToInt32(obj[4]);
            FriendRequestCount = System.Convert.ToInt32(obj[5]);
            FriendCheerPoint = System.Convert.ToInt32(obj[6]);
            FriendCheerCount = System.Convert.ToInt32(obj[7]);
            PurchaseMonth = System.Convert.ToInt32(obj[8]);
            MessageOnedayCount = System.Convert.ToInt32(obj[9]);
            PresentOnedayCount = System.Convert.ToInt32(obj[10]);
            TradeOnedayCount = System.Convert.ToInt32(obj[11]);
            TradeRequestCount = System.Convert.ToInt32(obj[12]);
            TradeAnswerCount = System.Convert.ToInt32(obj[13]);
            CanFreeHunt = System.Convert.ToInt32(obj[14]);
            IsLoginBonus = System.Convert.ToInt32(obj[15]);
            CampaignPlayerstate = System.Convert.ToInt32(obj[16]);
            // Slot 17 is read as an unsigned 64-bit value; a negative number there makes ToUInt64
            // throw OverflowException.
            RecentLastDatetime = System.Convert.ToUInt64(obj[17]);
            ColosseumTemplateId = System.Convert.ToInt32(obj[18]);
            CampaignTemplateId = System.Convert.ToInt32(obj[19]);
            LastColosseumTemplateId = System.Convert.ToInt32(obj[20]);
            // Slot 21 holds a nested array; the as cast yields null when that slot is not an
            // object[], and what ParseArrayList then returns is up to that helper.
            SignboardImageList = MsgPackHelper.ParseArrayList<RocSignboardImage>(obj[21] as object[]);
            // Numbering continues at 22, so the nested list takes a single slot no matter how many
            // images it carries.
            ColosseumTicketPurchaseCount = System.Convert.ToInt32(obj[22]);
            Coin = System.Convert.ToInt32(obj[23]);
            CoinPresented = System.Convert.ToInt32(obj[24]);
            CoinPurchased = System.Convert.ToInt32(obj[25]);
            MultiplayMaintenanceState = System.Convert.ToInt32(obj[26]);
        }

        /// <summary>
        /// Checks for subscribers first, because invoking a null event delegate throws
        /// NullReferenceException. When there are subscribers, each is called synchronously on the
        /// calling thread with this instance.
        /// </summary>
        public void SendChangeEvent()
        {
            if (DidChangeEvent != null)
                DidChangeEvent(this);
        }

        public void UpdateFrom(RocFriendInfoList ro)
        {
        }

        /// <summary>
        /// Changes no field; it only raises DidChangeEvent so listeners re-read the current values.
        /// </summary>
        public void UpdateFrom(NetCommand cmd, RocFriendInfo ro)
        {
            this.SendChangeEvent();
        }
    }
}
