/*
 * Reads four integers in fixed order, class code, Event, EventCount and Answer at indices 0 to 3,
 * into plain unmasked properties; the array needs at least four elements.
 */
using System;
using MessagePack;

namespace ZALDENEX.Net
{
	public class RocMissionEventJunction : IMsgPack
	{

		public int ClassCode { get; protected set; }
		public int Event { get; protected set; }
		public int EventCount { get; protected set; }
		public int Answer { get; protected set; }

		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32( obj[ 0 ] );
			this.Event = Convert.ToInt32( obj[ 1 ] );
			this.EventCount = Convert.ToInt32( obj[ 2 ] );
			this.Answer = Convert.ToInt32( obj[ 3 ] );
		}
	}
}
