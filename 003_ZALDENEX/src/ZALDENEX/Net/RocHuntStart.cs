using System;

#pragma warning disable 219 // The variable is assigned but its value is never used.

#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

namespace ZALDENEX.Net
{
    /// <summary>
    /// Class RocHuntStart.
    /// </summary>
    public class RocHuntStart : IMsgPack
    {
        /// <summary>
        /// bit8 XOR の bit.
        /// </summary>
        protected const byte XOR_BIT8 = 0x7d;

        /// <summary>
        /// bit16 XOR の bit.
        /// </summary>
        protected const ushort XOR_BIT16 = 0x7d7d;

        /// <summary>
        /// bit32 XOR の bit.
        /// </summary>
        protected const uint XOR_BIT32 = 0x7d7d7d7d;

        /// <summary>
        /// bit64 XOR の bit.
        /// </summary>
        protected const ulong XOR_BIT64 = 0x7d7d7d7d7d7d7d7dUL;

        /// <summary>
        /// ROCハントのクラス(1:通常 / 2:チャリティー).
        /// </summary>
        private int _ClassCode;

        /// <summary>
        /// 魔法完成カードリスト([0]=AA配布, [1]=BB配布, [2]=抽選).
        /// </summary>
        private int[] _CompleteCardIdList;

        /// <summary>
        /// 魔法完成プレゼントカード枚数合計.
        /// </summary>
        private int _CompleteCardTotal;

        /// <summary>
        /// 獲得サポートポイント一覧情報.
        /// </summary>
        /// <value>The use value.RocValueInfo[CASE_MAX.</value>
        public RocValueInfo[] UseValue { get; protected set; }

        /// <summary>
        /// ギミック発生回数.
        /// </summary>
        private int _GimmickCount;

        /// <summary>
        /// 0:通常 , 1:AA & BB配布 , 2:抽選 , 3:レイドバトル攻撃.
        /// </summary>
        private int _DayAdhocMode;

        /// <summary>
        /// Gets or sets the ur rate.
        /// </summary>
        /// <value>The ur rate.</value>
        public int UrRateRatio
        {
            // Getter and setter apply the same 32-bit mask, and XOR undoes itself, so a read
            // returns exactly what was written. For example, 5 is held as 0x7D7D7D78 and reads
            // back as 5.
            get
            {
                return (int)(_UrRateRatio ^ XOR_BIT32);
            }

            set
            {
                _UrRateRatio = (int)(value ^ XOR_BIT32);
            }
        }

        /// <summary>
        /// Holds UrRateRatio in masked form. While still 0, before anything is assigned, the
        /// property reads 0x7D7D7D7D, not 0.
        /// </summary>
        private int _UrRateRatio;

        /// <summary>
        /// ハント連続失敗回数.
        /// </summary>
        private int _UrHuntMissedCount;

        /// <summary>
        /// Masked like the other int fields. It is read and written only through
        /// HuntfeverTargetCardCount.
        /// </summary>
        private int _HuntfeverTargetCardCount;
        /// <summary>
        /// Gets or sets the class code.
        /// </summary>
        /// <value>The class code.</value>
        public int ClassCode
        {
            get
            {
                return (int)(_ClassCode ^ XOR_BIT32);
            }
            set
            {
                _ClassCode = (int)(value ^ XOR_BIT32);
            }
        }

        /// <summary>
        /// Gets or sets the complete card id list.
        /// </summary>
        /// <value>The complete card id list.int[3].</value>
        public int[] CompleteCardIdList
        {
            // Builds a new decoded array on every call, so changing its elements leaves the stored
            // values untouched. Reading before anything is assigned throws, because the field
            // starts out null.
            get
            {
                int[] dec = new int[_CompleteCardIdList.Length];
                for (int i=0; i<_CompleteCardIdList.Length; i++)
                {
                    dec[i] = (int)(_CompleteCardIdList[i] ^ XOR_BIT32);
                }
                return dec;
            }
            set
            {
                // The passed array itself is kept and masked in place, so afterwards the caller's
                // array holds masked values. A null value throws at value.Length.
                _CompleteCardIdList = value;
                for (int i=0; i<value.Length; i++)
                {
                    _CompleteCardIdList[i] = (int)(_CompleteCardIdList[i] ^ XOR_BIT32);
                }
            }
        }

