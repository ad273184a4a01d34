/*
 * Decodes a five-slot array holding a class code with old and new experience and level values.
 * Parse reads obj[0] to obj[4] in order into plain, unmasked properties that only Parse or a
 * subclass can set.
 */
using UnityEngine;

namespace ZALDENEX.Net
{
    public class RocPlayerGrowup : IMsgPack
    {
        public int ClassCode { get; protected set; }
        public int NewExp { get; protected set; }
        public int OldExp { get; protected set; }
        public int NewLevel { get; protected set; }
        public int OldLevel { get; protected set; }

        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            NewExp = System.Convert.ToInt32(obj[1]);
            OldExp = System.Convert.ToInt32(obj[2]);
            NewLevel = System.Convert.ToInt32(obj[3]);
            OldLevel = System.Convert.ToInt32(obj[4]);
        }
    }

}
