/*
 * Reads a flat record of a class code and ten damage values, Damage0 to Damage9 from indices 1 to
 * 10, into plain auto-properties that store the values unmasked.
 */
using System;
using MessagePack;

namespace ZALDENEX.Net
{
	public class RocMissionEnemy : IMsgPack
	{

		public int ClassCode { get; protected set; }
		public int Damage0 { get; protected set; }
		public int Damage1 { get; protected set; }
		public int Damage2 { get; protected set; }
		public int Damage3 { get; protected set; }
		public int Damage4 { get; protected set; }
		public int Damage5 { get; protected set; }
		public int Damage6 { get; protected set; }
		public int Damage7 { get; protected set; }
		public int Damage8 { get; protected set; }
		public int Damage9 { get; protected set; }

		/// <summary>
		/// The array must hold at least 11 elements. Damage N comes from obj[N + 1]. The protected
		/// setters leave Parse, or a subclass, as the only way to assign these values.
		/// </summary>
		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32( obj[ 0 ] );
			this.Damage0 = Convert.ToInt32( obj[ 1 ] );
			this.Damage1 = Convert.ToInt32( obj[ 2 ] );
			this.Damage2 = Convert.ToInt32( obj[ 3 ] );
			this.Damage3 = Convert.ToInt32( obj[ 4 ] );
			this.Damage4 = Convert.ToInt32( obj[ 5 ] );
			this.Damage5 = Convert.ToInt32( obj[ 6 ] );
			this.Damage6 = Convert.ToInt32( obj[ 7 ] );
			this.Damage7 = Convert.ToInt32( obj[ 8 ] );
			this.Damage8 = Convert.ToInt32( obj[ 9 ] );
			this.Damage9 = Convert.ToInt32( obj[ 10 ] );
		}
	}
}
