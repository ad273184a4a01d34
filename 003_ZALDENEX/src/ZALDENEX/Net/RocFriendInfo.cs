/*
 * Represents one friend entry decoded from a ten-element object array. Unlike the masked classes,
 * its properties are plain auto-properties holding values unchanged, with a protected setter so
 * only Parse or a subclass assigns them.
 */
using System;
using System.Text;

namespace ZALDENEX.Net
{
	public class RocFriendInfo : IMsgPack
	{
		public RocFriendInfo()
		{
		}

		public int ClassCode { get; protected set; }

		public int Index { get; protected set; }

		public int TargetPlayerId { get; protected set; }

		public string TargetPlayerName { get; protected set; }

		public int Level { get; protected set; }

		public int NowFriendCount { get; protected set; }

		public int MaxFriendCount { get; protected set; }

		public int State { get; protected set; }

		public ulong RegisterDate { get; protected set; }

		public ulong CompletionDate { get; protected set; }
		
		public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            Index = System.Convert.ToInt32(obj[1]);
            TargetPlayerId = System.Convert.ToInt32(obj[2]);
            // The name comes as UTF-8 bytes; a non-byte[] element becomes null and makes GetString
            // throw ArgumentNullException.
            TargetPlayerName = Encoding.UTF8.GetString(obj[3] as byte[]);
            Level = System.Convert.ToInt32(obj[4]);
            NowFriendCount = System.Convert.ToInt32(obj[5]);
            MaxFriendCount = System.Convert.ToInt32(obj[6]);
            State = System.Convert.ToInt32(obj[7]);
            // Both dates go through Convert.ToUInt64, which throws OverflowException on negative
            // input.
            RegisterDate = System.Convert.ToUInt64(obj[8]);
            CompletionDate = System.Convert.ToUInt64(obj[9]);
        }
    }
}
