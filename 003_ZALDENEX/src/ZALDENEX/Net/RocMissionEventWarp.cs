using System;
using MessagePack;

namespace ZALDENEX.Net
{
	/// <summary>
	/// Unmasked two-field record.
	/// </summary>
	public class RocMissionEventWarp : IMsgPack
	{

		public int ClassCode { get; protected set; }
		public int Result { get; protected set; }

		/// <summary>
		/// Needs at least two elements. A null element becomes 0.
		/// </summary>
		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32( obj[ 0 ] );
			this.Result = Convert.ToInt32( obj[ 1 ] );
		}
	}
}
