/*
 * Reads a room event record: class code, room template id, IsLast, CanEnter and EnterCount at
 * indices 0 to 4, then ten HP values, Hp0 to Hp9, at indices 5 to 14. All values are held as plain
 * ints with protected setters.
 */
using System;
using MessagePack;

namespace ZALDENEX.Net
{
	public class RocMissionEventRoom : IMsgPack
	{

		public int ClassCode { get; protected set; }
		public int RoomTemplateId { get; protected set; }
		/// <summary>
		/// IsLast and CanEnter are ints, not bools; Convert.ToInt32 also accepts a boolean element,
		/// turning true into 1 and false into 0.
		/// </summary>
		public int IsLast { get; protected set; }
		public int CanEnter { get; protected set; }
		public int EnterCount { get; protected set; }
		public int Hp0 { get; protected set; }
		public int Hp1 { get; protected set; }
		public int Hp2 { get; protected set; }
		public int Hp3 { get; protected set; }
		public int Hp4 { get; protected set; }
		public int Hp5 { get; protected set; }
		public int Hp6 { get; protected set; }
		public int Hp7 { get; protected set; }
		public int Hp8 { get; protected set; }
		public int Hp9 { get; protected set; }

		/// <summary>
		/// Needs at least 15 elements; each HpN sits at index N + 5, so Hp9 comes from obj[14].
		/// </summary>
		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32( obj[ 0 ] );
			this.RoomTemplateId = Convert.ToInt32( obj[ 1 ] );
			this.IsLast = Convert.ToInt32( obj[ 2 ] );
			this.CanEnter = Convert.ToInt32( obj[ 3 ] );
			this.EnterCount = Convert.ToInt32( obj[ 4 ] );
			this.Hp0 = Convert.ToInt32( obj[ 5 ] );
			this.Hp1 = Convert.ToInt32( obj[ 6 ] );
			this.Hp2 = Convert.ToInt32( obj[ 7 ] );
			this.Hp3 = Convert.ToInt32( obj[ 8 ] );
			this.Hp4 = Convert.ToInt32( obj[ 9 ] );
			this.Hp5 = Convert.ToInt32( obj[ 10 ] );
			this.Hp6 = Convert.ToInt32( obj[ 11 ] );
			this.Hp7 = Convert.ToInt32( obj[ 12 ] );
			this.Hp8 = Convert.ToInt32( obj[ 13 ] );
			this.Hp9 = Convert.ToInt32( obj[ 14 ] );
		}
	}
}