        /// <summary>
        /// Gets or sets the complete card total.
        /// </summary>
        /// <value>The complete card total.</value>
        public int CompleteCardTotal
        {
            get
            {
                return (int)(_CompleteCardTotal ^ XOR_BIT32);
            }
            set
            {
                _CompleteCardTotal = (int)(value ^ XOR_BIT32);
            }
        }

        /// <summary>
        /// Gets or sets the card charity.
        /// </summary>
        /// <value>The card charity.RocHuntCard[CASE_MAX.</value>
        public RocHuntCard[] CardCharity { get; protected set; }

        /// <summary>
        /// Gets or sets the card list.
        /// </summary>
        /// <value>The card list.RocHuntCard[CASE_MAX.</value>
        public RocHuntCard[] CardList { get; protected set; }

        /// <summary>
        /// Gets or sets the gimmick count.
        /// </summary>
        /// <value>The gimmick count.</value>
        public int GimmickCount
        {
            get
            {
                return (int)(_GimmickCount ^ XOR_BIT32);
            }
            set
            {
                _GimmickCount = (int)(value ^ XOR_BIT32);
            }
        }

        /// <summary>
        /// Gets or sets the day adhoc mode.
        /// </summary>
        /// <value>The day adhoc mode.</value>
        public int DayAdhocMode
        {
            get
            {
                return (int)(_DayAdhocMode ^ XOR_BIT32);
            }
            set
            {
                _DayAdhocMode = (int)(value ^ XOR_BIT32);
            }
        }

        /// <summary>
        /// Gets or sets the ur hunt missed count.
        /// </summary>
        /// <value>The ur hunt missed count.</value>
        public int UrHuntMissedCount
        {
            get
            {
                return (int)(_UrHuntMissedCount ^ XOR_BIT32);
            }
            set
            {
                _UrHuntMissedCount = (int)(value ^ XOR_BIT32);
            }
        }

        /// <summary>
        /// Gets or sets the casino drum list.
        /// </summary>
        /// <value>The casino drum list.RocCasinoDrum[6].</value>
        public RocCasinoDrum[] CasinoDrumList { get; protected set; }

        /// <summary>
        /// Gets or sets the hunt fever target card count.
        /// </summary>
        /// <value>The hunt fever target card count.</value>
        public int HuntfeverTargetCardCount
        {
            get
            {
                return (int)(_HuntfeverTargetCardCount ^ XOR_BIT32);
            }
            set
            {
                _HuntfeverTargetCardCount = (int)(value ^ XOR_BIT32);
            }
        }

        #region IMsgPack メンバー(Parse)
        /// <summary>
        /// Parses the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        public void Parse(object[] obj)
        {
            // Positions 0 to 11 must match the order of the server reply. A shorter array throws
            // IndexOutOfRangeException. Convert.ToInt32 turns a nil entry into 0 and throws
            // OverflowException for numbers beyond the int range.
            ClassCode = Convert.ToInt32(obj[0]);
            CompleteCardIdList = MsgPackHelper.ParseToPrimitiveArray<int>(obj[1] as object[]);
            CompleteCardTotal = Convert.ToInt32(obj[2]);
            // The arrays of structured entries are stored without masking. Only the int scalars
            // and the card id list pass through the mask.
            UseValue = MsgPackHelper.ParseArrayList<RocValueInfo>(obj[3] as object[]);
            CardCharity = MsgPackHelper.ParseArrayList<RocHuntCard>(obj[4] as object[]);
            CardList = MsgPackHelper.ParseArrayList<RocHuntCard>(obj[5] as object[]);
            GimmickCount = Convert.ToInt32(obj[6]);
            DayAdhocMode = Convert.ToInt32(obj[7]);
            UrRateRatio = Convert.ToInt32(obj[8]);
            UrHuntMissedCount = Convert.ToInt32(obj[9]);
            CasinoDrumList = MsgPackHelper.ParseArrayList<RocCasinoDrum>(obj[10] as object[]);
            HuntfeverTargetCardCount = Convert.ToInt32(obj[11]);
        }
        #endregion
    }
}
