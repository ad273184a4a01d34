/*
 * Wraps a plain class code and MissionList, an array of RocMission records parsed from the nested
 * array at index 1.
 */
using System;
using MessagePack;

namespace ZALDENEX.Net
{
	public class RocMissionList : IMsgPack
	{

		public int ClassCode { get; protected set; }
		public RocMission[] MissionList { get; protected set; }

		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32( obj[ 0 ] );
			this.MissionList = MsgPackHelper.ParseArrayList<RocMission>( obj[ 1 ] as object[] );
		}
	}
}
