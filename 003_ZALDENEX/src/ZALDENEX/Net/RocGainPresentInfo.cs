/*
 * Decodes a five-element positional array into a class code and four arrays: delete entries, added
 * items, added point values and point totals. None of these values are masked. IsAutoSelled reads
 * the parsed delete array, so it only gives a meaningful answer after Parse has run.
 */
using System;
using System.Linq;

namespace ZALDENEX.Net
{
    public class RocGainPresentInfo : IMsgPack
    {
        public int ClassCode
        {
            get;
            protected set;
        }
        public RocIndexInfo[] DeleteIndex
        {
            get;
            protected set;
        }
        public RocItem[] AddItemList
        {
            get;
            protected set;
        }
        public RocValueInfo[] AddPointList
        {
            get;
            protected set;
        }
        public RocPointInfo[] TotalPointList
        {
            get;
            protected set;
        }

        public void Parse(object[] obj)
        {
            // Positions 1 to 4 are cast with `as`, so an element that is not an object[] reaches
            // ParseArrayList as null rather than failing at the cast.
            this.ClassCode = Convert.ToInt32(obj[0]);
            this.DeleteIndex = MsgPackHelper.ParseArrayList<RocIndexInfo>(obj[1] as object[]);
            this.AddItemList = MsgPackHelper.ParseArrayList<RocItem>(obj[2] as object[]);
            this.AddPointList = MsgPackHelper.ParseArrayList<RocValueInfo>(obj[3] as object[]);
            this.TotalPointList = MsgPackHelper.ParseArrayList<RocPointInfo>(obj[4] as object[]);
        }

        /// <summary>
        /// True when any delete entry has Type 2. An empty array returns false through the Length
        /// check, and a null DeleteIndex throws NullReferenceException.
        /// </summary>
        public bool IsAutoSelled
        {
            get
            {
                if (this.DeleteIndex.Length <= 0)
                {
                    return false;
                }
                return this.DeleteIndex.Any((RocIndexInfo i) => i.Type == 2);
            }
        }
    }
}
