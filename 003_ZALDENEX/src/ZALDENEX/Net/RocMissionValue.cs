/*
 * Reads a value-change record: the class code, MissionValuetype, then NewValue at index 2 and
 * OldValue at index 3. The new value comes before the old one, and all values are stored unmasked.
 */
using System;
using MessagePack;

namespace ZALDENEX.Net
{
	public class RocMissionValue : IMsgPack
	{

		public int ClassCode { get; protected set; }
		public int MissionValuetype { get; protected set; }
		public int NewValue { get; protected set; }
		public int OldValue { get; protected set; }

		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32( obj[ 0 ] );
			this.MissionValuetype = Convert.ToInt32( obj[ 1 ] );
			this.NewValue = Convert.ToInt32( obj[ 2 ] );
			this.OldValue = Convert.ToInt32( obj[ 3 ] );
		}
	}
}
