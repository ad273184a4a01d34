/*
 * Decodes a five-slot array holding a class code plus old and new level and frame numbers. Parse
 * assigns obj[0] to obj[4] in that order to plain properties that only Parse or a subclass can
 * set.
 */
using UnityEngine;

namespace ZALDENEX.Net
{
    public class RocPlayerLevelup : IMsgPack
    {
        public int ClassCode { get; protected set; }
        public int OldLevel { get; protected set; }
        public int NowLevel { get; protected set; }
        public int OldFrame { get; protected set; }
        public int NowFrame { get; protected set; }

        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            OldLevel = System.Convert.ToInt32(obj[1]);
            NowLevel = System.Convert.ToInt32(obj[2]);
            OldFrame = System.Convert.ToInt32(obj[3]);
            NowFrame = System.Convert.ToInt32(obj[4]);
        }
    }
}
