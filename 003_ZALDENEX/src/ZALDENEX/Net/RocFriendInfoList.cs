/*
 * Decodes a friend list page from a four-element object array: three plain integers followed by an
 * array parsed into RocFriendInfo entries.
 */
using System;

namespace ZALDENEX.Net
{
	public class RocFriendInfoList : IMsgPack
	{
		public RocFriendInfoList()
		{
		}

		public int ClassCode { get; protected set; }

		public int TargetPlayerId { get; protected set; }

		public int FriendTotalCount { get; protected set; }

		public RocFriendInfo[] FriendInfoList { get; protected set; }
		
		public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            TargetPlayerId = System.Convert.ToInt32(obj[1]);
            FriendTotalCount = System.Convert.ToInt32(obj[2]);
            // FriendTotalCount is read separately from the list, so it need not equal
            // FriendInfoList.Length.
            FriendInfoList = MsgPackHelper.ParseArrayList<RocFriendInfo>(obj[3] as object[]);
        }
    }
}
